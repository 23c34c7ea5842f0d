// Stand-in for Boo.Lang.Runtime, UnityScript's runtime (not served): only the string
// concatenation that the scripts call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + rhs;
		}
	}
}

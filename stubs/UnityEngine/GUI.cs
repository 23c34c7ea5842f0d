// Stand-in for Unity's immediate-mode GUI and its types: each call is recorded for the frame
// (Engine.drawn), and a button is pressed by a click inside its rect on the screen.
namespace UnityEngine
{
	public static class GUI
	{
		public static Matrix4x4 matrix;

		public static Color color;

		private static Rect Draw(string kind, Rect position, string content)
		{
			Rect onScreen = new Rect(matrix.translation.x + position.x * matrix.scale.x, matrix.translation.y + position.y * matrix.scale.y, position.width * matrix.scale.x, position.height * matrix.scale.y);
			Engine.drawn.Add($"{kind} {onScreen.x},{onScreen.y} {onScreen.width}x{onScreen.height} {content} alpha {color.a}");
			return onScreen;
		}

		public static void Box(Rect position, Texture image, GUIStyle style) => Draw("Box", position, image.name);

		public static void Box(Rect position, string text, GUIStyle style) => Draw("Box", position, text);

		public static void Label(Rect position, string text, GUIStyle style) => Draw("Label", position, text);

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend = true) => Draw("DrawTexture", position, image.name);

		public static bool Button(Rect position, Texture image, GUIStyle style = null)
		{
			Rect onScreen = Draw("Button", position, image.name);
			// This stub counts a press in the single frame of a click inside the drawn rect, while
			// Unity's GUI.Button answers true when both a press and its release fall on the
			// button.
			return Engine.click is Vector2 c && onScreen.Contains(c);
		}

		/// <summary>Returns the text the host typed this frame, else the text given; cut at maxLength.</summary>
		public static string TextField(Rect position, string text, int maxLength)
		{
			text = Engine.typed ?? text;
			if (text.Length > maxLength)
				text = text.Substring(0, maxLength);
			Draw("TextField", position, text);
			return text;
		}
	}

	public class GUIStyle
	{
	}

	public enum ScaleMode
	{
		StretchToFill
	}

	public class Texture : Object
	{
		public int width;

		public int height;
	}

	/// <summary>A blank placeholder of the given size.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public struct Rect
	{
		public float x;

		public float y;

		public float width;

		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 center => new Vector2(this.x + this.width / 2f, this.y + this.height / 2f);

		public bool Contains(Vector2 point) => point.x >= this.x && point.x < this.x + this.width && point.y >= this.y && point.y < this.y + this.height;
	}

	public struct Color
	{
		public float r;

		public float g;

		public float b;

		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1f, 1f, 1f, 1f);

		public static Color black => new Color(0f, 0f, 0f, 1f);

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp(t, 0f, 1f);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	/// <summary>Translation and scale only: the GUI matrices the scripts build.</summary>
	public struct Matrix4x4
	{
		internal Vector3 translation;

		internal Vector3 scale;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { translation = pos, scale = s };
	}
}

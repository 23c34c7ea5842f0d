// The start: does the engine host's part. Builds the levels, loads "main menu", then runs the
// commands typed on standard input, one a line, until the input ends.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public const float Frame = 1f / 30f;

	public const string Usage = "expected one of: wait SECONDS | click X Y | touch X Y | release | type TEXT | send NAME MESSAGE [NUMBER] | look";

	/// <summary>
	/// The first Step ends by building the pending main menu. The second gives those objects their
	/// Awake, Start, Update and OnGUI before any command is read.
	/// </summary>
	public static void Main()
	{
		Levels.Register();
		Application.LoadLevel("main menu");
		Engine.Step(Frame);
		Engine.Step(Frame);
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.Write(Run(line));
	}

	/// <summary>
	/// Invariant culture, so 0.5 parses the same under any locale.
	/// </summary>
	private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>Runs one command and returns what it prints.</summary>
	public static string Run(string line)
	{
		// Repeated spaces are dropped. A blank line has no first word, matches no case and gets
		// Usage.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words.FirstOrDefault())
			{
				case "wait":
					// Seconds become whole frames, at least one: wait 1 runs 30 steps and wait 0
					// runs 1.
					for (int i = (int)Math.Max(1, Math.Round(Number(words[1]) / Frame)); i > 0; i--)
						Engine.Step(Frame);
					return "";
				case "click":
					// This lasts one frame: Step also adds it to the touches and clears it after
					// OnGUI.
					Engine.click = new Vector2(Number(words[1]), Number(words[2]));
					return "";
				case "touch":
					Engine.fingers.Add(new Vector2(Number(words[1]), Number(words[2])));
					return "";
				case "release":
					Engine.fingers.Clear();
					return "";
				case "type":
					// After Trim, dropping the four letters of type keeps the rest, inner spaces
					// included.
					string text = line.Trim().Substring(4).Trim();
					if (iPhoneKeyboard.open != null)
						iPhoneKeyboard.open.text = text;
					else
						Engine.typed = text;
					return "";
				case "send":
					GameObject target = GameObject.Find(words[1]);
					if (target == null)
						return "no object named " + words[1] + "\n";
					target.SendMessage(words[2], words.Length > 3 ? Number(words[3]) : null);
					return "";
				case "look":
					return string.Concat(Engine.drawn.Select(d => d + "\n")) + string.Concat(Engine.objects.Select(Describe));
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
		}
		return Usage + "\n";
	}

	private static string Describe(GameObject o)
	{
		Animation animation = o.GetComponent<Animation>();
		// Only states that are enabled with a weight above 0 count, which is how Animation.Play
		// leaves the state it starts.
		string playing = animation == null ? "" : string.Concat(animation.Cast<AnimationState>().Where(s => s.enabled && s.weight > 0f).Select(s => " " + s.name));
		return o.name + " " + o.transform.position + (o.active ? "" : " inactive") + playing + "\n";
	}
}

// Stand-in for the Unity engine's player loop, level loading, time, screen, input and the
// on-screen keyboard. The host (play/) registers the levels, feeds input and steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer
		{
			public MonoBehaviour script;

			public IEnumerator routine;

			public string method;

			public float due;
		}

		/// <summary>Level builders by name, as the host registers them.</summary>
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();

		/// <summary>This frame's GUI calls: kind, rect on the screen, texture name or text, alpha.</summary>
		public static List<string> drawn = new List<string>();

		/// <summary>Fingers held on the screen, in pixels from the top-left.</summary>
		public static List<Vector2> fingers = new List<Vector2>();

		/// <summary>A tap for the next frame, in pixels from the top-left.</summary>
		public static Vector2? click;

		/// <summary>Text for the next frame's text field.</summary>
		public static string typed;

		/// <summary>The live objects, in the order they were made.</summary>
		public static List<GameObject> objects = new List<GameObject>();

		internal static List<Object> destroying = new List<Object>();

		internal static List<Timer> timers = new List<Timer>();

		internal static string loading;

		private static List<MonoBehaviour> Scripts() =>
			objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s).ToList();

		internal static void Resume(MonoBehaviour script, IEnumerator routine)
		{
			if (routine.MoveNext())
				timers.Add(new Timer { script = script, routine = routine, due = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f) });
		}

		/// <summary>Runs one frame: Awake and Main, Start, Update, due coroutines and Invokes, OnGUI, destroys, then a pending level load.</summary>
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			drawn.Clear();
			Input.touches = click == null ? fingers.ToList() : fingers.Append(click.Value).ToList();
			foreach (MonoBehaviour script in Scripts().Where(s => !s.awoken))
			{
				script.awoken = true;
				script.Call("Awake");
				script.Call("Main");
			}
			foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
			{
				script.started = true;
				script.Call("Start");
			}
			Scripts().ForEach(s => s.Call("Update"));
			foreach (Timer timer in timers.Where(t => t.due <= Time.time).ToList())
			{
				timers.Remove(timer);
				if (!timer.script)
					continue;
				if (timer.routine == null)
					timer.script.Call(timer.method);
				else
					Resume(timer.script, timer.routine);
			}
			foreach (MonoBehaviour script in Scripts())
			{
				GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1f, 1f, 1f));
				GUI.color = Color.white;
				script.Call("OnGUI");
			}
			click = null;
			typed = null;
			destroying.ForEach(o => o.Destroyed());
			destroying.Clear();
			if (loading != null)
			{
				string level = loading;
				loading = null;
				iPhoneKeyboard.open = null;
				objects.Where(o => !o.kept).ToList().ForEach(o => o.Destroyed());
				levels[level]();
			}
		}
	}

	public static class Application
	{
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "shooter");

		/// <summary>Loads the level at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.loading = name;
	}

	public static class Time
	{
		public static float time;

		public static float deltaTime;
	}

	public static class Screen
	{
		public static int width = 1280;

		public static int height = 820;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		internal static List<Vector2> touches = new List<Vector2>();

		public static int touchCount => touches.Count;

		/// <summary>In pixels from the bottom-left, as in Unity.</summary>
		public static Touch GetTouch(int index) => new Touch { position = new Vector2(touches[index].x, Screen.height - touches[index].y) };
	}

	public enum iPhoneKeyboardType
	{
		Default
	}

	public class iPhoneKeyboard
	{
		/// <summary>The keyboard on the screen, whose text the host replaces.</summary>
		public static iPhoneKeyboard open;

		public string text;

		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType) => open = new iPhoneKeyboard { text = text };
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}

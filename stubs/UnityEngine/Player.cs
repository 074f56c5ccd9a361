// Stand-in for the Unity engine: the player loop, scenes, settings, input, immediate-mode GUI and
// Android's plugin bridge. The host (example/) gives the scenes and runs the frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
		public static float realtimeSinceStartup;
	}

	public static class Application {
		// The loaded scene's objects, and the host's code that builds the scene of an index.
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static Action<int> Build;
		public static bool quit;
		public static int loadedLevel;
		static int? next;

		public static string loadedLevelName { get { return loadedLevel == 0 ? "Menu" : "Level" + loadedLevel; } }

		public static void LoadLevel(int index)
		{
			next = index;
		}

		public static void LoadLevel(string name)
		{
			LoadLevel(name == "Menu" ? 0 : int.Parse(name.Substring("Level".Length)));
		}

		public static void Quit()
		{
			Console.WriteLine("quit");
			quit = true;
		}

		// Replaces the scene at once with the one the host builds for that index.
		public static void Load(int index)
		{
			next = null;
			objects.Clear();
			loadedLevel = index;
			Console.WriteLine("load level " + index + " " + loadedLevelName);
			Build(index);
		}

		// One frame of dt seconds: Start, Update, coroutines, OnGUI, then a level load.
		public static void Frame(float dt)
		{
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = dt * Time.timeScale;
			Input.Step();
			Each(m => { if (!m.started) { m.started = true; m.Send("Start"); } });
			Each(m => m.Send("Update"));
			Each(m => m.StepCoroutines());
			GUI.Begin();
			Each(m => m.Send("OnGUI"));
			GUI.tap = null;
			if (next != null)
				Load(next.Value);
		}

		// Inactive and destroyed objects get nothing.
		static void Each(Action<MonoBehaviour> call)
		{
			foreach (var o in objects.ToArray())
				foreach (var behaviour in o.components.OfType<MonoBehaviour>().ToArray())
					if (o.active && objects.Contains(o))
						call(behaviour);
		}
	}

	// Kept in a plain text file, a "key value" line each, so they last from one run to the next.
	public static class PlayerPrefs {
		public static string path = "PlayerPrefs.txt";
		static string readPath;
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs {
			get {
				if (readPath != path)
				{
					readPath = path;
					prefs = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				}
				return prefs;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return Prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + " " + p.Value));
		}
	}

	public enum KeyCode { Escape }

	public static class Input {
		// 1: pressed by the host, 2: down this frame, 3: up this frame.
		static readonly Dictionary<KeyCode, int> keys = new Dictionary<KeyCode, int>();

		public static void Press(KeyCode key) { keys[key] = 1; }
		public static bool GetKey(KeyCode key) { return GetKeyDown(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.GetValueOrDefault(key) == 2; }
		public static bool GetKeyUp(KeyCode key) { return keys.GetValueOrDefault(key) == 3; }

		internal static void Step()
		{
			foreach (var key in keys.Keys.ToArray())
				if (++keys[key] > 3)
					keys.Remove(key);
		}
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 800;
	}

	// Records each draw of the frame with its rect in screen pixels; a button answers the host's tap.
	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		public static readonly List<string> drawn = new List<string>();
		public static Vector2? tap;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;

		internal static void Begin()
		{
			drawn.Clear();
			groups.Clear();
			offset = new Vector2(0, 0);
		}

		static Rect Draw(string what, Rect position)
		{
			var a = matrix.MultiplyPoint(new Vector3(offset.x + position.x, offset.y + position.y, 0));
			var b = matrix.MultiplyPoint(new Vector3(offset.x + position.x + position.width, offset.y + position.y + position.height, 0));
			var screen = new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
			drawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1:0.##} {2:0.##} {3:0.##} {4:0.##}", what, screen.x, screen.y, screen.width, screen.height));
			return screen;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Draw("label \"" + text + "\"", position);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Draw("texture " + image.name, position);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			var screen = Draw("button " + style.name + " \"" + text + "\"", position);
			if (tap == null || !screen.Contains(tap.Value))
				return false;
			tap = null;
			return true;
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup()
		{
			offset = groups.Pop();
		}
	}

	// Android's plugin bridge: hands calls on to the .NET class of the Java class's full name.
	public class AndroidJavaObject {
		readonly object target;

		public AndroidJavaObject(string className)
		{
			target = Activator.CreateInstance(typeof(AndroidJavaObject).Assembly.GetType(className, true));
		}

		public void Call(string methodName, params object[] args)
		{
			Call<object>(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)target.GetType().GetMethod(methodName).Invoke(target, args);
		}
	}
}

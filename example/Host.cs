/*
 * Sets a fixed number format, hands scene building to Scenes.Build, loads the menu, then turns
 * each line of standard input into one action on the engine. Run splits the line into words and
 * picks the action by the first word. An error is printed, never rethrown, so one bad line doesn't
 * end the session. Find and Show let a line name a scene object and print its public state.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The start: does Unity's part. It loads scene 0 and runs the frames while it reads input lines.
public static class Host {
	public static void Main()
	{
		// Show joins floats into strings without a culture, so this makes its printed numbers use
		// '.' on every machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Must be set before Load, which calls Build for the scene's objects.
		Application.Build = Scenes.Build;
		Application.Load(0);
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null)
		{
			// A script's method that throws during a reflected Send reaches here wrapped in
			// another exception, so the inner message is printed.
			try { Run(line); }
			catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
		}
	}

	public static GameObject Find(string name)
	{
		// Searches only the loaded scene's list: prefabs and destroyed objects can't be found.
		// With duplicate names, the first match wins.
		return Application.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);
	}

	public static void Run(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Taking an Index lets ^1 count from the end of the line.
		Func<Index, float> number = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		// Joining a range of words allows names with spaces: "move Main Camera 1 2 3" joins
		// w[1..^3] into "Main Camera", and the last three words are the position.
		Func<Range, GameObject> named = r => Find(string.Join(" ", w[r]));
		switch (w.FirstOrDefault())
		{
			// A blank line splits into no words.
			case null: break;
			case "wait":
				// Steps fixed 0.02 s frames: "wait 5.1" runs Math.Round(255) = 255 frames. It
				// stops early if a script quits.
				for (var frames = Math.Round(number(1) / 0.02); frames > 0 && !Application.quit; frames--)
					Application.Frame(0.02f);
				break;
			// The next GUI.Button drawn over this point takes the tap. The frame clears it
			// afterwards.
			case "tap": GUI.tap = new Vector2(number(1), number(2)); break;
			case "key": Input.Press(Enum.Parse<KeyCode>(w[1])); break;
			// Sends the second object's Collider to every component of the first.
			case "trigger": Find(w[1]).SendMessage("OnTriggerEnter", Find(w[2]).GetComponent<Collider>()); break;
			case "collide": Find(w[1]).SendMessage("OnCollisionEnter", new Collision { gameObject = Find(w[2]) }); break;
			case "move": named(1..^3).transform.position = new Vector3(number(^3), number(^2), number(^1)); break;
			case "anim": named(1..^1).GetComponent<Animator>().Play(w[^1]); break;
			case "show": Show(named(1..)); break;
			case "screen": GUI.drawn.ForEach(Console.WriteLine); break;
			default: Console.WriteLine("unknown line: " + line); break;
		}
	}

	static void Show(GameObject o)
	{
		Console.WriteLine(o.name + " active=" + o.active + " position=" + o.transform.position + " euler=" + o.transform.eulerAngles);
		foreach (var c in o.GetComponents<Component>())
		{
			// Public fields of primitive or string type only. The name inherited from Object is
			// left out.
			var fields = c.GetType().GetFields().Where(f => f.DeclaringType != typeof(UnityEngine.Object) && (f.FieldType.IsPrimitive || f.FieldType == typeof(string)));
			var extra = c is Animator a ? a.bools.Select(b => b.Key + "=" + b.Value) : c is Renderer r ? new[] { "alpha=" + r.material.color.a } : Enumerable.Empty<string>();
			Console.WriteLine("  " + c.GetType().Name + " " + string.Join(" ", fields.Select(f => f.Name + "=" + f.GetValue(c)).Concat(extra)));
		}
	}
}

/*
 * Builds the game whose Scenes method is named by the first argument, then drives it from standard
 * input until end of input. Main finds every public static Scenes method that returns a
 * MainGameScript and invokes the chosen one inside Host.Load. Each non-empty input line is split
 * into words, and Run sends the first word to a Host call. Find and Touch print what is available
 * when a name or collider is missing. After input ends, the game's isOver and won flags decide the
 * exit message.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using EduUtils.Interface;
using UnityEngine;

/// <summary>
/// The host's part: loads one game's scene (built in code by Scenes), then plays it from typed
/// commands, one a line, and prints the game's log and its outcome.
/// </summary>
public static class Start
{
	public static int Main(string[] args)
	{
		// Any public static Scenes method that returns a MainGameScript becomes a game name, with
		// no registration list.
		var builders = typeof(Scenes).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.ReturnType == typeof(MainGameScript)).ToList();
		var builder = builders.FirstOrDefault(m => args.Length > 0 && m.Name == args[0]);
		// With no argument or an unknown name, the available names are printed and the exit code
		// is 1.
		if (builder == null)
		{
			Console.WriteLine("Unknown game " + (args.Length > 0 ? args[0] : "(none)") + ". Games: " + string.Join(", ", builders.Select(m => m.Name)));
			return 1;
		}
		MainGameScript game = null;
		Host.Load(() => game = (MainGameScript)builder.Invoke(null, null));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// RemoveEmptyEntries lets repeated spaces pass, and a blank line gives zero words and
			// is skipped.
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0) Run(words);
		}
		Console.WriteLine(game.isOver ? (game.won ? "Game won." : "Game lost.") : "Game still running.");
		return 0;
	}

	static void Run(string[] w)
	{
		// Each command reads its arguments by position: click takes a name, press a KeyCode name
		// and a number, touch two names, wait a number, point two numbers.
		switch (w[0])
		{
			case "click": Click(Find(w[1])); break;
			case "press": Host.Press(Enum.Parse<KeyCode>(w[1]), Number(w[2])); break;
			case "touch": Touch(Find(w[1]), Find(w[2])); break;
			case "wait": Host.Step(Number(w[1])); break;
			// Pointing and the mouse button each advance the host by one FrameTime after the
			// change.
			case "point": Host.MouseAt(new Vector3(Number(w[1]), Number(w[2]))); Host.Step(Host.FrameTime); break;
			case "down": case "up": Host.Mouse(0, w[0] == "down"); Host.Step(Host.FrameTime); break;
			default: Console.WriteLine("Unknown command " + w[0] + ". Commands: click, press, touch, wait, point, down, up"); break;
		}
	}

	/// <summary>
	/// The invariant culture means "0.5" parses the same under every locale, while "0,5" does not.
	/// </summary>
	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// Find returns null for an unknown name after printing the choices, so the click is then
	/// dropped.
	/// </summary>
	static void Click(GameObject target) { if (target != null) Host.Click(target); }

	static void Touch(GameObject a, GameObject b)
	{
		// When the contact fails, only objects with no active collider are named; if a has one and
		// b does not, the message names just b.
		if (a != null && b != null && !Host.Touch(a, b))
			Console.WriteLine("No contact: no enabled collider on " + string.Join(" and ", new[] { a, b }.Where(o => Host.ActiveCollider(o) == null).Select(o => o.name)) + ".");
	}

	/// <summary>The active object of that name; an unknown name is reported with the clickable ones.</summary>
	static GameObject Find(string name)
	{
		// GameObject.Find sees only active objects. The fallback list shows names of Collider2D
		// holders, and Distinct keeps repeated names, such as words copied into each slot, from
		// appearing twice.
		var found = GameObject.Find(name);
		if (found == null)
			Console.WriteLine("No object named " + name + ". Objects: " + string.Join(", ",
				UnityEngine.Object.FindObjectsOfType<Collider2D>().Select(c => c.name).Distinct()));
		return found;
	}
}

// The player: plays the engine's part. It opens the Loading scene, reads one typed command a line,
// runs the frames and prints the screen after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Each frame the player runs advances the clock by this many seconds, so "wait 0.5" runs
	/// Math.Round(0.5 / 0.02) = 25 frames.
	/// </summary>
	public const float FrameTime = 0.02f;
	/// <summary>
	/// Arrows already handed to Engine.Collide by "hit"; a later "hit" skips them and takes the
	/// newest arrow not yet used.
	/// </summary>
	static readonly HashSet<GameObject> struck = new HashSet<GameObject>();

	public static void Main()
	{
		Start();
		Console.WriteLine(Screen());
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.WriteLine(Do(line));
	}

	/// <summary>Opens the first scene with the frame clock at its start.</summary>
	public static void Start()
	{
		// timeScale is static, and a won, lost or paused game leaves it at 0, which would make
		// every deltaTime zero, so each fresh start puts it back.
		Time.timeScale = 1;
		Scenes.Register();
		Engine.Load(0);
	}

	/// <summary>Runs one typed command; returns the screen, or the line that says what is wrong.</summary>
	public static string Do(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var command = words.Length > 0 ? words[0] : "";
		if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
				Engine.Frame(FrameTime);
		}
		else if (command == "key" && words.Length == 2 && Enum.TryParse<KeyCode>(words[1], out var key) && key != KeyCode.None)
			Engine.Frame(FrameTime, key);
		else if (command == "click" && (words.Length == 3 || words.Length == 4))
		{
			// A fourth word is the single argument; on failure no frame runs and the error line
			// replaces the screen.
			var error = Click(words[1], words[2], words.Length == 4 ? words[3] : null);
			if (error != null) return error;
			Engine.Frame(FrameTime);
		}
		else if (command == "hit" && words.Length == 2)
		{
			var target = GameObject.Find(words[1]);
			if (target == null) return "no active object named " + words[1];
			// Engine.Objects keeps creation order, so LastOrDefault picks the most recently fired
			// arrow clone.
			var arrow = Engine.Objects.LastOrDefault(o => o.name == "arrow(Clone)" && o.activeInHierarchy && !struck.Contains(o));
			if (arrow == null) return "no arrow in flight";
			struck.Add(arrow);
			Engine.Collide(arrow, target);
			Engine.Frame(FrameTime);
		}
		else
			return "unknown command: " + line;
		return Screen();
	}

	/// <summary>
	/// Looks on the named object, then on each component in attach order, for the first public
	/// method with that name and one parameter when an argument is given, else none; "click
	/// PopupShop SetActive true" thus calls GameObject.SetActive(true).
	/// </summary>
	static string Click(string name, string method, string arg)
	{
		var target = Engine.Objects.FirstOrDefault(o => o.name == name);
		if (target == null) return "no object named " + name;
		int count = arg == null ? 0 : 1;
		var (owner, m) = new object[] { target }.Concat(target.GetComponents<Component>())
			.SelectMany(o => o.GetType().GetMethods().Where(x => x.Name == method && x.GetParameters().Length == count).Select(x => (o, x)))
			.FirstOrDefault();
		if (m == null) return "no method " + method + " with " + count + " argument(s) on " + name;
		try
		{
			// The argument text is converted to the parameter type, e.g. "-1" to int; Invoke wraps
			// a thrown exception, so the inner one's message is reported.
			var args = count == 0 ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
			m.Invoke(owner, args);
		}
		catch (Exception e)
		{
			return "click " + name + " " + method + " failed: " + (e.InnerException ?? e).Message;
		}
		return null;
	}

	/// <summary>The scene, the popups, bows and cameras shown, each Text and each Image's fill.</summary>
	public static string Screen()
	{
		// Only objects active in hierarchy count; Image fills print with two decimals, so 0.5
		// shows as "0.50".
		var shown = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
		var lines = new[] { "scene: " + SceneManager.GetActiveScene().name,
			"shown: " + string.Join(" ", shown.Where(o => new[] { "Popup", "Bow", "Camera" }.Any(o.name.StartsWith)).Select(o => o.name)) }
			.Concat(shown.SelectMany(o => o.GetComponents<Text>()).Select(t => t.gameObject.name + ": " + t.text))
			.Concat(shown.SelectMany(o => o.GetComponents<Image>()).Select(i => i.gameObject.name + ": " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)));
		return string.Join(Environment.NewLine, lines);
	}
}

// The host: does the engine's part. It registers the scenes, loads the first one, steps frames and
// reads commands from stdin, printing what changed on screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		PlayerPrefs.UseFile("PlayerPrefs.txt");
		Console.Write(Do("load " + (args.Length > 0 ? args[0] : "Game")));
		string line;
		while ((line = Console.ReadLine()) != null)
			if (line.Trim().Length > 0) Console.Write(Do(line.Trim()));
	}

	/// <summary>Runs one command and returns what changed on screen.</summary>
	public static string Do(string command)
	{
		var before = Screen();
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string said = "";
		switch (words[0])
		{
			case "load": Engine.LoadScene(words[1]); Engine.Step(); break;
			case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			case "key":
				KeyCode key = Enum.Parse<KeyCode>(words[1]);
				Input.Held.Add(key); Engine.Step(); Input.Held.Remove(key);
				break;
			case "swipe": Swipe(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			case "prefs": said = string.Concat(PlayerPrefs.All.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + " = " + p.Value + "\n")); break;
			default: said = Tap(words[0], words.Length > 1 ? words[1] : null); Engine.Step(); break;
		}
		return said + Changes(before, Screen());
	}

	/// <summary>Calls a public method of a script, as a tapped button does.</summary>
	static string Tap(string call, string objectName)
	{
		string[] parts = call.Split('.');
		if (parts.Length != 2) return "? unknown command: " + call + "\n";
		var scripts = Engine.Scripts().Where(s => s.GetType().Name == parts[0] && (objectName == null || s.name == objectName))
			.OrderByDescending(s => s.gameObject.activeInHierarchy).ToList();
		MethodInfo method = scripts.FirstOrDefault()?.GetType().GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
		if (method == null) return "? no " + call + (objectName == null ? "" : " on " + objectName) + "\n";
		method.Invoke(scripts[0], null);
		return "";
	}

	static void Swipe(float dx)
	{
		const float startX = 500;
		Input.mousePosition = new Vector3(startX, 300, 0);
		Input.CurrentTouch = new Touch { phase = TouchPhase.Began };
		Engine.Step();
		for (int i = 1; i <= 10; i++)
		{
			Input.mousePosition = new Vector3(startX + dx * i / 10, 300, 0);
			Input.CurrentTouch = new Touch { phase = TouchPhase.Moved };
			Engine.Step();
		}
		Input.CurrentTouch = null;
		Input.MouseUp = true;
		Engine.Step();
		Input.MouseUp = false;
	}

	static (HashSet<GameObject> shown, Dictionary<Text, string> texts) Screen()
	{
		var shown = new HashSet<GameObject>(Engine.SceneObjects().Where(o => o.activeInHierarchy));
		var texts = shown.Select(o => o.GetComponent<Text>()).Where(t => t != null).ToDictionary(t => t, t => t.text);
		return (shown, texts);
	}

	static string Changes((HashSet<GameObject> shown, Dictionary<Text, string> texts) a, (HashSet<GameObject> shown, Dictionary<Text, string> texts) b)
	{
		var lines = Came(a.shown, b.shown).Select(o => "+ " + o.name).Concat(Came(b.shown, a.shown).Select(o => "- " + o.name)).ToList();
		foreach (var t in b.texts)
			if (t.Value != "" && (!a.texts.TryGetValue(t.Key, out string old) || old != t.Value)) lines.Add(t.Key.name + ": " + t.Value);
		return string.Concat(lines.Select(l => l + "\n"));
	}

	/// <summary>Objects shown in 'to' but not in 'from', without the children of one that came with them.</summary>
	static IEnumerable<GameObject> Came(HashSet<GameObject> from, HashSet<GameObject> to)
		=> to.Where(o => !from.Contains(o) && !(o.transform.parent is Transform p && to.Contains(p.gameObject) && !from.Contains(p.gameObject)));

}

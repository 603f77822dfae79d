// The host: does the engine's part. It registers the scenes, loads the first one, steps frames and
// reads commands from stdin, printing what changed on screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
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
			case "look": said = Look(); break;
			case "prefs": said = string.Concat(PlayerPrefs.All.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + " = " + p.Value + "\n")); break;
			default: said = Tap(words[0], words.Length > 1 ? words[1] : null); Engine.Step(); break;
		}
		return said + Changes(before, Screen());
	}

	/// <summary>
	/// Taps the first shown, interactable button wired to the handler, as a player does. A handler
	/// that only a store button's completed purchase calls is refused; one that no button is wired
	/// to is called directly.
	/// </summary>
	static string Tap(string call, string objectName)
	{
		string[] parts = call.Split('.');
		if (parts.Length != 2) return "? unknown command: " + call + "\n";
		bool Calls(UnityAction a) => a.Target is MonoBehaviour mb && mb.GetType().Name == parts[0] && a.Method.Name == parts[1] && (objectName == null || mb.name == objectName);
		var buttons = Engine.SceneObjects().Select(o => o.GetComponent<Button>()).Where(b => b != null && b.onClick.Listeners.Any(Calls)).ToList();
		if (buttons.Count > 0)
		{
			Button tapped = buttons.FirstOrDefault(b => b.gameObject.activeInHierarchy && b.interactable);
			Button shown = buttons.FirstOrDefault(b => b.gameObject.activeInHierarchy);
			if (tapped == null) return "? " + (shown ?? buttons[0]).name + (shown == null ? " is not shown\n" : " is not interactable\n");
			tapped.onClick.Invoke();
			return "";
		}
		if (Engine.Scripts().OfType<IAPButton>().Any(b => b.onPurchaseComplete.Listeners.Any(Calls)))
			return "? " + call + " runs when the store completes a purchase\n";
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

	/// <summary>What a shown object looks like, each with its label and the value of an object that has none.</summary>
	static readonly (string label, string none, Func<GameObject, string> read)[] Looks =
	{
		(":", "", o => o.GetComponent<Text>()?.text),
		(" sprite:", "", o => (o.GetComponent<SpriteRenderer>()?.sprite ?? o.GetComponent<Image>()?.sprite)?.name),
		(" animation:", "", o => o.GetComponent<Animator>()?.State),
		(" interactable:", "yes", o => o.GetComponent<Selectable>() is Selectable s && !s.interactable ? "no" : null),
	};

	static (HashSet<GameObject> shown, Dictionary<(GameObject, string), string> looks) Screen()
	{
		var shown = new HashSet<GameObject>(Engine.SceneObjects().Where(o => o.activeInHierarchy));
		var looks = new Dictionary<(GameObject, string), string>();
		foreach (GameObject o in shown)
			foreach (var look in Looks) looks[(o, look.label)] = look.read(o) ?? look.none;
		return (shown, looks);
	}

	static string Changes((HashSet<GameObject> shown, Dictionary<(GameObject, string), string> looks) a, (HashSet<GameObject> shown, Dictionary<(GameObject, string), string> looks) b)
	{
		var lines = Came(a.shown, b.shown).Select(o => "+ " + o.name).Concat(Came(b.shown, a.shown).Select(o => "- " + o.name)).ToList();
		foreach (GameObject o in b.shown)
			foreach (var look in Looks)
			{
				string now = b.looks[(o, look.label)];
				if (now != "" && now != (a.looks.TryGetValue((o, look.label), out string old) ? old : look.none)) lines.Add(o.name + look.label + " " + now);
			}
		return string.Concat(lines.Select(l => l + "\n"));
	}

	/// <summary>Objects shown in 'to' but not in 'from', without the children of one that came with them unless they are buttons.</summary>
	static IEnumerable<GameObject> Came(HashSet<GameObject> from, HashSet<GameObject> to)
		=> to.Where(o => !from.Contains(o) && (o.GetComponent<Button>() != null || o.GetComponent<IAPButton>() != null
			|| !(o.transform.parent is Transform p && to.Contains(p.gameObject) && !from.Contains(p.gameObject))));

	/// <summary>Each shown sprite outside the canvas: its angle around the centre dot (degrees, counter-clockwise from the right) and its distance.</summary>
	static string Look()
	{
		GameObject centre = GameObject.FindGameObjectWithTag("CenterDot");
		Vector3 c = centre != null ? centre.transform.position : Vector3.zero;
		return string.Concat(Engine.SceneObjects().Where(o => o.activeInHierarchy && o != centre && o.transform.root.name != "Canvas" && o.GetComponent<SpriteRenderer>() != null)
			.Select(o =>
			{
				Vector3 d = o.transform.position - c;
				int angle = ((int)Math.Round(Math.Atan2(d.y, d.x) * 180 / Math.PI) + 360) % 360;
				return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0.0}\n", o.name, angle, new Vector2(d.x, d.y).magnitude);
			}));
	}

}

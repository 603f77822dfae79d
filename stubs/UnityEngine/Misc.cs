// Stand-in for the engine's small services: PlayerPrefs (in memory, and in a file when the host
// names one), Input (state the host sets for each frame), Debug, Application, sound, sprites,
// animator and canvas groups as plain data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;

		/// <summary>Host-side: keeps the prefs in this file from now on, loading what it holds.</summary>
		public static void UseFile(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.LastIndexOf('=');
				if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) values[line.Substring(0, eq)] = v;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
		/// <summary>
		/// SetInt writes the file at once; Unity keeps changes in memory until Save is called or
		/// the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		/// <summary>
		/// The file on disk is left unchanged; Unity's DeleteAll also removes the keys from its
		/// storage.
		/// </summary>
		public static void DeleteAll() { values.Clear(); file = null; }
		public static IReadOnlyDictionary<string, int> All => values;

		public static void Save()
		{
			if (file != null) File.WriteAllLines(file, values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
		}
	}

	public enum KeyCode { None, Return }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public TouchPhase phase; }

	public static class Input
	{
		/// <summary>Host-side state for the coming frame.</summary>
		public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
		public static Touch? CurrentTouch;
		public static bool MouseUp;
		public static Vector3 mousePosition;

		static readonly HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) => Held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => Held.Contains(key) && !heldLastFrame.Contains(key);
		public static int touchCount => CurrentTouch.HasValue ? 1 : 0;
		public static Touch GetTouch(int index) => CurrentTouch ?? throw new ArgumentException("Index out of bounds.");
		public static bool GetMouseButtonUp(int button) => button == 0 && MouseUp;
		internal static void Clear() { Held.Clear(); heldLastFrame.Clear(); CurrentTouch = null; MouseUp = false; mousePosition = Vector3.zero; }
		internal static void EndFrame() { heldLastFrame.Clear(); heldLastFrame.UnionWith(Held); }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true after any Play; in Unity it turns false when the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Animator : Behaviour
	{
		/// <summary>Host-side: the state last asked for.</summary>
		public string State;
		public void Play(string stateName) => State = stateName;
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Font : Object
	{
		public Font(string name) { this.name = name; }
	}

	public class SpriteRenderer : Behaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class TrailRenderer : Behaviour { }

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}
}

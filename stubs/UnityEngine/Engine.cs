// Stand-in for the engine's player loop, scene loading and script messages. Host-side: the host
// registers scene builders, loads the first scene and steps frames; tests also Reset between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<GameObject> destroyQueue = new List<GameObject>();
		static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly HashSet<string> reported = new HashSet<string>();
		static bool building;
		static double fixedAccumulator;
		static string pendingScene;
		internal static string sceneName;
		public static int frameCount { get; private set; }

		class Invocation { public MonoBehaviour owner; public string method; public double next; public float rate; public bool cancelled; }

		public static void RegisterScene(string name, int buildIndex, Action builder) => scenes[name] = (buildIndex, builder);
		internal static int SceneIndex(string name) => scenes.TryGetValue(name, out var s) ? s.index : -1;
		internal static void RequestLoad(string name) => pendingScene = name;
		internal static void RequestLoad(int index) => pendingScene = scenes.First(s => s.Value.index == index).Key;

		/// <summary>Clears every scene, object, timer, pref and service state (between tests).</summary>
		public static void Reset()
		{
			objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); reported.Clear();
			Physics2D.contacts.Clear();
			pendingScene = sceneName = null;
			Time.now = 0; Time.timeScale = 1; Time.deltaTime = 0; fixedAccumulator = 0; frameCount = 0;
			AudioListener.volume = 1;
			Input.Clear();
			PlayerPrefs.DeleteAll();
			Social.Active = null;
			Heyzap.HeyzapAds.Reset();
			Purchasing.UnityPurchasing.Reset();
		}

		/// <summary>Host-side: the objects of the loaded scenes, active or not.</summary>
		public static IEnumerable<GameObject> SceneObjects() => objects.Where(o => o.Live).ToList();
		public static IEnumerable<MonoBehaviour> Scripts() => Behaviours();

		/// <summary>Removes a hierarchy from the scene: it becomes a prefab, never updated or found.</summary>
		public static GameObject MarkPrefab(GameObject root)
		{
			foreach (GameObject go in Hierarchy(root)) go.isPrefab = true;
			return root;
		}

		/// <summary>Loads a scene at once (the host's first scene); the prefabs the last build made go with its scene.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToList())
				if (!go.transform.root.gameObject.dontDestroy) DestroyNow(go);
			objects.RemoveAll(o => o.destroyed);
			sceneName = name;
			int before = objects.Count;
			building = true;
			try { scenes[name].build(); }
			finally { building = false; }
			foreach (GameObject go in objects.Skip(before).Where(o => o.transform.parent is null).ToList()) Refresh(go);
		}

		/// <summary>Runs one frame of 1/60 s.</summary>
		public static void Step()
		{
			frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.now += Time.deltaTime;
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour mb in live)
				if (mb.notifiedEnabled && !mb.started && !mb.destroyed) { mb.started = true; Send(mb, "Start"); }
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-9)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.notifiedEnabled) Send(mb, "FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
			}
			// Only Start, FixedUpdate and Update are sent in a frame here; Unity also sends
			// LateUpdate after Update, which scripts never receive in this stub.
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.notifiedEnabled) Send(mb, "Update");
			foreach (Invocation inv in invokes.ToList())
				while (!inv.cancelled && Time.now + 1e-6 >= inv.next)
				{
					if (inv.owner.destroyed) { inv.cancelled = true; break; }
					Send(inv.owner, inv.method);
					if (inv.rate <= 0) inv.cancelled = true;
					inv.next += inv.rate;
				}
			invokes.RemoveAll(i => i.cancelled);
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && frameCount > c.waitFrame && Time.now + 1e-6 >= c.waitUntil) Advance(c);
			coroutines.RemoveAll(c => c.done);
			EndOfFrame();
		}

		/// <summary>Runs frames for the given seconds of unscaled time.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Step();
		}

		static void EndOfFrame()
		{
			Input.EndFrame();
			foreach (GameObject go in destroyQueue.ToList()) DestroyNow(go);
			destroyQueue.Clear();
			objects.RemoveAll(o => o.destroyed);
			if (pendingScene != null) { string next = pendingScene; pendingScene = null; LoadScene(next); }
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				if (go.Live) foreach (Component c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		internal static IEnumerable<GameObject> Hierarchy(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList())
				foreach (GameObject go in Hierarchy(child.gameObject)) yield return go;
		}

		internal static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go is null || go.destroyed || go.pendingDestroy) return;
			go.pendingDestroy = true;
			destroyQueue.Add(go);
		}

		static void DestroyNow(GameObject root)
		{
			if (root.destroyed) return;
			// Destroying sends OnDisable to enabled scripts, deepest objects first, but never
			// sends OnDestroy, which Unity does send to destroyed scripts.
			foreach (GameObject go in Hierarchy(root).Reverse())
			{
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb && mb.notifiedEnabled) { mb.notifiedEnabled = false; Send(mb, "OnDisable"); }
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
			}
			root.transform.parent?.children.Remove(root.transform);
			foreach (Coroutine c in coroutines) if (c.owner.destroyed) c.done = true;
			foreach (Invocation i in invokes) if (i.owner.destroyed) i.cancelled = true;
		}

		/// <summary>Sends Awake/OnEnable/OnDisable to the object and its children as their activity now asks.</summary>
		internal static void Refresh(GameObject go)
		{
			if (building || !go.Live) return;
			foreach (Component c in go.components.ToList()) if (c is MonoBehaviour mb) RefreshOne(mb);
			foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
		}

		internal static void RefreshOne(MonoBehaviour mb)
		{
			GameObject go = mb.gameObject;
			if (building || !go.Live || mb.destroyed) return;
			bool active = go.activeInHierarchy;
			if (active && !mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
			bool should = mb.awoken && go.activeInHierarchy && mb.enabled && !mb.destroyed;
			if (should == mb.notifiedEnabled) return;
			mb.notifiedEnabled = should;
			if (should) { Send(mb, "OnEnable"); return; }
			Send(mb, "OnDisable");
			if (!go.activeInHierarchy) foreach (Coroutine c in coroutines) if (c.owner == mb) c.done = true;
		}

		internal static GameObject Copy(GameObject original, Pose? pose)
		{
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component from, Component to)>();
			GameObject root = CopyTree(original, null, map, pairs);
			foreach (var (from, to) in pairs) FieldCopier.Copy(from, to, map);
			root.name = original.name + "(Clone)";
			if (pose.HasValue) { root.transform.localPosition = pose.Value.position; root.transform.localRotation = pose.Value.rotation; }
			else { root.transform.localPosition = original.transform.position; root.transform.localRotation = original.transform.rotation; }
			Refresh(root);
			return root;
		}

		static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(from.name) { tag = from.tag, layer = from.layer, active = from.active };
			map[from] = go;
			map[from.transform] = go.transform;
			go.transform.localPosition = from.transform.localPosition;
			go.transform.localRotation = from.transform.localRotation;
			go.transform.localScale = from.transform.localScale;
			if (parent != null) go.transform.SetParentLocal(parent);
			foreach (Component c in from.components.Skip(1))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (Transform child in from.transform.children) CopyTree(child.gameObject, go.transform, map, pairs);
			return go;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
				c.waitFrame = frameCount;
				// Only WaitForSeconds holds a coroutine beyond the next frame; any other yielded
				// value, such as a nested IEnumerator or Coroutine, resumes it on the next frame,
				// whereas Unity first runs a nested routine to its end. Example: at Time.now 1.0,
				// WaitForSeconds(0.5) sets waitUntil to 1.5, so with 1/60 s frames the coroutine
				// resumes 30 frames later.
				c.waitUntil = c.routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
			}
			catch (Exception e)
			{
				c.done = true;
				Report(e, c.owner.GetType().Name + " coroutine");
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
			=> invokes.Add(new Invocation { owner = owner, method = method, next = Time.now + delay, rate = rate });

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			foreach (Invocation i in invokes) if (i.owner == owner && i.method == method) i.cancelled = true;
		}

		/// <summary>Sends a message to every script on the object, enabled or not (as collision messages are).</summary>
		internal static void SendToAll(GameObject go, string method, object arg)
		{
			foreach (Component c in go.components.ToList())
				if (c is MonoBehaviour mb && !mb.destroyed) Send(mb, method, arg);
		}

		/// <summary>Calls the named method by reflection, whatever its access; an exception is reported once per kind and place.</summary>
		public static void Send(MonoBehaviour mb, string method, object arg = null)
		{
			Type type = mb.GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo info))
			{
				for (Type t = type; t != null && info == null; t = t.BaseType)
					info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
				methods[(type, method)] = info;
			}
			if (info == null) return;
			try { info.Invoke(mb, info.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Report(e.InnerException, type.Name + "." + method); }
		}

		static void Report(Exception e, string place)
		{
			var frame = new System.Diagnostics.StackTrace(e).GetFrame(0);
			string key = place + "|" + e.GetType().Name + "|" + e.Message + "|" + frame?.GetMethod()?.Name + frame?.GetILOffset();
			// Unity logs every exception thrown; this stub prints only the first exception for
			// each place, type, message and throwing frame, and writes it to standard error.
			if (reported.Add(key)) Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + place + ")");
		}
	}
}

// Test helpers: a fresh engine and fresh script statics before each test, and a player who steers
// the shape.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	protected Play()
	{
		// Localise's strings are statics: its own Start puts them back to English.
		CultureInfo.CurrentUICulture = new CultureInfo("en-GB");
		Engine.Send(new GameObject("Localise").AddComponent<Localise>(), "Start");
		Engine.Reset();
		Scenes.Register();
		GameManager.TestMode = GameManager.StartGame = GameManager.GameOver = GameManager.MidWavePassed = false;
		GameManager.points = GameManager.WhichLevel = 0;
		GameManager.NewSpawnSpeed = GameManager.growSpeed = 1.2f;
		UIManager.AlreadyContinued = false;
		UIManager.NotContinuedCount = UIManager.Adcounter = 0;
		Controls.spinSpeed = 80;
		Controls.ButtonIsHeld = Controls.RotateReverse = false;
		TutorialScript.CanTutRotate = TutorialScript.RotatingStarted = false;
		CheckWinner.CharacterWon = PingSound.MakeSound = false;
		foreach (string f in new[] { "m_StoreController", "m_StoreExtensionProvider" })
			typeof(Purchaser).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		UnityEngine.Random.InitState(7);
	}

	/// <summary>Loads a scene as the host does, the tutorial already done unless said otherwise; returns what the host printed.</summary>
	protected static string Load(string scene, bool tutorialDone = true)
	{
		if (tutorialDone) PlayerPrefs.SetInt("TutorialDone", 1);
		return Host.Do("load " + scene);
	}

	/// <summary>Loads the Game scene and waits until the menu intro has brought all its buttons.</summary>
	protected static void LoadMenu()
	{
		Load("Game");
		Wait(2.5f);
	}

	protected static GameManager StartEndless()
	{
		LoadMenu();
		Tap("MenuManager.StartGame");
		WaitUntil(() => GameObject.FindGameObjectWithTag("SpinSet") != null);
		return Script<GameManager>();
	}

	protected static void StartLevel(int level)
	{
		LoadMenu();
		Tap("MenuManager.LevelsButtonPress");
		Wait(0.5f);
		Tap("LevelButton.StartThisLevel " + level);
		WaitUntil(() => GameObject.FindGameObjectWithTag("SpinSet") != null);
	}

	protected static void Wait(float seconds) => Engine.Run(seconds);
	protected static void Tap(string call) => Host.Do(call);

	protected static void WaitUntil(Func<bool> done, float max = 20)
	{
		for (int i = 0; i < max * 60 && !done(); i++) Engine.Step();
		Assert.True(done(), "timed out");
	}

	protected static GameObject Obj(string name) => Engine.SceneObjects().First(o => o.name == name);
	protected static bool Shown(string name) => Engine.SceneObjects().Any(o => o.name == name && o.activeInHierarchy);
	protected static string TextOf(string name) => Obj(name).GetComponent<Text>().text;
	protected static T Script<T>() => Engine.Scripts().OfType<T>().First();
	protected static T Script<T>(string name) where T : MonoBehaviour => Engine.Scripts().OfType<T>().First(s => s.name == name);
	protected static int Pref(string key) => PlayerPrefs.GetInt(key);

	protected static float Angle(Vector3 v) => (float)(Math.Atan2(v.y, v.x) * 180 / Math.PI);

	/// <summary>
	/// Steps frames while turning the shape the way a quick player would: the segment of the next
	/// dot's colour (or, with match false, another one) faces it; a white dot gets the gap.
	/// </summary>
	protected static void Steer(Func<bool> done, bool match = true, float max = 30)
	{
		for (int i = 0; i < max * 60 && !done(); i++)
		{
			var dots = GameObject.FindGameObjectsWithTag("Dot").Where(d => d.GetComponent<CircleCollider2D>().enabled)
				.OrderByDescending(d => d.GetComponent<MoveIn>().Fire).ThenByDescending(d => d.transform.localScale.x).ToList();
			GameObject holder = GameObject.FindGameObjectWithTag("SpinHolder");
			if (dots.Count > 0 && holder != null)
			{
				GameObject dot = dots[0];
				float want = Angle(dot.transform.position), turn = want;
				if (!dot.GetComponent<MoveIn>().WhiteBall)
				{
					Color color = dot.GetComponent<SpriteRenderer>().color;
					Transform segment = Enumerable.Range(0, holder.transform.childCount).Select(holder.transform.GetChild)
						.Where(s => s.GetComponent<PolygonCollider2D>().enabled)
						.FirstOrDefault(s => (s.GetComponent<SpriteRenderer>().color == color) == match);
					if (segment != null) turn = want - Angle(segment.position) + holder.transform.rotation.eulerAngles.z;
				}
				holder.transform.rotation = Quaternion.Euler(0, 0, turn);
			}
			Engine.Step();
		}
		Assert.True(done(), "timed out");
	}

	protected static string Printed(Action action)
	{
		var (old, oldError) = (Console.Out, Console.Error);
		var sw = new System.IO.StringWriter();
		Console.SetOut(sw);
		Console.SetError(sw);
		try { action(); }
		finally { Console.SetOut(old); Console.SetError(oldError); }
		return sw.ToString();
	}
}

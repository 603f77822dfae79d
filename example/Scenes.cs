// The host's scenes, built in code: the objects, components and inspector values the scripts look
// up, with plain colours and circles and blank sprites in place of art.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public static class Scenes
{
	public static readonly Color Red = new Color(1, 0, 0), Blue = new Color(0, 0, 1), Green = new Color(0, 1, 0), Yellow = new Color(1, 1, 0);
	static readonly Color Faded = new Color(1, 1, 1, 0.3f), Clear = new Color(1, 1, 1, 0);

	public static void Register()
	{
		Engine.RegisterScene("Game", 0, BuildGame);
		Engine.RegisterScene("Tutorial", 1, BuildTutorial);
		Engine.RegisterScene("CharSelect", 2, BuildCharSelect);
	}

	// ---- helpers

	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		if (tag != null) go.tag = tag;
		go.SetActive(active);
		return go;
	}

	static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
	{
		T c = go.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	static Text Label(string name, GameObject parent, string text = "", bool active = true)
	{
		var go = Obj(name, parent, active);
		return Add<Text>(go, t => t.text = text);
	}

	static Text Message(string name, GameObject parent, GetText.State which, bool active = true)
	{
		Text t = Label(name, parent, "", active);
		Add<GetText>(t.gameObject, g => { g.WhichMessage = which; g.OtherLang = new Font("OtherLang"); });
		return t;
	}

	static GameObject Button(string name, GameObject parent, bool active = true)
	{
		var go = Obj(name, parent, active);
		Add<Button>(go);
		Add<Image>(go);
		return go;
	}

	static void OnClick(GameObject button, UnityAction call) => button.GetComponent<Button>().onClick.AddListener(call);

	/// <summary>A store button: a tap asks the store for the product, and a completed purchase calls the handler.</summary>
	static void StoreButton(GameObject button, string productId, UnityAction completed)
	{
		var store = Add<IAPButton>(button, b => b.productId = productId);
		store.onPurchaseComplete.AddListener(completed);
		OnClick(button, store.PurchaseProduct);
	}

	/// <summary>A script's handler by name, e.g. BuyChar7, as a store button's completion calls it.</summary>
	static UnityAction Handler(object script, string method) => (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), script, method);

	static AudioSource Sound(string name, GameObject parent) => Add<AudioSource>(Obj(name, parent));

	/// <summary>A panel with a canvas group and the two faders; fadeIn picks which one brings it in.</summary>
	static GameObject Panel(string name, GameObject parent, bool active, bool fadeInFirst = false)
	{
		var go = Obj(name, parent, active);
		var group = Add<CanvasGroup>(go);
		Add<FadeCanvasGroup>(go, f => { f.sprite = group; f.enabled = false; f.duration = 0.4f; f.minimum = fadeInFirst ? 0 : 1; f.maximum = fadeInFirst ? 1 : 0; });
		Add<FadeCanvasGroupOut>(go, f => { f.sprite = group; f.enabled = false; f.duration = 0.4f; f.minimum = fadeInFirst ? 1 : 0; f.maximum = fadeInFirst ? 0 : 1; });
		return go;
	}

	static GameObject Prefab(GameObject root) => Engine.MarkPrefab(root);

	static Vector3 OnCircle(float degrees, float r) => new Vector3(r * (float)Math.Cos(degrees * Math.PI / 180), r * (float)Math.Sin(degrees * Math.PI / 180), 0);

	/// <summary>A spinner segment: a coloured circle on the ring round the centre dot.</summary>
	static void Segment(GameObject holder, Color color, float degrees)
	{
		var go = Obj(color == Red ? "Red" : color == Blue ? "Blue" : color == Green ? "Green" : "Yellow", holder, tag: "Spinner");
		go.transform.localPosition = OnCircle(degrees, 1.5f);
		var sr = Add<SpriteRenderer>(go, s => s.color = color);
		Add<PolygonCollider2D>(go, c => c.radius = 1.06f);
		Add<FadeGlow>(go, f => { f.sprite = sr; f.enabled = false; f.minimum = 1; f.maximum = 0; f.duration = 0.4f; });
	}

	static GameObject SpinHolder(GameObject parent, Color[] colors, float[] angles)
	{
		var holder = Obj("SpinHolder", parent, tag: "SpinHolder");
		Add<SpinMe>(holder);
		for (int i = 0; i < colors.Length; i++) Segment(holder, colors[i], angles[i]);
		Add<SpinnersFade>(holder, f => { f.sprite = holder.transform.children().Select(c => c.GetComponent<SpriteRenderer>()).ToArray(); f.enabled = false; f.minimum = 1; f.maximum = 0; f.duration = 0.5f; });
		return holder;
	}

	static GameObject Spawner(string name, GameObject parent, float degrees, string tag = "FakePoint")
	{
		var go = Obj(name, parent, tag: tag);
		go.transform.localPosition = OnCircle(degrees, 5);
		Add<InUse>(go);
		var sr = Add<SpriteRenderer>(go);
		Add<FadeGlowGameOver>(go, f => { f.sprite = sr; f.enabled = false; f.minimum = 1; f.maximum = 0; f.duration = 0.5f; });
		return go;
	}

	static GameObject Flash() => Prefab(Add<KillFlashesOff>(Obj("Flash")).gameObject.WithSprite());

	static GameObject PointsPrefab(string name)
	{
		var go = Obj(name);
		Add<Rigidbody2D>(go);
		Add<PonitBounce>(go);
		Add<KillFlashesOff>(go);
		return Prefab(go);
	}

	static GameObject Dot(string name, Color color, bool white, GameObject flash, GameObject points, GameObject parent = null)
	{
		var go = Obj(name, parent, tag: "Dot");
		Add<SpriteRenderer>(go, s => s.color = color);
		Add<CircleCollider2D>(go);
		Add<TrailRenderer>(go);
		Add<AudioSource>(go);
		Add<MoveIn>(go, m => { m.WhiteBall = white; m.StartScale = new Vector3(0.5f, 0.5f, 0.5f); m.targetScale = new Vector3(3, 3, 3); m.Flash = flash; m.Points1 = points; });
		return go;
	}

	static GameObject CenterDot(bool shrinksAtGameOver)
	{
		var go = Obj("CenterDot", tag: "CenterDot");
		var sr = Add<SpriteRenderer>(go);
		Add<CircleCollider2D>(go, c => c.radius = 0.4f);
		if (!shrinksAtGameOver) return go;
		Add<SpinnersFade>(go, f => { f.sprite = new[] { sr }; f.enabled = false; f.minimum = 1; f.maximum = 0; f.duration = 0.5f; });
		Add<ShrinkGlow>(go, s => s.targetScale = Vector3.zero);
		Add<ShrinkGlowLevels>(go, s => { s.targetScale = Vector3.zero; s.enabled = false; });
		return go;
	}

	/// <summary>The store's products: the reverse-domain IDs that Purchaser.ProcessPurchase answers to, read from its code (ldstr operands).</summary>
	static string[] ProductIds()
	{
		MethodInfo method = typeof(Purchaser).GetMethod("ProcessPurchase");
		byte[] il = method.GetMethodBody().GetILAsByteArray();
		var ids = new List<string>();
		for (int i = 0; i + 4 < il.Length; i++)
			if (il[i] == 0x72 && il[i + 4] == 0x70)
			{
				ids.Add(method.Module.ResolveString(BitConverter.ToInt32(il, i + 1)));
				i += 4;
			}
		return ids.Where(id => id.Contains('.')).ToArray();
	}

	static string[] productIds;
	static string Product(string name) => (productIds ??= ProductIds()).First(id => id.EndsWith("." + name));

	static Sprite[] Sprites(string prefix, int count) => Enumerable.Range(0, count).Select(i => new Sprite(prefix + i)).ToArray();

	// ---- Game

	static void BuildGame()
	{
		var flash = Flash();
		var points1 = PointsPrefab("Points1");
		Color[] fireColors = { Red, Blue, Green, Yellow, Color.white };
		GameObject[] dots = fireColors.Select((c, i) => Prefab(Dot(new[] { "RedDot", "BlueDot", "GreenDot", "YellowDot", "WhiteDot" }[i], c, i == 4, flash, points1))).ToArray();
		float[] quarters = { 0, 90, 180, 270 };
		Color[][] orders = { new[] { Red, Blue, Green, Yellow }, new[] { Blue, Yellow, Red, Green }, new[] { Green, Red, Yellow, Blue } };
		GameObject[] spinnerSets = orders.Select((order, n) =>
		{
			var set = Obj("SpinSet" + (n + 1), tag: "SpinSet");
			Add<SetList>(set, s => s.OrderOfColors = order);
			SpinHolder(set, new[] { Red, Blue, Green, Yellow }, quarters.Select(a => a + 90 * n).ToArray());
			for (int i = 0; i < 4; i++) Spawner("Spawner" + (i + 1), set, quarters[i]);
			Add<SpawnScripts>(Obj("SpawnScripts", set, y: 7), s => s.FireDots = dots);
			return Prefab(set);
		}).ToArray();
		GameObject[] midWaveSets = Enumerable.Range(0, 3).Select(n =>
		{
			var set = Obj("MidWaveSet" + (n + 1), tag: "SpinSet");
			Add<SetList>(set, s => s.OrderOfColors = new Color[0]);
			// Three segments with the gap facing right: a quarter turn brings it under the top spawner.
			SpinHolder(set, new[] { Blue, Green, Yellow }, new float[] { 90, 180, 270 });
			var top = Spawner("TopSpawner", set, 90, "Untagged");
			Dot("WhiteDot", Color.white, true, flash, points1, top).GetComponent<MoveIn>().WhichSpawnPoint = top;
			return Prefab(set);
		}).ToArray();

		Add<Localise>(Obj("Localise"));
		Add<StartHeyZap>(Obj("HeyZap"));
		Add<GPGDemo>(Obj("GPG"));
		var shares = Add<Shares>(Obj("Shares"));
		var purchaser = Add<Purchaser>(Obj("Purchaser"), p => p.ProductID = ProductIds());
		var music = Obj("Music", tag: "Music");
		Add<AudioSource>(music);
		Add<LoopMusic>(music);
		var ping = Obj("Ping");
		Add<AudioSource>(ping);
		Add<PingSound>(ping);
		var centre = CenterDot(true);

		var canvas = Obj("Canvas");
		var hud = Obj("HUD", canvas);
		var score = Label("ScoreText", hud, "", false);
		Add<FadeUIText>(score.gameObject, f => { f.sprite = score; f.duration = 0.5f; });
		Add<FadeUITextOut>(score.gameObject, f => { f.sprite = score; f.enabled = false; f.minimum = 1; f.maximum = 0; f.duration = 0.5f; });
		Add<Controls>(Obj("RotateButtons", hud));

		// Menu
		var menuPanel = Panel("MenuPanel", canvas, true);
		Add<GrowGlow>(menuPanel, g => { g.enabled = false; g.StartScale = Vector3.one; g.targetScale = new Vector3(1.5f, 1.5f, 1.5f); });
		GameObject[] letters = "CCCCCAAAAAAA".Select((ch, i) => Obj(i < 5 ? "C" + (i + 1) : "A" + (i - 4), menuPanel, false)).ToArray();
		var play = Button("PlayButton", menuPanel, false);
		Message("PlayText", play, GetText.State.Play);
		var levels = Button("LevelsButton", menuPanel, false);
		Add<GetSize>(Message("LevelsText", levels, GetText.State.Levels).gameObject);
		var characters = Button("CharactersButton", menuPanel, false);
		var settings = Button("SettingsButton", menuPanel, false);
		var best = Label("BestScore", menuPanel, "", false);
		var soundsMain = Button("SoundsButton", menuPanel, false);
		var settingsPanel = Panel("SettingsPanel", canvas, false, true);
		OnClick(Button("RateButton", settingsPanel), shares.RateButton);
		StoreButton(Button("NoAds", settingsPanel), Product("noads"), purchaser.TurnOffAds);

		// Level select
		var levelSelect = Panel("LevelSelectPanel", canvas, false);
		Message("LevelSelectText", levelSelect, GetText.State.LevelSelect);
		var manager = Obj("GameManager");
		for (int i = 1; i <= 3; i++)
		{
			var b = Button(i.ToString(), levelSelect);
			var number = Label("Number", b);
			var level = Add<LevelButton>(b, l => { l.LevelNumberText = number; l.White = Color.white; l.Green = Color.green; l.Fade = Faded; l.LevelSelectPanel = levelSelect; l.Canvas = manager; });
			OnClick(b, level.StartThisLevel);
		}

		// Game over, continue and level panels
		var gameOver = Panel("GameOverPanel", canvas, false);
		Message("GameOverText", gameOver, GetText.State.Gameover);
		var finalScore = Label("FinalScore", gameOver);
		var bestOver = Label("BestScoreOver", gameOver);
		var coinTotal = Label("CoinTotal", gameOver);
		var coinGiven = Obj("CoinGiven", gameOver, false);
		var coinGivenText = Label("CoinGivenText", coinGiven);
		var playGum = Button("PlayGumBall", gameOver, false);
		var watch50 = Button("Watch50", gameOver, false);
		var watch100 = Button("Watch100", gameOver, false);
		var watch150 = Button("Watch150", gameOver, false);
		var continuePanel = Panel("ContinuePanel", canvas, false);
		Message("ContinueText", continuePanel, GetText.State.Continue);
		Message("WatchToContinueText", continuePanel, GetText.State.WatchToContinue);
		var failed = Panel("LevelFailedPanel", canvas, false);
		Message("LevelFailedText", failed, GetText.State.LevelFailed);
		var skipButton = Button("SkipLevelButton", failed);
		var skipIcon = Add<Image>(Obj("SkipIcon", skipButton));
		var skipPanel = Panel("SkipLevelPanel", canvas, false);
		Message("WatchToSkipText", skipPanel, GetText.State.WatchToSkip);
		var passed = Panel("LevelPassedPanel", canvas, false);
		Message("LevelCompleteText", passed, GetText.State.LevelComplete);

		// Character carousel: the camera object drives it, the characters sit 4 units apart.
		var charPanel = Panel("CharPanel", canvas, false, true);
		var coinTotalChar = Label("CoinTotalChar", charPanel);
		var selectButton = Button("SelectButton", charPanel);
		var selectText = Label("SelectText", selectButton);
		var buyWithCoins = Button("BuyWithCoins", charPanel, false);
		var buyWithCoinsText = Label("BuyWithCoinsText", buyWithCoins);
		var coinImage = Add<Image>(Obj("CoinImage", buyWithCoins));
		GameObject[] buyButtons = Enumerable.Range(0, 21).Select(i => Button("BuyChar" + i, charPanel, false)).ToArray();
		for (int n = 2; n <= 20; n++) StoreButton(buyButtons[n], Product("char" + n), Handler(purchaser, "BuyChar" + n));
		var cam = Obj("Cam", null, false);
		var charSelection = Obj("CharSelection", null, false);
		var carousel = Obj("Characters", charSelection);
		for (int n = 1; n <= 20; n++)
		{
			var ch = Obj("Char" + n, carousel, x: 4 * (n - 1), y: -100);
			Add<SpriteRenderer>(ch, s => s.sprite = new Sprite("Char" + n));
			Add<CircleCollider2D>(ch);
			int slot = n;
			Add<GrowGlowUpFront>(ch, g => { g.Cam = cam; g.GiveInfo = new Vector3(-4 * (slot - 1), 0, 1); g.StartScale = Vector3.one; g.targetScale = new Vector3(1.3f, 1.3f, 1.3f); });
		}
		Add<CircleCollider2D>(Obj("InView", charSelection, tag: "InView", y: -100), c => { c.radius = 1; c.isTrigger = true; });
		var carouselScript = Add<MoveCamChar>(cam, m =>
		{
			m.Player = carousel; m.Canvas = canvas; m.SelectButton = selectButton; m.SelectText = selectText; m.BuyWithCoins = buyWithCoins;
			m.BuyButtons = buyButtons; m.BuyWithCoinsText = buyWithCoinsText; m.CoinImage = coinImage; m.CoinFade = Faded; m.TextFade = Faded;
			m.CoinFadeNormal = Color.white; m.TextFadeNormal = Color.white; m.SelectedColor = Color.green;
			m.BuySounds = Sound("BuySound", cam).gameObject; m.SelectSound = Sound("SelectSound", cam).gameObject;
		});
		OnClick(selectButton, carouselScript.SelectThisChar);
		OnClick(buyWithCoins, carouselScript.CoinBuyhisChar);

		// Gumball machine, off to the side of the board.
		var machineRoot = Obj("GumBallMachine", null, false, x: 20);
		var machine = Obj("Machine", machineRoot);
		Add<Exploder>(machine);
		Add<GrowGacha>(machine, g => { g.StartScale = Vector3.one; g.targetScale = new Vector3(1.1f, 1.1f, 1.1f); });
		Add<CircleCollider2D>(Obj("Wind", machineRoot, y: -1), c => { c.radius = 1.5f; c.isTrigger = true; }).gameObject.AddComponent<WindComponent>().Force = new Vector2(0.5f, 0);
		var gumBalls = Obj("GumBalls", machineRoot);
		for (int n = 1; n <= 20; n++)
		{
			var ball = Obj(n.ToString(), gumBalls, tag: "GumBall");
			var start = new Vector3(20 - 2 + (n - 1) % 5, 1 + (n - 1) / 5, 0);
			Add<Rigidbody2D>(ball);
			Add<CircleCollider2D>(ball, c => c.radius = 0.3f);
			Add<CheckAlive>(ball, c => { c.MyNumber = n; c.StartPos = start; });
		}
		var blackCover = Obj("BlackCoverMe", machineRoot);
		Add<SpriteRenderer>(blackCover);
		var blackAward = Obj("BlackCoverAward", machineRoot, false);
		Add<SpriteRenderer>(blackAward);
		var award = Obj("Award", machineRoot, false);
		Add<GrowGlow>(award, g => { g.GameOverObjectPanel = true; g.StartScale = Vector3.zero; g.targetScale = Vector3.one; });
		Add<GrowGlowBack>(award, g => { g.enabled = false; g.GameOverObjectPanel = true; g.StartScale = Vector3.one; g.targetScale = Vector3.zero; });
		var awarded = Obj("CharImageAwarded", award);
		Add<SpriteRenderer>(awarded);
		var full = Obj("FullGumBall", machineRoot);
		var winner = Obj("Winner", machineRoot, y: -4);
		Add<CircleCollider2D>(winner, c => { c.radius = 1; c.isTrigger = true; });
		Add<CheckWinner>(winner, w =>
		{
			w.BlackCoverMe = blackCover; w.BlackCoverAward = blackAward; w.Award = award; w.CharImageAwarded = awarded;
			w.Chars = Sprites("Char", 21); w.BackToBlack = Color.black; w.BackToBlackTrans = Clear; w.Machine = machine; w.GumBalls = gumBalls; w.FullGumBall = full;
		});

		Add<GameManager>(manager, g =>
		{
			g.FireDots = dots; g.FiredBalls = new GameObject[8]; g.Flash = flash; g.SpinnerSets = spinnerSets; g.MidWaveSets = midWaveSets;
			g.CenterDot = centre; g.WinSound = Sound("WinSound", manager).gameObject; g.FailedSound = Sound("FailedSound", manager).gameObject;
			g.PulseSound = Sound("PulseSound", manager).gameObject; g.Plus10 = Prefab(Add<KillFlashesOff>(Obj("Plus10")).gameObject);
			g.Plus30 = Prefab(Add<KillFlashesOff>(Obj("Plus30")).gameObject); g.ScoreText = score.gameObject; g.LevelPassedPanel = passed;
		});
		var ui = Obj("UIManager");
		var uiManager = Add<UIManager>(ui, u =>
		{
			u.GameOverPanel = gameOver; u.ScoreText = score; u.FinalScoreOver = finalScore; u.BestScoreOver = bestOver; u.ContinuePanel = continuePanel;
			u.LevelFailedPanel = failed; u.LevelPassedPanel = passed; u.SkipLevelButton = skipButton; u.SkipLevelPanel = skipPanel; u.SkipIcon = skipIcon.gameObject;
			u.Greyed = Faded; u.CoinGiven = coinGiven; u.CoinGivenText = coinGivenText; u.CoinTotal = coinTotal; u.CoinTotalChar = coinTotalChar;
			u.CoinSound = Sound("CoinSound", ui).gameObject; u.PlayGumBall = playGum; u.GumBallMachine = machineRoot;
			u.Watch50 = watch50; u.Watch100 = watch100; u.Watch150 = watch150;
		});
		OnClick(skipButton, uiManager.IWantToSkip);
		OnClick(playGum, uiManager.PlayGumBallButton);
		OnClick(watch50, uiManager.Add50Coins);
		OnClick(watch100, uiManager.Add100Coins);
		OnClick(watch150, uiManager.Add150Coins);
		var menu = Add<MenuManager>(Obj("MenuManager"), m =>
		{
			m.C1 = letters[0]; m.C2 = letters[1]; m.C3 = letters[2]; m.C4 = letters[3]; m.C5 = letters[4];
			m.A1 = letters[5]; m.A2 = letters[6]; m.A3 = letters[7]; m.A4 = letters[8]; m.A5 = letters[9]; m.A6 = letters[10]; m.A7 = letters[11];
			m.PlayButton = play; m.SettingsButton = settings; m.SoundsButtonMain = soundsMain; m.BestScore = best.gameObject; m.MenuPanel = menuPanel;
			m.ScoreText = score.gameObject; m.LevelsButton = levels; m.LevelSelectPanel = levelSelect; m.SettingsPanel = settingsPanel;
			m.CharactersButton = characters; m.Cam = cam; m.CharSelection = charSelection; m.CharPanel = charPanel; m.GameOverPanelChar = gameOver;
			m.LevsFailedPanel = failed; m.LevsPassedPanel = passed; m.SoundsOn = new Sprite("SoundsOn"); m.SoundsOff = new Sprite("SoundsOff");
			m.SoundsImage = soundsMain.GetComponent<Image>();
		});
		OnClick(play, menu.StartGame);
		OnClick(levels, menu.LevelsButtonPress);
		OnClick(characters, menu.CharacterSelection);
		foreach (var panel in new[] { gameOver, failed, passed }) OnClick(Button("CharactersButton", panel), menu.CharacterSelection);
		OnClick(settings, menu.ShowSettingsPanel);
		OnClick(soundsMain, menu.SoundsButton);
		var which = Obj("WhichChar");
		Add<SpriteRenderer>(which);
		Add<WhichChar>(which, w => w.Chars = Sprites("Char", 21));
	}

	// ---- Tutorial

	static void BuildTutorial()
	{
		var flash = Flash();
		var points1 = PointsPrefab("Points1");
		CenterDot(false);
		var shape = SpinHolder(Obj("Shape"), new[] { Red, Blue, Green, Yellow }, new float[] { 0, 90, 180, 270 });
		var spawn = Spawner("SpawnPoint", null, 90);
		Add<Controls>(Obj("RotateButtons"));
		var canvas = Obj("Canvas");
		Add<TutorialScript>(Obj("Tutorial"), t =>
		{
			t.WelcomeText = Message("WelcomeText", canvas, GetText.State.WelcomeToColorAttack, false).gameObject;
			t.HoldLeftRightText = Message("HoldLeftRightText", canvas, GetText.State.HoldLeftRightTut, false).gameObject;
			t.MatchColorText = Message("MatchColorText", canvas, GetText.State.MatchColorToDot, false).gameObject;
			t.WrongColorText = Message("WrongColorText", canvas, GetText.State.WrongColorHit, false).gameObject;
			t.TryThatAgainText = Message("TryThatAgainText", canvas, GetText.State.TryThatAgain, false).gameObject;
			t.BetweenRoundsText = Message("BetweenRoundsText", canvas, GetText.State.BetweenRounds, false).gameObject;
			t.WhiteMustHitText = Message("WhiteMustHitText", canvas, GetText.State.WhiteMustHitCenter, false).gameObject;
			t.TryWhiteAgainText = Message("TryWhiteAgainText", canvas, GetText.State.TryWhiteAgain, false).gameObject;
			t.WellDoneText = Message("WellDoneText", canvas, GetText.State.WellDoneReady, false).gameObject;
			t.ColorDot = Prefab(Dot("RedDot", Red, false, flash, points1));
			t.WhiteDot = Prefab(Dot("WhiteDot", Color.white, true, flash, points1));
			t.SpawnPoint = spawn;
		});
	}

	// ---- CharSelect

	static void BuildCharSelect()
	{
		var camera = Obj("Main Camera");
		var target = Obj("CamTarget");
		var all = Obj("All");
		var cubes = new GameObject[21];
		for (int n = 0; n <= 20; n++) { cubes[n] = Obj("Cube" + n, all, x: 9 * (n - 1)); Add<Animator>(cubes[n]); }
		GameObject[] iap = Enumerable.Range(0, 21).Select(n => n < 2 ? null : Button("IAPButton" + n, all, false)).ToArray();
		var select = Button("SelectButton", all);
		Add<AudioSource>(select);
		var buy = Button("BuyButton", all);
		var costSet = Label("CostSetText", all);
		var watch = Obj("WatchPanel", all, false);
		var shop = Add<CharSelectController>(Obj("CharSelectController"), c =>
		{
			c.CostText = Label("CostText", all); c.SelectButton = select; c.BuyButton = buy;
			c.LeftButton = Button("LeftButton", all).GetComponent<Button>(); c.RightButton = Button("RightButton", all).GetComponent<Button>();
			c.NormalFont = Color.white; c.FadeFont = Faded; c.TheCamera = camera; c.target = target.transform;
			c.BuyText = Label("BuyText", buy); c.EarnText = Label("EarnText", all); c.SelectText = Label("SelectText", select);
			c.CostSetText = costSet.gameObject; c.CostAmount = Obj("CostAmount", all); c.SelectedCol = Color.green; c.SelectCol = Color.white;
			c.TotalCoinsinPot = Label("TotalCoins", all); c.NoAlpha = Clear; c.AlphaOn = Color.white; c.BuySound = Sound("BuySound", all).gameObject;
			c.ActualCubes = cubes; c.WatchPanel = watch; c.CoinTotalWatchScreen = Label("CoinTotalWatch", watch);
			c.LoadingText = Obj("LoadingText", null, false); c.All = all;
			c.IAPButton2 = iap[2]; c.IAPButton3 = iap[3]; c.IAPButton4 = iap[4]; c.IAPButton5 = iap[5]; c.IAPButton6 = iap[6]; c.IAPButton7 = iap[7];
			c.IAPButton8 = iap[8]; c.IAPButton9 = iap[9]; c.IAPButton10 = iap[10]; c.IAPButton11 = iap[11]; c.IAPButton12 = iap[12]; c.IAPButton13 = iap[13];
			c.IAPButton14 = iap[14]; c.IAPButton15 = iap[15]; c.IAPButton16 = iap[16]; c.IAPButton17 = iap[17]; c.IAPButton18 = iap[18];
			c.IAPButton19 = iap[19]; c.IAPButton20 = iap[20];
		});
		OnClick(select, shop.SelectThisCharacter);
		OnClick(buy, shop.PurchaseThisCharacter);
		OnClick(shop.LeftButton.gameObject, shop.PressLeft);
		OnClick(shop.RightButton.gameObject, shop.PressRight);
		for (int n = 2; n <= 20; n++) StoreButton(iap[n], Product("char" + n), Handler(shop, "Unlock" + n));
	}

	static System.Collections.Generic.IEnumerable<Transform> children(this Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild);
	static GameObject WithSprite(this GameObject go) { go.AddComponent<SpriteRenderer>(); return go; }
}

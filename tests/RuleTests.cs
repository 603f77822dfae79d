// Tests of the rules, branches and error paths that the jobs rest on.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests : Play
{
	/// <summary>
	/// Looks up a private instance method by name and invokes it with no arguments, returning its
	/// result. That result is an IEnumerator when the method is a coroutine, as with
	/// MidWaveHasPassed below.
	/// </summary>
	static object Call(object target, string method) => target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, null);

	/// <summary>
	/// Each row gives a level number and the spawn interval and grow speed expected after
	/// ImproveTestSpeeds. Level 5 keeps the 1.2 and 1.2 that the constructor set. Level 120 is
	/// expected to give 1.1 and 1.2, not the 0.8 and 1.7 of level 95.
	/// </summary>
	[Theory]
	[InlineData(5, 1.2f, 1.2f)]
	[InlineData(15, 1.1f, 1.3f)]
	[InlineData(25, 1.1f, 1.4f)]
	[InlineData(35, 1.0f, 1.4f)]
	[InlineData(50, 0.9f, 1.4f)]
	[InlineData(70, 0.9f, 1.5f)]
	[InlineData(85, 0.9f, 1.6f)]
	[InlineData(95, 0.8f, 1.7f)]
	[InlineData(120, 1.1f, 1.2f)]
	public void LevelTiersSetTheStartingSpeeds(int level, float spawn, float grow)
	{
		Load("Game");
		// The level is set after the scene has loaded, and the private method is then called
		// directly, so no level has to be played.
		GameManager.WhichLevel = level;
		Call(Script<GameManager>(), "ImproveTestSpeeds");
		// The 4 is decimal precision, because sums like 1.2 minus 0.1 in float do not land exactly
		// on 1.1.
		Assert.Equal(spawn, GameManager.NewSpawnSpeed, 4);
		Assert.Equal(grow, GameManager.growSpeed, 4);
	}

	[Fact]
	public void ALevelOpensWhenThePreviousIsPassedAndPassedOnesTurnGreen()
	{
		// Only level 2 is marked passed. The menu is expected to mark level 0 passed itself, keep
		// level 2 green and closed, and open level 3 as the one after a passed level.
		PlayerPrefs.SetInt("Level2Passed", 1);
		LoadMenu();
		Tap("MenuManager.LevelsButtonPress");
		Wait(0.5f);
		// Level buttons are found by their GameObject names "1", "2" and "3".
		LevelButton one = Script<LevelButton>("1"), two = Script<LevelButton>("2"), three = Script<LevelButton>("3");
		Assert.Equal(1, Pref("Level0Passed"));
		Assert.True(one.GetComponent<Button>().interactable);
		Assert.Equal(Color.white, one.LevelNumberText.color);
		Assert.False(two.GetComponent<Button>().interactable);
		Assert.Equal(Color.green, two.GetComponent<Image>().color);
		Assert.Equal(two.Fade, two.LevelNumberText.color);
		Assert.True(three.GetComponent<Button>().interactable);
		Assert.Equal("3", three.LevelNumberText.text);
	}

	/// <summary>
	/// Columns are best score, points, level mode, already continued, not-continued count, and the
	/// one panel expected. With a best of 10, 5 points offers a continue but 4 does not. A
	/// not-continued count of 2 offers it even at zero points.
	/// </summary>
	[Theory]
	[InlineData(10, 5, false, false, 0, "ContinuePanel")]
	[InlineData(10, 4, false, false, 0, "GameOverPanel")]
	[InlineData(0, 0, false, false, 0, "GameOverPanel")]
	[InlineData(10, 6, true, false, 0, "LevelFailedPanel")]
	[InlineData(10, 6, false, true, 0, "GameOverPanel")]
	[InlineData(0, 0, false, false, 2, "ContinuePanel")]
	public void ContinueIsOfferedOnlyWhenItsRulesAllow(int best, int points, bool levelMode, bool continued, int notContinued, string panel)
	{
		PlayerPrefs.SetInt("BestScore", best);
		StartEndless();
		// These statics are set after the game has started and before GameOver is raised, so the
		// end-of-game logic reads them.
		GameManager.TestMode = levelMode;
		UIManager.AlreadyContinued = continued;
		UIManager.NotContinuedCount = notContinued;
		GameManager.points = points;
		GameManager.GameOver = true;
		Wait(1.3f);
		// Checks all three panels, so that exactly the expected one is shown.
		foreach (string name in new[] { "ContinuePanel", "GameOverPanel", "LevelFailedPanel" })
			Assert.Equal(name == panel, Shown(name));
	}

	[Fact]
	public void EveryFifthDeclinedContinueShowsAVideoOrElseAnInterstitial()
	{
		Load("Game");
		// Starting at 3, the first decline brings the counter to 4 and leaves the video available.
		// The second decline uses the video and resets the counter to 0. From 4 again, with no
		// video left, the interstitial path logs "Interstitial".
		UIManager.Adcounter = 3;
		Tap("UIManager.ContinueNoButton");
		Assert.True(HZVideoAd.IsAvailable());
		Tap("UIManager.ContinueNoButton");
		Assert.False(HZVideoAd.IsAvailable());
		Assert.Equal(0, UIManager.Adcounter);
		UIManager.Adcounter = 4;
		Assert.Contains("Interstitial", Printed(() => Tap("UIManager.ContinueNoButton")));
		Assert.Equal(0, UIManager.Adcounter);
	}

	[Fact]
	public void FewerThanFourPointsGiveNoCoins()
	{
		StartEndless();
		// Three points, one below the four needed for a coin.
		GameManager.points = 3;
		GameManager.GameOver = true;
		// 2.5 seconds is enough for the game over panel, and any coin award, to appear.
		Wait(2.5f);
		Assert.True(Shown("GameOverPanel"));
		Assert.False(Shown("CoinGiven"));
		Assert.Equal(0, Pref("CoinTotal"));
	}

	[Fact]
	public void SpawnIntervalStopsFallingAndGrowSpeedStopsRising()
	{
		GameManager manager = StartEndless();
		var spawn = new float[8];
		var grow = new float[8];
		for (int i = 0; i < 8; i++)
		{
			// The private coroutine is started by reflection, and 0.8 seconds lets each pass apply
			// its change before sampling.
			manager.StartCoroutine((IEnumerator)Call(manager, "MidWaveHasPassed"));
			Wait(0.8f);
			spawn[i] = GameManager.NewSpawnSpeed;
			grow[i] = GameManager.growSpeed;
		}
		// The first pass turns the starting 1.2 and 1.2 into 1.1 and 1.4. By the eighth pass both
		// values sit in range and equal the seventh, so they have stopped changing.
		Assert.Equal(1.1f, spawn[0], 4);
		Assert.Equal(1.4f, grow[0], 4);
		Assert.InRange(spawn[7], 0.69f, 0.81f);
		Assert.InRange(grow[7], 1.79f, 2.01f);
		Assert.Equal(spawn[6], spawn[7]);
		Assert.Equal(grow[6], grow[7]);
	}

	[Fact]
	public void ADotThroughAGapToTheCentreEndsTheGame()
	{
		StartEndless();
		// Scoring one point makes one segment fade with FadeGlow enabled, and that segment is the
		// gap.
		Steer(() => GameManager.points == 1);
		GameObject gone = GameObject.FindGameObjectsWithTag("Spinner").Single(s => s.GetComponent<FadeGlow>().enabled);
		// Angle of the gap in the holder's local frame. Setting the holder to the dot's angle
		// minus this makes the gap face the dot. For example, a dot at 90 and a gap at 30 give a
		// rotation of 60.
		float gap = Angle(gone.transform.localPosition);
		Transform holder = gone.transform.parent;
		// Up to 600 frames, which is ten seconds at the sixty steps per second used by the
		// helpers.
		for (int i = 0; i < 600 && !GameManager.GameOver; i++)
		{
			GameObject dot = GameObject.FindGameObjectsWithTag("Dot").Where(d => d.GetComponent<CircleCollider2D>().enabled)
				.OrderByDescending(d => d.GetComponent<MoveIn>().Fire).ThenByDescending(d => d.transform.localScale.x).FirstOrDefault();
			if (dot != null) holder.rotation = Quaternion.Euler(0, 0, Angle(dot.transform.position) - gap);
			Engine.Step();
		}
		Assert.True(GameManager.GameOver);
		// Three spinners are left and the score stays at 1, so passing through the gap takes no
		// further segment and scores nothing.
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Spinner").Length);
		Assert.Equal(1, GameManager.points);
	}

	[Fact]
	public void AWhiteDotThatHitsTheShapeInTheTutorialIsTriedAgain()
	{
		// With tutorialDone false, the TutorialDone pref stays unset, so the tutorial plays from
		// the start.
		Load("Tutorial", tutorialDone: false);
		WaitUntil(() => Shown("HoldLeftRightText"));
		// Holding right for half a second and then letting go completes the rotating step.
		Tap("Controls.HeldRight");
		Wait(0.5f);
		Tap("Controls.NotHeld");
		WaitUntil(() => Shown("BetweenRoundsText"));
		Transform shape = Obj("SpinHolder").transform;
		// A half turn puts a segment, not the gap, in the white dot's path.
		shape.rotation = Quaternion.Euler(0, 0, shape.rotation.eulerAngles.z + 180);
		WaitUntil(() => Shown("TryWhiteAgainText"));
		Assert.False(GameManager.GameOver && Shown("WellDoneText"));
		WaitUntil(() => Shown("WhiteMustHitText"));
		// The tutorial is not marked done after a failed white dot.
		Assert.Equal(0, Pref("TutorialDone"));
	}

	/// <summary>
	/// Swedish has no strings of its own and falls back to English. The Chinese rows check the game
	/// over text, and the rest check "best".
	/// </summary>
	[Theory]
	[InlineData("sv-SE", "en", "best")]
	[InlineData("pt-BR", "pt_BR", "melhor")]
	[InlineData("zh-CN", "zh_Hans", "游戏结束")]
	[InlineData("zh-TW", "zh_Hant", "遊戲結束")]
	public void LocaliseMatchesIDsAndFallsBackToEnglish(string culture, string id, string text)
	{
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		Load("Game");
		if (id == "en") Assert.Equal("en", Localise.Language);
		else Assert.Equal(id, Localise.LanguageID);
		Assert.Equal(text, id.StartsWith("zh") ? Localise.Gameover : Localise.Best);
	}

	[Fact]
	public void TestingForcesTheTestLanguage()
	{
		Load("Game");
		var localise = Script<Localise>();
		// Start is sent again so that it reads Testing and TestLanguage instead of the UI culture.
		localise.Testing = true;
		localise.TestLanguage = Localise.State.ja;
		Engine.Send(localise, "Start");
		Assert.Equal("ja", Localise.Language);
		Assert.Equal("遊びます", Localise.Play);
	}

	[Theory]
	[InlineData("fr-FR", "OtherLang", 40)]
	[InlineData("ja-JP", null, 50)]
	public void TextsSwapFontAndSizeByLanguage(string culture, string font, int size)
	{
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		Load("Game");
		Wait(2.5f);
		// The ?. is there because the Japanese row expects no font at all.
		Assert.Equal(font, Obj("PlayText").GetComponent<Text>().font?.name);
		Assert.Equal(size, Obj("LevelsText").GetComponent<Text>().fontSize);
	}

	[Fact]
	public void ExplosionForceFallsOffWithDistanceAndUpliftDoesNot()
	{
		Rigidbody2D Body(float x)
		{
			var go = new GameObject("Body");
			go.transform.position = new Vector3(x, 0, 0);
			return go.AddComponent<Rigidbody2D>();
		}
		Rigidbody2D near = Body(2), far = Body(10), lifted = Body(2), farLifted = Body(10);
		near.AddExplosionForce(10, Vector3.zero, 5);
		far.AddExplosionForce(10, Vector3.zero, 5);
		lifted.AddExplosionForce(10, Vector3.zero, 5, 3);
		farLifted.AddExplosionForce(10, Vector3.zero, 5, 3);
		// Near sits at 2 inside radius 5 and gets 1 - 2/5 = 0.6 of force 10, times 0.02, as
		// velocity. Far, at 10, lies outside the radius and gets nothing. Uplift 3 adds a y of 0.4
		// × 10 × 0.02 to lifted.
		Assert.Equal(0.6f * 10 * 0.02f, near.velocity.x, 4);
		Assert.Equal(0, near.velocity.y, 4);
		Assert.Equal(0, far.velocity.x, 4);
		Assert.Equal(0.6f * 10 * 0.02f, lifted.velocity.x, 4);
		Assert.Equal(0.4f * 10 * 0.02f, lifted.velocity.y, 4);
		Assert.Equal(0, farLifted.velocity.x, 4);
	}

	/// <summary>
	/// Character 1 dragged right stays at x 0, and character 20 dragged left stops at -76.
	/// </summary>
	[Theory]
	[InlineData(1, 400, 0)]
	[InlineData(20, -400, -76)]
	public void TheCarouselStopsAtItsEnds(int character, float drag, float x)
	{
		PlayerPrefs.SetInt("Character1Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", character);
		LoadMenu();
		Tap("MenuManager.CharacterSelection");
		Wait(1);
		// The touch begins at x 500, moves by the drag, then rests. Each phase gets its own frame
		// so the carousel reads them one at a time.
		Input.mousePosition = new Vector3(500, 0, 0);
		Input.CurrentTouch = new Touch { phase = TouchPhase.Began };
		Engine.Step();
		Input.mousePosition = new Vector3(500 + drag, 0, 0);
		Input.CurrentTouch = new Touch { phase = TouchPhase.Moved };
		Engine.Step();
		Input.CurrentTouch = new Touch { phase = TouchPhase.Stationary };
		Engine.Step();
		Assert.Equal(x, Obj("Characters").transform.position.x);
	}

	[Theory]
	[InlineData(false, "GameOverPanel")]
	[InlineData(true, "LevelFailedPanel")]
	[InlineData(true, "LevelPassedPanel")]
	public void TheCarouselOpensFromTheEndPanelsAndClosesBackToThem(bool levelMode, string panel)
	{
		if (levelMode) StartLevel(1); else StartEndless();
		// Matching colours passes the level, and mismatching them fails it or ends the game.
		Steer(() => Shown(panel), match: panel == "LevelPassedPanel");
		Wait(1);
		Tap("MenuManager.CharacterSelection");
		Wait(0.9f);
		Assert.True(Shown("CharPanel") && Shown("Cam"));
		Assert.Equal("Selected", TextOf("SelectText"));
		Tap("MenuManager.TurnOffCharSelect");
		Wait(0.9f);
		// Closing the carousel must not bring back the menu, and the end panel returns fully
		// opaque.
		Assert.False(Shown("CharPanel") || Shown("Cam") || Shown("MenuPanel"));
		Assert.True(Shown(panel));
		Assert.Equal(1, Obj(panel).GetComponent<CanvasGroup>().alpha);
	}

	[Theory]
	[InlineData(499, false)]
	[InlineData(500, true)]
	public void BuyingWithCoinsNeedsFiveHundred(int coins, bool can)
	{
		PlayerPrefs.SetInt("CoinTotal", coins);
		LoadMenu();
		Tap("MenuManager.CharacterSelection");
		Wait(1);
		Assert.Equal(can, Obj("BuyWithCoins").GetComponent<Button>().interactable);
	}

	[Theory]
	[InlineData(499, 0, true, false)]
	[InlineData(500, 0, true, true)]
	[InlineData(0, 1, false, false)]
	public void TheShopSellsALockedSlotOnlyWhenCoinsSuffice(int coins, int owned, bool buyShown, bool canBuy)
	{
		// This scene reads the "Coins" and "Character2" keys, not "CoinTotal".
		PlayerPrefs.SetInt("Coins", coins);
		PlayerPrefs.SetInt("Character2", owned);
		Load("CharSelect");
		Tap("CharSelectController.PressRight");
		Wait(2.6f);
		Assert.Equal(buyShown, Shown("BuyButton"));
		Assert.Equal(buyShown, Shown("IAPButton2"));
		Assert.Equal(owned == 1, Obj("SelectButton").GetComponent<Button>().interactable);
		if (buyShown) Assert.Equal(canBuy, Obj("BuyButton").GetComponent<Button>().interactable);
	}

	[Fact]
	public void AnUnpaidStoreUnlocksNothing()
	{
		Load("Game");
		// With the store fields nulled by the constructor, neither buying nor restoring may write
		// NoAds or any Unlocked key apart from Character1Unlocked.
		Tap("Purchaser.BuyNonConsumable");
		Tap("Purchaser.RestorePurchases");
		Assert.DoesNotContain(PlayerPrefs.All, p => p.Key == "NoAds" || (p.Key.EndsWith("Unlocked") && p.Key != "Character1Unlocked"));
	}
}

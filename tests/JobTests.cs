// One test per job of the game, through the scripts as the host's scenes join them.
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using Heyzap;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test drives the game through the helpers it inherits (Load, Wait, WaitUntil, Tap, Steer,
/// Shown, TextOf, Pref, Script, Obj) and then checks the active scene, which objects are shown,
/// saved prefs and static fields of the game scripts.
/// </summary>
public class JobTests : Play
{
	/// <summary>
	/// This is read again on each use, so it follows a scene load that takes effect during a Wait
	/// or WaitUntil.
	/// </summary>
	static string Scene => SceneManager.GetActiveScene().name;

	[Fact]
	public void FirstRunPlaysTheTutorialThenTheMenu()
	{
		// With TutorialDone not set, a load of Game ends up in Tutorial, and the tutorial hands
		// back to Game only when it finishes.
		Load("Game", tutorialDone: false);
		Assert.Equal("Tutorial", Scene);
		Wait(1);
		Assert.Equal(Localise.WelcomeToColorAttack, TextOf("WelcomeText"));
		WaitUntil(() => Shown("HoldLeftRightText"));
		// Pressing right and letting go at once leaves the shape almost where it was, so the first
		// dot meets the wrong colour.
		Tap("Controls.HeldRight");
		Tap("Controls.NotHeld");
		// The dot comes from the top, where blue still faces it.
		WaitUntil(() => Shown("WrongColorText"));
		Assert.True(Shown("TryThatAgainText"));
		WaitUntil(() => Shown("MatchColorText"));
		// Holding right for half a second turns the shape far enough for the dot to meet its own
		// colour, which moves the tutorial on to the between-rounds text.
		Tap("Controls.HeldRight");
		Wait(0.5f);
		Tap("Controls.NotHeld");
		WaitUntil(() => Shown("BetweenRoundsText"));
		WaitUntil(() => Shown("WhiteMustHitText"));
		WaitUntil(() => Shown("WellDoneText"));
		WaitUntil(() => Scene == "Game");
		// The finished tutorial is saved as TutorialDone = 1, and 0.2 s later the menu intro has
		// begun with C1.
		Assert.Equal(1, Pref("TutorialDone"));
		Wait(0.2f);
		Assert.True(Shown("C1"));
	}

	[Fact]
	public void MenuIntroPopsUpLettersThenButtons()
	{
		// BestScore is saved before the load because the menu reads it at start; at the end it has
		// to read "best: 7".
		PlayerPrefs.SetInt("BestScore", 7);
		Load("Game");
		Wait(0.2f);
		Assert.True(Shown("C1"));
		Assert.False(Shown("C2"));
		// Timeline from the load: C1 alone at 0.2 s, then A7 and the play, levels and characters
		// buttons by 2.0 s, and settings, best score and sounds only by 2.5 s.
		Wait(1.8f);
		Assert.True(Shown("A7") && Shown("PlayButton") && Shown("LevelsButton") && Shown("CharactersButton"));
		Assert.False(Shown("SettingsButton"));
		Wait(0.5f);
		Assert.True(Shown("SettingsButton") && Shown("BestScore") && Shown("SoundsButton"));
		Assert.Equal("best: 7", TextOf("BestScore"));
	}

	[Fact]
	public void EnterStartsEndlessPlayAndDotsComeInTheSetsOrder()
	{
		// The output printed while the key starts play is captured, so that the test can show that
		// GameManager.Update wrote nothing to it.
		string printed = Printed(() =>
		{
			Load("Game");
			Host.Do("key Return");
			Wait(0.5f);
		});
		Assert.DoesNotContain("GameManager.Update", printed);
		Assert.False(Shown("MenuPanel"));
		Assert.True(Shown("ScoreText"));
		WaitUntil(() => GameObject.FindGameObjectWithTag("SpinSet") != null);
		// The colour order is taken from the set's SetList as soon as the set exists, so the fired
		// dots can be compared with it.
		Color[] order = GameObject.FindGameObjectWithTag("SpinSet").GetComponent<SetList>().OrderOfColors;
		var manager = Script<GameManager>();
		// The first dot is out 1.05 s after the set appears and the second 1.2 s after that; each
		// takes the next colour of the order, and its parent point is marked in use.
		Wait(1.05f);
		Assert.Single(GameObject.FindGameObjectsWithTag("Dot"));
		Wait(1.2f);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Dot").Length);
		for (int i = 0; i < 2; i++)
		{
			Assert.Equal(order[i], manager.FiredBalls[i].GetComponent<SpriteRenderer>().color);
			Assert.True(manager.FiredBalls[i].transform.parent.GetComponent<InUse>().IsInUse);
		}
	}

	[Fact]
	public void HoldingTurnsTheShapeFasterUntilLetGo()
	{
		StartEndless();
		Transform holder = GameObject.FindGameObjectWithTag("SpinHolder").transform;
		// This gives the signed turn since from, folded into -180..180 so that a pass over 0/360
		// counts as a small turn: from 350 to 10 it gives (10 - 350 + 540) % 360 - 180 = 20.
		float Turned(float from) => (holder.rotation.eulerAngles.z - from + 540) % 360 - 180;
		float start = holder.rotation.eulerAngles.z;
		Tap("Controls.HeldRight");
		// Nine frames at 60 per second. The held speed grows from here: 110 after nine frames and
		// 353 after two seconds more, and letting go puts it back to 80.
		Wait(9 / 60f);
		Assert.Equal(110, Controls.spinSpeed);
		Assert.True(Turned(start) > 10);
		float right = holder.rotation.eulerAngles.z;
		Tap("Controls.HeldLeft");
		// A switch to left reverses the turn at once, with no frame in between.
		Assert.True(Turned(right) < 0);
		Wait(2);
		Assert.Equal(353, Controls.spinSpeed);
		// With Switched set on the holder, holding left turns the shape the positive way after one
		// frame.
		holder.GetComponent<SpinMe>().Switched = true;
		float left = holder.rotation.eulerAngles.z;
		Engine.Step();
		Assert.True(Turned(left) > 0);
		Tap("Controls.NotHeld");
		Assert.Equal(80, Controls.spinSpeed);
		float still = holder.rotation.eulerAngles.z;
		Wait(0.2f);
		// Once the shape is let go it stays still, so the angle after 0.2 s equals the angle at
		// release exactly.
		Assert.Equal(still, holder.rotation.eulerAngles.z);
	}

	[Fact]
	public void SameColourScoresAndRemovesTheSegmentWrongColourEndsTheGame()
	{
		StartEndless();
		// Steer plays on until its condition holds; the match: false calls below are the ones
		// where the test wants the game to end.
		Steer(() => GameManager.points == 1);
		// The segment that just scored is the single Spinner with its FadeGlow on; half a second
		// later it is destroyed and three segments remain.
		GameObject hit = GameObject.FindGameObjectsWithTag("Spinner").Single(s => s.GetComponent<FadeGlow>().enabled);
		Wait(0.5f);
		Assert.True(hit == null);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Spinner").Length);
		Assert.False(GameManager.GameOver);
		Steer(() => GameManager.GameOver, match: false);
		// The losing hit adds nothing, so the point from the first hit is all there is.
		Assert.Equal(1, GameManager.points);
	}

	[Fact]
	public void AClearedBoardThenTheWhiteDotScoreAndSpeedUp()
	{
		StartEndless();
		// Clearing the first set brings in a set whose name starts with MidWave, which is reached
		// with 14 points.
		Steer(() => GameObject.FindGameObjectWithTag("SpinSet")?.name.StartsWith("MidWave") == true);
		Assert.Equal(14, GameManager.points);
		// At 44 points a normal SpinSet comes back, with the spawn speed risen to 1.1 and the grow
		// speed to 1.4, compared to three decimal places.
		Steer(() => GameManager.points == 44);
		WaitUntil(() => GameObject.FindGameObjectWithTag("SpinSet")?.name.StartsWith("SpinSet") == true);
		Assert.Equal(1.1f, GameManager.NewSpawnSpeed, 3);
		Assert.Equal(1.4f, GameManager.growSpeed, 3);
	}

	[Fact]
	public void GameOverShowsScoresCountsCoinsAndRestarts()
	{
		StartEndless();
		// The points are set straight away so that the final score, best score and coins are known
		// numbers.
		GameManager.points = 17;
		Steer(() => GameManager.GameOver, match: false);
		// The game-over panel appears between 1.1 s and 1.3 s after the loss.
		Wait(1.1f);
		Assert.False(Shown("GameOverPanel"));
		Wait(0.2f);
		Assert.True(Shown("GameOverPanel"));
		Assert.Equal("final points: 17", TextOf("FinalScore"));
		Assert.Equal(17, Pref("BestScore"));
		// The 17 points give "+ 4" at once, but the saved total reaches 4 only after the count-up
		// of the next 1.2 s.
		Assert.Equal("+ 4", TextOf("CoinGivenText"));
		Assert.True(Shown("PlayGumBall"));
		Wait(1.2f);
		Assert.Equal(4, Pref("CoinTotal"));
		Assert.Equal("4", TextOf("CoinTotal"));

		// Restart goes straight to a new round with the points at 0; RestartToMenu after a second
		// loss brings back the menu with StartGame off.
		Tap("UIManager.RestartButton");
		Wait(0.6f);
		Assert.False(Shown("MenuPanel"));
		Assert.Equal(0, GameManager.points);
		WaitUntil(() => GameObject.FindGameObjectWithTag("SpinSet") != null);
		Steer(() => GameManager.GameOver, match: false);
		Wait(1.3f);
		Tap("UIManager.RestartToMenu");
		Wait(0.8f);
		Assert.True(Shown("MenuPanel") && Shown("C1"));
		Assert.False(GameManager.StartGame);
	}

	[Fact]
	public void ContinueWatchesAnAdAndPlaysOnWithThePoints()
	{
		// A loss at 6 points under a best of 10 shows ContinuePanel rather than GameOverPanel.
		PlayerPrefs.SetInt("BestScore", 10);
		StartEndless();
		GameManager.points = 6;
		Steer(() => GameManager.GameOver, match: false);
		Wait(1.3f);
		Assert.True(Shown("ContinuePanel"));
		Assert.False(Shown("GameOverPanel"));
		// Yes marks the continue as used at once; one frame later play goes on with the 6 points
		// and a new set follows.
		Tap("UIManager.ContinueYesButton");
		Assert.True(UIManager.AlreadyContinued);
		Engine.Step();
		Assert.False(Shown("MenuPanel"));
		Assert.False(GameManager.GameOver);
		Assert.Equal("points: 6", TextOf("ScoreText"));
		WaitUntil(() => GameObject.FindGameObjectWithTag("SpinSet") != null);
	}

	[Fact]
	public void LevelSelectOpensPassedLevelsAndStartsLevelMode()
	{
		// Only level 1 is passed, so button 1 is green, button 2 is open and white, and button 3
		// is locked and drawn in its Fade colour.
		PlayerPrefs.SetInt("Level1Passed", 1);
		LoadMenu();
		Tap("MenuManager.LevelsButtonPress");
		Wait(0.5f);
		Assert.True(Shown("LevelSelectPanel"));
		Assert.False(Shown("MenuPanel"));
		LevelButton one = Script<LevelButton>("1"), two = Script<LevelButton>("2"), three = Script<LevelButton>("3");
		Assert.Equal(Color.green, one.GetComponent<Image>().color);
		Assert.True(two.GetComponent<Button>().interactable);
		Assert.Equal(Color.white, two.GetComponent<Image>().color);
		Assert.False(three.GetComponent<Button>().interactable);
		Assert.Equal(three.Fade, three.LevelNumberText.color);
		// Calling the handler of a button that cannot be pressed returns a line starting with "?",
		// and nothing changes: the panel stays and neither mode starts.
		Assert.StartsWith("? 3 is not interactable\n", Host.Do("LevelButton.StartThisLevel 3"));
		Wait(0.5f);
		Assert.True(Shown("LevelSelectPanel"));
		Assert.False(GameManager.TestMode || GameManager.StartGame);
		Tap("LevelButton.StartThisLevel 2");
		Wait(0.5f);
		Assert.False(Shown("LevelSelectPanel"));
		Assert.True(GameManager.TestMode && GameManager.StartGame);
		Assert.Equal(2, GameManager.WhichLevel);
		WaitUntil(() => GameObject.FindGameObjectWithTag("SpinSet") != null);
		Assert.Equal("SpinSet2(Clone)", GameObject.FindGameObjectWithTag("SpinSet").name);
		// Return during level play does not start endless play, so the level number stays 2.
		Host.Do("key Return");
		Assert.Equal(2, GameManager.WhichLevel);
	}

	[Fact]
	public void LevelsPassFailSkipAndGoOn()
	{
		StartLevel(1);
		Steer(() => Shown("LevelPassedPanel"));
		Assert.Equal(1, Pref("Level1Passed"));
		// Passing a level saves LevelNPassed and leaves the points at 0, since level play does not
		// count them.
		Assert.Equal(0, GameManager.points);
		Tap("UIManager.OnToNextLevel");
		WaitUntil(() => GameObject.FindGameObjectWithTag("SpinSet")?.name == "SpinSet2(Clone)");
		Steer(() => GameManager.GameOver, match: false);
		Wait(1.3f);
		Assert.True(Shown("LevelFailedPanel"));
		// Each panel change takes up to 0.45 s, so the test waits before each check or tap.
		Tap("UIManager.IWantToSkip");
		Wait(0.45f);
		Assert.True(Shown("SkipLevelPanel"));
		Tap("UIManager.DontSkip");
		Wait(0.45f);
		Assert.True(Shown("LevelFailedPanel"));
		Assert.False(Shown("SkipLevelPanel"));
		Tap("UIManager.IWantToSkip");
		Wait(0.45f);
		// Confirming the skip saves level 2 as passed and loads SpinSet3 as level 3.
		Tap("UIManager.YesIWillSkip");
		Assert.Equal(1, Pref("Level2Passed"));
		WaitUntil(() => GameObject.FindGameObjectWithTag("SpinSet")?.name == "SpinSet3(Clone)");
		Assert.Equal(3, GameManager.WhichLevel);
	}

	[Fact]
	public void WatchingForCoinsAddsThemOneAtATime()
	{
		// FirstLoss is saved before the loss; one of the three watch offers is then shown, and its
		// amount picks the handler to tap.
		PlayerPrefs.SetInt("FirstLoss", 1);
		StartEndless();
		Steer(() => GameManager.GameOver, match: false);
		Wait(1.3f);
		int coins = new[] { 50, 100, 150 }.Single(n => Shown("Watch" + n));
		Tap("UIManager.Add" + coins + "Coins");
		// The tap uses up the rewarded ad and hides the offer.
		Assert.False(HZIncentivizedAd.IsAvailable());
		Assert.False(Shown("Watch" + coins));
		Wait(0.4f);
		// The coins are added a few at a time: between 1 and 49 after 0.4 s, and the full amount 2
		// s later.
		Assert.InRange(Pref("CoinTotal"), 1, 49);
		Wait(2);
		Assert.Equal(coins, Pref("CoinTotal"));
	}

	[Fact]
	public void TheGumballMachineAwardsACharacter()
	{
		StartEndless();
		Steer(() => GameManager.GameOver, match: false);
		Wait(1.3f);
		Tap("UIManager.PlayGumBallButton");
		Wait(0.5f);
		Assert.True(Shown("Machine"));
		Assert.False(Shown("PlayGumBall"));
		var winner = Script<CheckWinner>();
		WaitUntil(() => winner.GotOne);
		int won = winner.CharNumber;
		// The machine can run for a while after picking a winner, so this wait is allowed up to 10
		// s.
		WaitUntil(() => !Shown("Machine"), 10);
		Assert.Equal(1, Pref("Character" + won + "Unlocked"));
		Assert.Equal(won, Pref("WhichCharacter"));

		// After a reload the machine leaves out the character already won and shows character 2,
		// or 3 when 2 was the one won.
		Load("Game");
		Script<UIManager>().PlayGumBallButton();
		Wait(0.5f);
		Assert.False(Shown(won.ToString()));
		Assert.True(Shown(won == 2 ? "3" : "2"));
	}

	[Fact]
	public void TheCarouselSwipesSnapsSelectsAndBuysWithCoins()
	{
		PlayerPrefs.SetInt("Character1Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 3);
		PlayerPrefs.SetInt("Character3Unlocked", 1);
		PlayerPrefs.SetInt("CoinTotal", 400);
		LoadMenu();
		Tap("MenuManager.CharacterSelection");
		Wait(1);
		Assert.True(Shown("CharPanel") && Shown("Cam") && Shown("Characters"));
		// The carousel opens on the selected character 3, with its strip at x = -8.
		Assert.Equal(-8, Obj("Characters").transform.position.x);
		Assert.Equal("Selected", TextOf("SelectText"));
		// A swipe of -400 moves one character on, to 4, which is locked, so its buy buttons show
		// in place of Select.
		Host.Do("swipe -400");
		Wait(0.5f);
		var carousel = Script<MoveCamChar>();
		Assert.Equal(4, carousel.CharNumber);
		Assert.True(Shown("BuyWithCoins") && Shown("BuyChar4"));
		Assert.False(Shown("SelectButton"));
		// With 400 coins the buy is refused; with 600 it goes through and leaves 100, so character
		// 4 costs 500.
		Assert.StartsWith("? BuyWithCoins is not interactable\n", Host.Do("MoveCamChar.CoinBuyhisChar"));
		Assert.Equal(0, Pref("Character4Unlocked"));
		PlayerPrefs.SetInt("CoinTotal", 600);
		// One frame lets the buy button see the new total and become pressable.
		Engine.Step();
		Tap("MoveCamChar.CoinBuyhisChar");
		Assert.Equal(1, Pref("Character4Unlocked"));
		Assert.Equal(4, Pref("WhichCharacter"));
		Assert.Equal(100, Pref("CoinTotal"));
		Host.Do("swipe 400");
		Wait(0.5f);
		Assert.Equal(3, carousel.CharNumber);
		Assert.Equal("Select", TextOf("SelectText"));
		Tap("MoveCamChar.SelectThisChar");
		Assert.Equal(3, Pref("WhichCharacter"));
		Tap("MenuManager.TurnOffCharSelect");
		Wait(0.9f);
		Assert.False(Shown("Cam") || Shown("CharPanel"));
		Assert.True(Shown("MenuPanel"));
	}

	[Fact]
	public void TheShopMovesSlotBySlotSellsAndSelects()
	{
		// 499 coins is one short of the 500 cost shown for slot 2, so its buy button cannot be
		// pressed.
		PlayerPrefs.SetInt("Coins", 499);
		Load("CharSelect");
		Tap("CharSelectController.PressRight");
		// The buttons stay hidden while the camera moves, and after 2.6 s in all the camera stands
		// at x = 9 for slot 2.
		Wait(1);
		Assert.False(Shown("SelectButton") || Shown("BuyButton"));
		Wait(1.6f);
		Assert.Equal(9, Obj("Main Camera").transform.position.x, 3);
		Assert.Equal("500", TextOf("CostText"));
		Assert.True(Shown("BuyButton") && Shown("SelectButton") && Shown("IAPButton2"));
		Assert.StartsWith("? BuyButton is not interactable\n", Host.Do("CharSelectController.PurchaseThisCharacter"));
		Assert.Equal(0, Pref("Character2"));
		Tap("CharSelectController.OpenWatchPanel");
		// Watching adds 2000 coins: 499 + 2000 = 2499, and the purchase then takes 500, leaving
		// 1999.
		Tap("CharSelectController.WatchFor500Coins");
		Assert.Equal("2499", TextOf("CoinTotalWatch"));
		Tap("CharSelectController.CloseWatchPanel");
		Assert.False(Shown("WatchPanel"));
		Tap("CharSelectController.PurchaseThisCharacter");
		Assert.Equal(1999, Pref("Coins"));
		Assert.Equal(1, Pref("Character2"));
		Assert.False(Shown("BuyButton"));
		// Selecting prints that Cube2 plays its Spin animation and saves CharSelected = 2.
		Assert.Contains("Cube2 animation: Spin\n", Host.Do("CharSelectController.SelectThisCharacter"));
		Assert.Equal(2, Pref("CharSelected"));
		Tap("CharSelectController.PressRight");
		Wait(2.6f);
		Assert.Equal(3, Script<CharSelectController>().CurrentPosition);
		// The store completes a purchase only for a product marked as owned; the restore test
		// below shows that an unmarked one unlocks nothing.
		UnityPurchasing.MarkOwnedForTest(Script<IAPButton>("IAPButton3").productId);
		Tap("IAPButton.PurchaseProduct IAPButton3");
		Assert.Equal(1, Pref("Character3"));
		Tap("CharSelectController.PressLeft");
		Wait(2.6f);
		// Pressing left from slot 3 brings the camera back to x = 9.
		Assert.Equal(9, Obj("Main Camera").transform.position.x, 3);
		Tap("CharSelectController.BackToMenu");
		Assert.Equal("Game", Scene);
	}

	[Fact]
	public void TheChosenCharacterIsShown()
	{
		PlayerPrefs.SetInt("Character1Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 5);
		// Load returns what was printed while loading, and it shows the sprite of character 5 on
		// WhichChar.
		Assert.Contains("WhichChar sprite: Char5\n", Load("Game"));
	}

	[Fact]
	public void SettingsPanelAndSoundToggle()
	{
		LoadMenu();
		Tap("MenuManager.ShowSettingsPanel");
		Assert.True(Shown("SettingsPanel"));
		// Reopening while the close is still under way does not stop it: the fade component is
		// off, and the panel disappears between 0.4 s and 0.5 s.
		Tap("MenuManager.CloseSettingsPanel");
		Tap("MenuManager.ShowSettingsPanel");
		Assert.False(Obj("SettingsPanel").GetComponent<FadeCanvasGroup>().enabled);
		Wait(0.4f);
		Assert.True(Shown("SettingsPanel"));
		Wait(0.1f);
		Assert.False(Shown("SettingsPanel"));
		// Sounds = 1 means muted: the volume drops to 0 and stays 0 across a reload, even after
		// being set back to 1 by hand.
		Tap("MenuManager.SoundsButton");
		Assert.Equal(1, Pref("Sounds"));
		Assert.Equal(0, AudioListener.volume);
		AudioListener.volume = 1;
		LoadMenu();
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("SoundsOff", Obj("SoundsButton").GetComponent<Image>().sprite.name);
		Tap("MenuManager.SoundsButton");
		Assert.Equal(0, Pref("Sounds"));
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("SoundsOn", Obj("SoundsButton").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void TheDeviceLanguagePicksTheStringsAndFont()
	{
		// The culture is set before the load because Localise picks the language, the strings and
		// the font from it.
		System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("de-DE");
		Load("Game");
		Wait(2.5f);
		Assert.Equal("de", Localise.Language);
		Assert.Equal("Beste", Localise.Best);
		Assert.Equal(Localise.Play, TextOf("PlayText"));
		Assert.Equal("OtherLang", Obj("PlayText").GetComponent<Text>().font.name);
		Assert.Equal(40, Obj("LevelsText").GetComponent<Text>().fontSize);
	}

	[Fact]
	public void RestoredPurchasesUnlockTheirCharacter()
	{
		Load("Game");
		string[] ids = Script<Purchaser>().ProductID;
		// The fifth product ID unlocks character 5 only; no other character and no NoAds follow
		// from restoring it.
		UnityPurchasing.MarkOwnedForTest(ids[4]);
		Tap("Purchaser.RestorePurchases");
		Assert.Equal(1, Pref("Character5Unlocked"));
		Assert.Equal(0, Pref("Character6Unlocked"));
		Assert.Equal(0, Pref("NoAds"));
		// BuyChar2 cannot be called by hand, since the store calls it when a purchase completes.
		Assert.StartsWith("? Purchaser.BuyChar2 runs when the store completes a purchase\n", Host.Do("Purchaser.BuyChar2"));
		Wait(2.5f);
		Tap("MenuManager.CharacterSelection");
		Wait(1);
		Host.Do("swipe -400");
		Wait(0.5f);
		// The first purchase is not marked as owned and unlocks nothing; once it is marked, it
		// unlocks character 2 and selects it.
		Tap("IAPButton.PurchaseProduct BuyChar2");
		Assert.Equal(0, Pref("Character2Unlocked"));
		UnityPurchasing.MarkOwnedForTest(Script<IAPButton>("BuyChar2").productId);
		Tap("IAPButton.PurchaseProduct BuyChar2");
		Assert.Equal(1, Pref("Character2Unlocked"));
		Assert.Equal(2, Pref("WhichCharacter"));
		Assert.Equal(0, Pref("NoAds"));
	}

	[Fact]
	public void AdsPauseTimeAndSoundWhileTheyShow()
	{
		PlayerPrefs.SetInt("Sounds", 1);
		Load("Game");
		Assert.NotNull(HeyzapAds.StartedWith);
		AudioListener.volume = 1;
		// With sounds off, the volume after an ad stays 0 and time runs again at scale 1; once
		// sounds are on, a second ad leaves the volume at 1.
		Script<UIManager>().Add50Coins();
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(1, Time.timeScale);
		Script<MenuManager>().SoundsButton();
		// The previous ad was used up, so a new one has to be fetched before Add100Coins can show
		// it.
		HZIncentivizedAd.Fetch();
		Script<UIManager>().Add100Coins();
		Assert.Equal(1, AudioListener.volume);

		// With NoAds set, declining to continue raises the counter from 4 to 5 without using the
		// video ad, which stays available.
		PlayerPrefs.SetInt("NoAds", 1);
		UIManager.Adcounter = 4;
		Tap("UIManager.ContinueNoButton");
		Assert.True(HZVideoAd.IsAvailable());
		Assert.Equal(5, UIManager.Adcounter);
	}

	[Fact]
	public void TheLeaderboardGetsTheBestScore()
	{
		PlayerPrefs.SetInt("BestScore", 42);
		Load("Game");
		// Sign-in has already succeeded during the load, so the report can be made right away.
		Assert.True(Social.localUser.authenticated);
		string printed = Printed(() => Tap("GPGDemo.LeaderBaordScore"));
		// The best score of 42 is stored under the script's leaderboard ID, and the printed result
		// includes it.
		Assert.Equal(42, PlayGamesPlatform.Instance.Scores[Script<GPGDemo>().leaderboardDistanceId]);
		Assert.Contains(": 42", printed);
	}

	[Fact]
	public void LinksOpenTheirPages()
	{
		LoadMenu();
		Tap("MenuManager.ShowSettingsPanel");
		string printed = Printed(() => { Tap("Shares.RateButton"); Tap("Shares.GoToFacebookPage"); Tap("Shares.GoToTwitterPage"); });
		// The links come out in the order of the taps: store page, Facebook, Twitter.
		string[] urls = printed.Split('\n').Where(l => l.StartsWith("OpenURL ")).ToArray();
		Assert.Equal(3, urls.Length);
		Assert.StartsWith("OpenURL market://details?id=", urls[0]);
		Assert.Contains("facebook.com/", urls[1]);
		Assert.Contains("twitter.com/", urls[2]);
	}

	[Fact]
	public void OneMusicObjectAcrossLoadsAndOnePingPerRequest()
	{
		Load("Game");
		GameObject music = Obj("Music");
		// After a second load there is still one Music object, the same one as before.
		Load("Game");
		Wait(0.1f);
		Assert.Same(music, GameObject.FindGameObjectsWithTag("Music").Single());
		// One frame plays the ping once and clears the request flag.
		PingSound.MakeSound = true;
		Engine.Step();
		Assert.True(Obj("Ping").GetComponent<AudioSource>().isPlaying);
		Assert.False(PingSound.MakeSound);
	}

	[Fact]
	public void EffectsChangeAlphaScaleRotationAndVelocityOverTime()
	{
		// The effect scripts are added to hand-built objects, with no scene, so each one is
		// checked on its own.
		var go = new GameObject("Effects");
		var group = go.AddComponent<CanvasGroup>();
		go.AddComponent<FadeCanvasGroup>().sprite = group;
		var renderer = go.AddComponent<SpriteRenderer>();
		var glow = go.AddComponent<FadeGlow>();
		glow.sprite = renderer;
		// Minimum 1 and maximum 0 make the glow fade downward; after 2.5 s the glow, the canvas
		// group and the text all stand at alpha 0.5.
		glow.minimum = 1;
		glow.maximum = 0;
		var text = go.AddComponent<Text>();
		go.AddComponent<FadeUIText>().sprite = text;
		var grow = go.AddComponent<GrowGlow>();
		grow.targetScale = new Vector3(2, 2, 2);
		go.AddComponent<JustRotate>().speed = 60;
		var body = go.AddComponent<Rigidbody2D>();
		// With gravity off, the upward velocity of 2 can only come from PonitBounce.
		body.gravityScale = 0;
		go.AddComponent<PonitBounce>();
		var flash = new GameObject("Flash");
		flash.AddComponent<KillFlashesOff>();
		Wait(2.5f);
		Assert.Equal(0.5f, group.alpha, 2);
		Assert.Equal(0.5f, renderer.color.a, 2);
		Assert.Equal(0.5f, text.color.a, 2);
		Assert.InRange(go.transform.localScale.x, 1.9f, 2);
		Assert.Equal(2, body.velocity.y, 3);
		// KillFlashesOff has destroyed its own object within the 2.5 s.
		Assert.True(flash == null);

		var spinner = new GameObject("Spinner");
		spinner.AddComponent<JustRotate>().speed = 60;
		var shine = new GameObject("Shine").AddComponent<SpinShine>();
		var gacha = new GameObject("Gacha").AddComponent<GrowGacha>();
		gacha.targetScale = new Vector3(2, 2, 2);
		gacha.StartScale = Vector3.one;
		Wait(0.5f);
		// JustRotate at 60 degrees per second for 0.5 s gives 30, while SpinShine has turned 5.
		Assert.Equal(30, spinner.transform.rotation.eulerAngles.z, 1);
		Assert.Equal(5, shine.transform.rotation.eulerAngles.z, 1);
		// GrowGacha is still growing at 0.5 s and has stopped by 0.7 s.
		Assert.True(gacha.Grow);
		Wait(0.2f);
		Assert.False(gacha.Grow);

		var centre = new GameObject("Centre");
		var fade = centre.AddComponent<SpinnersFade>();
		fade.sprite = new[] { centre.AddComponent<SpriteRenderer>() };
		fade.minimum = 1;
		fade.maximum = 0;
		fade.duration = 1;
		// The fade is turned off so that only the game-over check below can start it.
		fade.enabled = false;
		centre.AddComponent<ShrinkGlow>();
		var panel = new GameObject("Panel");
		var closing = panel.AddComponent<FadeCanvasGroup>();
		closing.sprite = panel.AddComponent<CanvasGroup>();
		closing.FadeOut = true;
		// AddComponent already enabled the panel fade with its defaults; turning it off and on
		// again makes it start over with FadeOut and 0.5 s.
		closing.enabled = false;
		closing.duration = 0.5f;
		closing.enabled = true;
		Wait(0.5f);
		// Before game over, ShrinkGlow leaves the centre at full size, and the closed panel has
		// been deactivated.
		Assert.Equal(Vector3.one, centre.transform.localScale);
		Assert.False(panel.activeSelf);
		// Game over turns the fade on and shrinks the centre; halfway through its 1 s fade from 1
		// to 0, alpha is about 0.5.
		GameManager.GameOver = true;
		Wait(0.5f);
		Assert.True(fade.enabled);
		Assert.InRange(fade.sprite[0].color.a, 0.45f, 0.55f);
		Assert.True(centre.transform.localScale.x < 0.5f);
	}

	[Fact]
	public void SpawnScriptsSpawnsTheColourInLineAtAFreePoint()
	{
		StartEndless();
		var spawner = Script<SpawnScripts>();
		// One frame lets the spawner find the Spinner in line with the top, at 90 degrees.
		Engine.Step();
		GameObject inLine = spawner.LastHitColour;
		Assert.Equal("Spinner", inLine.tag);
		Assert.Equal(90, Angle(inLine.transform.position), 1);
		spawner.iCanSpawn = true;
		// The new dot takes that segment's colour, and the segment is moved to layer 2, the layer
		// that the 2D physics stub leaves out of raycasts and overlaps.
		Engine.Step();
		Assert.Equal(inLine.GetComponent<SpriteRenderer>().color, spawner.ThisSpawn.GetComponent<SpriteRenderer>().color);
		Assert.Equal(2, inLine.layer);
		InUse point = spawner.FakePoints[spawner.newRand].GetComponent<InUse>();
		Assert.True(point.IsInUse);
		GameObject fired = spawner.ThisSpawn;
		// Once the dot has landed, one more frame frees its point and clears iCanSpawn, and the
		// dot is left at scale 0.4.
		WaitUntil(() => spawner.Spawned);
		Engine.Step();
		Assert.False(point.IsInUse);
		Assert.False(spawner.iCanSpawn);
		Assert.Equal(0.4f, fired.transform.localScale.x, 3);

		// The next spawn's first pick is taken, so it tries again until it finds the free point.
		UnityEngine.Random.InitState(1);
		// Seeding the same way predicts the spawner's first pick, and the point after it becomes
		// the only free one; with 4 points and a first pick of 3, the free one is 0.
		int free = (UnityEngine.Random.Range(0, spawner.FakePoints.Length) + 1) % spawner.FakePoints.Length;
		// Reseeding makes the spawner's first pick the same as the one just computed.
		UnityEngine.Random.InitState(1);
		foreach (GameObject p in spawner.FakePoints) p.GetComponent<InUse>().IsInUse = p != spawner.FakePoints[free];
		spawner.iCanSpawn = true;
		Engine.Step();
		Assert.Equal(free, spawner.newRand);
		Assert.NotNull(spawner.ThisSpawn);
	}

	[Fact]
	public void ExplosionsPushBallsAwayAndWindPushesWhatEnteredWhileOpen()
	{
		Load("Game");
		Script<UIManager>().PlayGumBallButton();
		WaitUntil(() => Shown("Machine"));
		// One frame after the machine appears, the explosion has pushed ball 7 left and ball 9
		// right.
		Engine.Step();
		Assert.True(Obj("7").GetComponent<Rigidbody2D>().velocity.x < 0);
		Assert.True(Obj("9").GetComponent<Rigidbody2D>().velocity.x > 0);

		var wind = new GameObject("Wind");
		// The wind zone is put far away at x = 50 so that nothing from the scene touches it.
		wind.transform.position = new Vector3(50, 0, 0);
		var zone = wind.AddComponent<CircleCollider2D>();
		zone.isTrigger = true;
		zone.radius = 3;
		wind.AddComponent<WindComponent>().Force = new Vector2(1, 0);
		Rigidbody2D Ball(float y)
		{
			var ball = new GameObject("Ball");
			ball.transform.position = new Vector3(50, y, 0);
			ball.AddComponent<CircleCollider2D>();
			var rb = ball.AddComponent<Rigidbody2D>();
			// Gravity is off so that only the wind can move the ball.
			rb.gravityScale = 0;
			return rb;
		}
		Rigidbody2D early = Ball(0);
		Wait(1);
		// With mass 1, a force of (1, 0) over one second adds about 1 to the velocity.
		Assert.Equal(1, early.velocity.x, 1);
		Wait(6);
		Rigidbody2D late = Ball(1);
		Wait(1);
		// A ball that enters after seven seconds gets no push, even though at y = 1 it overlaps
		// the zone (1 < 3 + 0.5).
		Assert.Equal(0, late.velocity.x);
	}
}

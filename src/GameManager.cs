/*
 * Runs a round-based game loop for one scene. Start registers ad callbacks that mute audio and set
 * the time scale to zero while an ad plays. Update rescans tagged objects each frame, spawns the
 * first spinner set once StartGame is raised, and schedules NewSpawn. NewSpawn places the fire dot
 * whose colour matches the current set's next colour on a free spawner. An empty board starts
 * WaveHasPassed, which brings in a mid-wave set; the static MidWavePassed flag starts
 * MidWaveHasPassed, which resets the round, retunes the spawn interval and brings in the next set.
 */
using UnityEngine;
using Heyzap;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// When true, sets are picked by WhichLevel instead of at random, no points are added, and a
	/// passed round ends the level.
	/// </summary>
	public static bool TestMode;
	public GameObject TestSpinSet;
	public GameObject TestMidWaveSet;
	/// <summary>
	/// Seconds between NewSpawn calls; a change only applies once InvokeRepeating is called again.
	/// </summary>
	public static float NewSpawnSpeed = 1.2f;
	public static float growSpeed = 1.2f;

	/// <summary>
	/// Replaced every frame from objects tagged "FakePoint", so NewSpawn always picks from the
	/// current spawners.
	/// </summary>
	public GameObject[] Spawners;
	public GameObject LastSpawnPoint;
	public bool foundSpawner;
	/// <summary>
	/// Dots still to fire for the current set; loaded from the set's colour count and lowered by
	/// NewSpawn.
	/// </summary>
	public int DotsNeeded;
	public GameObject FindDotFeed;
	/// <summary>
	/// Index into the set's colour order and into FiredBalls, so FiredBalls must be at least as
	/// long as that order.
	/// </summary>
	public int NextDot;
	public GameObject[] FireDots;
	public GameObject[] FiredBalls;
	public GameObject Flash;
	public bool WavePassed;
	public GameObject[] SpinnersInPlay;
	/// <summary>
	/// Latch set to 1 when a wave passes, so WaveHasPassed starts once per round; MidWaveHasPassed
	/// clears it.
	/// </summary>
	int WaveChange;
	int MidChange;

	public static bool GameOver;
	public static bool MidWavePassed;

	public static bool StartGame;
	public static int points;
	/// <summary>
	/// Latch that makes the game-start block in Update run once.
	/// </summary>
	int startGameOnce;
	public GameObject[] SpinnerSets;
	public GameObject[] MidWaveSets;
	public GameObject TopSpawner;
	public GameObject[] SpinHolders;
	/// <summary>
	/// Found by name when null, so after MidWaveHasPassed destroys it, the next top spawner is
	/// picked up.
	/// </summary>
	GameObject TopSpawnerCurrent;

	public GameObject CenterDot;
	public GameObject WinSound;
	public GameObject FailedSound;
	public GameObject PulseSound;
	/// <summary>
	/// Keeps the fail sound from replaying on every frame of the game-over state.
	/// </summary>
	int failedonce;

	public GameObject Plus10;
	public GameObject Plus30;
	public GameObject ScoreText;
	public static int WhichLevel;
	public GameObject LevelPassedPanel;
	public GameObject FindSpinSetCurrent;

	void Start () {
		// Fetching early gives the ads time to load before a level end asks for one.
		HZVideoAd.Fetch ();
		HZIncentivizedAd.Fetch ();

		HZVideoAd.AdDisplayListener videolistener = delegate(string adState, string adTag) {
			if (adState.Equals("show")) {	
				AudioListener.volume = 0;
				// A zero time scale also halts WaitForSeconds and InvokeRepeating, so spawning and
				// round coroutines pause while the ad plays.
				Time.timeScale = 0;
			}
			if (adState.Equals("hide")) {				
				AudioListener.volume = 1;
				Time.timeScale = 1;
			}
			if (adState.Equals("failed")) {				
				AudioListener.volume = 1;
				Time.timeScale = 1;
			}
			if (adState.Equals("available")) {				
			}
			if (adState.Equals("fetch_failed")) {				
				AudioListener.volume = 1;
				Time.timeScale = 1;
			}
			if (adState.Equals("audio_starting")) {				
				AudioListener.volume = 0;
				Time.timeScale = 0;
			}
			if (adState.Equals("audio_finished")) {				
				AudioListener.volume = 1;
				Time.timeScale = 1;
			}

		};

		HZVideoAd.SetDisplayListener(videolistener);

		HZIncentivizedAd.AdDisplayListener incentivizedlistener = delegate(string adState, string adTag) {
			if (adState.Equals("show")) {		
				AudioListener.volume = 0;
				Time.timeScale = 0;
			}
			if (adState.Equals("hide")) {				
				AudioListener.volume = 1;
				Time.timeScale = 1;
			}
			if (adState.Equals("failed")) {				
				AudioListener.volume = 1;
				Time.timeScale = 1;
			}
			if (adState.Equals("fetch_failed")) {				
				AudioListener.volume = 1;
				Time.timeScale = 1;
			}
			if (adState.Equals("audio_starting")) {				
				AudioListener.volume = 0;
				Time.timeScale = 0;
			}
			if (adState.Equals("audio_finished")) {				
				AudioListener.volume = 1;
				Time.timeScale = 1;
			}
			if (adState.Equals("incentivized_result_complete")) {				
			}
			if (adState.Equals("incentivized_result_incomplete")) {				
			}

		};

		HZIncentivizedAd.SetDisplayListener(incentivizedlistener);
	}

	// Update is called once per frame
	void Update () { 
		// Refreshed every frame so MidWaveHasPassed can destroy whichever set is on screen when it
		// runs.
		FindSpinSetCurrent = GameObject.FindGameObjectWithTag ("SpinSet");
		if (TopSpawnerCurrent == null) {
			TopSpawnerCurrent = GameObject.Find ("TopSpawner");
		}

		if (StartGame == true && startGameOnce == 0) {
			startGameOnce = 1;
			// Runs before InvokeRepeating so the interval chosen for WhichLevel is the one
			// scheduled.
			ImproveTestSpeeds();
			CenterDot.SetActive (true);
			if (TestMode == true) {
				// WhichLevel is 1-based: level 1 uses SpinnerSets[0].
				Instantiate (SpinnerSets [WhichLevel - 1]);
			} else if (TestMode == false) {
				// The int overload of Random.Range excludes its upper bound, so this picks from
				// index 0 to Length-1.
				Instantiate (SpinnerSets [Random.Range (0, SpinnerSets.Length)]);
			}
		    InvokeRepeating ("NewSpawn", 1.0f, NewSpawnSpeed);
		}

		// FindDotFeed becomes null after the coroutines destroy it; the next frame finds the new
		// set and resets DotsNeeded to its colour count. While there is no set (before the game
		// starts, or between a wave's sets) the rest of Update waits, as an empty board would pass
		// a wave.
		if (FindDotFeed == null && GameOver == false) {
			FindDotFeed = GameObject.FindGameObjectWithTag ("SpinSet");
			if (FindDotFeed == null) {
				return;
			}
			DotsNeeded = FindDotFeed.GetComponent<SetList> ().OrderOfColors.Length;
		}

		// This block repeats on every frame while GameOver stays true, so it keeps disabling the
		// score fade and enabling the glow fades.
		if (GameOver == true) {			
			for (int i = 0; i < FiredBalls.Length; i++) {
				Destroy (FiredBalls [i]);
			} for (int i = 0; i < Spawners.Length; i++) {
				Spawners [i].GetComponent<FadeGlowGameOver> ().enabled = true;
			}
			ScoreText.GetComponent<FadeUIText> ().enabled = false;
			ScoreText.GetComponent<FadeUITextOut> ().enabled = true;
			if (failedonce == 0) {
				failedonce = 1;
				FailedSound.GetComponent<AudioSource> ().Play ();
			}
		}
		// These rescans follow the game-over block, so that block uses the arrays from the
		// previous frame.
		SpinnersInPlay = GameObject.FindGameObjectsWithTag ("Spinner");
		Spawners = GameObject.FindGameObjectsWithTag ("FakePoint");
		SpinHolders = GameObject.FindGameObjectsWithTag ("SpinHolder");


		// SpinnersInPlay is empty once every spinner is gone; the latch stops a new coroutine from
		// starting on each frame the board stays empty.
		if (GameOver == false && SpinnersInPlay.Length == 0 && WaveChange == 0) {
			WaveChange = 1;
			WavePassed = true;
			for (int i = 0; i < Spawners.Length; i++) {
				Spawners [i].GetComponent<FadeGlowGameOver> ().enabled = true;
		}
			StartCoroutine (WaveHasPassed());
		}
		// MidWavePassed is static and raised outside this class; MidChange keeps the fades and the
		// coroutine from restarting before the coroutine clears the flag.
		if (GameOver == false && MidWavePassed == true && MidChange == 0) {
			MidChange = 1; 
			for (int i = 0; i < SpinHolders.Length; i++) {
				SpinHolders [i].GetComponent<SpinnersFade> ().enabled = true;
			}
			TopSpawnerCurrent.GetComponent<FadeGlowGameOver> ().enabled = true;
			StartCoroutine (MidWaveHasPassed());
		}
	}
	/// <summary>
	/// Called by InvokeRepeating. Each call fires at most one dot, and only while dots remain for
	/// the current set.
	/// </summary>
	void NewSpawn () {
		if (DotsNeeded > 0 && GameOver == false)
		{
				foundSpawner = false;
				do 
				{   
					// The int overload excludes the upper bound, so any spawner index can be
					// drawn; the loop redraws until it finds one whose InUse flag is false.
					int RandomSpawnPoint = Random.Range (0, Spawners.Length); 
					if (Spawners [RandomSpawnPoint].GetComponent<InUse> ().IsInUse == false)
					{
						Spawners [RandomSpawnPoint].GetComponent<InUse> ().IsInUse = true;
						foundSpawner = true;
						// Each colour is compared against all five fire-dot prefabs, and the
						// prefab whose sprite colour matches is cloned at the spawner.
						if (FindDotFeed.GetComponent<SetList> ().OrderOfColors [NextDot] == FireDots [0].GetComponent<SpriteRenderer> ().color) {
							FiredBalls [NextDot] = Instantiate (FireDots [0], Spawners [RandomSpawnPoint].transform.position, Spawners[RandomSpawnPoint].transform.rotation); 
							FiredBalls[NextDot].GetComponent<MoveIn>().WhichSpawnPoint = Spawners[RandomSpawnPoint];
							Instantiate(Flash, Spawners [RandomSpawnPoint].transform.position, Spawners [RandomSpawnPoint].transform.rotation);
							// Parenting makes the dot follow the spawner's transform.
							FiredBalls [NextDot].transform.parent = Spawners [RandomSpawnPoint].transform;
						} if (FindDotFeed.GetComponent<SetList> ().OrderOfColors [NextDot] == FireDots [1].GetComponent<SpriteRenderer> ().color) {
							FiredBalls [NextDot] = Instantiate (FireDots [1], Spawners [RandomSpawnPoint].transform.position, Spawners[RandomSpawnPoint].transform.rotation); 
							FiredBalls[NextDot].GetComponent<MoveIn>().WhichSpawnPoint = Spawners[RandomSpawnPoint];
							Instantiate(Flash, Spawners [RandomSpawnPoint].transform.position, Spawners [RandomSpawnPoint].transform.rotation);
							FiredBalls [NextDot].transform.parent = Spawners [RandomSpawnPoint].transform;
						} if (FindDotFeed.GetComponent<SetList> ().OrderOfColors [NextDot] == FireDots [2].GetComponent<SpriteRenderer> ().color) {
							FiredBalls [NextDot] = Instantiate (FireDots [2], Spawners [RandomSpawnPoint].transform.position, Spawners[RandomSpawnPoint].transform.rotation); 
							FiredBalls[NextDot].GetComponent<MoveIn>().WhichSpawnPoint = Spawners[RandomSpawnPoint];
							Instantiate(Flash, Spawners [RandomSpawnPoint].transform.position, Spawners [RandomSpawnPoint].transform.rotation);
							FiredBalls [NextDot].transform.parent = Spawners [RandomSpawnPoint].transform;
						} if (FindDotFeed.GetComponent<SetList> ().OrderOfColors [NextDot] == FireDots [3].GetComponent<SpriteRenderer> ().color) {
							FiredBalls [NextDot] = Instantiate (FireDots [3], Spawners [RandomSpawnPoint].transform.position, Spawners[RandomSpawnPoint].transform.rotation); 
							FiredBalls[NextDot].GetComponent<MoveIn>().WhichSpawnPoint = Spawners[RandomSpawnPoint];
							Instantiate(Flash, Spawners [RandomSpawnPoint].transform.position, Spawners [RandomSpawnPoint].transform.rotation);
							FiredBalls [NextDot].transform.parent = Spawners [RandomSpawnPoint].transform;
						} if (FindDotFeed.GetComponent<SetList> ().OrderOfColors [NextDot] == FireDots [4].GetComponent<SpriteRenderer> ().color) {
							FiredBalls [NextDot] = Instantiate (FireDots [4], Spawners [RandomSpawnPoint].transform.position, Spawners[RandomSpawnPoint].transform.rotation); 
							FiredBalls[NextDot].GetComponent<MoveIn>().WhichSpawnPoint = Spawners[RandomSpawnPoint];
							Instantiate(Flash, Spawners [RandomSpawnPoint].transform.position, Spawners [RandomSpawnPoint].transform.rotation);
							FiredBalls [NextDot].transform.parent = Spawners [RandomSpawnPoint].transform;
						} 

						PulseSound.GetComponent<AudioSource> ().Play ();
						// The counters move only after a free spawner was claimed, so a redraw
						// does not skip a colour.
						DotsNeeded = DotsNeeded - 1;
						NextDot = NextDot + 1;
					}
				}
				while (foundSpawner == false);
			}
		}
	/// <summary>
	/// Timeline: the win sound and any points come at once; after 0.6 s the set is destroyed and
	/// NextDot reset; after 0.1 s more the mid-wave set appears. In that gap FindDotFeed is null,
	/// so Update returns early.
	/// </summary>
	IEnumerator WaveHasPassed() {
		WinSound.GetComponent<AudioSource> ().Play ();
		if (TestMode == false) {
			Instantiate (Plus10);
			points = points + 10;
		}
		yield return new WaitForSeconds(0.6f);
		Destroy (FindDotFeed);
		NextDot = 0;
		yield return new WaitForSeconds (0.1f);
		if (TestMode == true) {
			Instantiate (MidWaveSets [WhichLevel - 1]);
		} else if (TestMode == false) {
			Instantiate (MidWaveSets [Random.Range (0, MidWaveSets.Length)]);
		}

	}
	/// <summary>
	/// Ends a round: it scores, clears the flags and latches, reschedules spawning, and loads the
	/// next level or set.
	/// </summary>
	IEnumerator MidWaveHasPassed() {
		if (TestMode == false) {
			Instantiate (Plus30);
			points = points + 30;
		}
		if (TestMode == true) {
			CenterDot.GetComponent<ShrinkGlowLevels> ().enabled = true;
		}
		WinSound.GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds(0.6f);
		Destroy (FindDotFeed);
		NextDot = 0;
		// Destroying the current top spawner lets Update find the next one by name.
		Destroy (TopSpawnerCurrent);
		GameOver = false;
		MidWavePassed = false;
		WavePassed = false;
		yield return new WaitForSeconds (0.1f);
		// The running schedule keeps its old interval, so it is cancelled before a new one is
		// started. Without this, two schedules would fire dots.
		CancelInvoke ("NewSpawn");
		if (TestMode == false) {
		// Outside test mode each round cuts the interval by 0.1 while it is at least 0.8. From 1.2
		// it goes to 1.1, 1.0 and so on, and stops lowering once it falls under 0.8.
		if (NewSpawnSpeed >= 0.8f) {
			NewSpawnSpeed = NewSpawnSpeed - 0.1f;
		}if (growSpeed <= 1.8) {
				growSpeed = growSpeed + 0.2f;
		}
		}
		InvokeRepeating ("NewSpawn", 1.0f, NewSpawnSpeed);
		// Clearing both latches lets the next round's wave and mid-wave checks in Update fire
		// again.
		WaveChange = 0;
		MidChange = 0;
		if (TestMode == true) {
			LevelPassedPanel.SetActive (true);
			if (FindSpinSetCurrent != null) {
				Destroy (FindSpinSetCurrent);
			}
			// An ad is offered on every fifth passed level unless the NoAds preference is 1. A
			// video ad is shown if one is ready, otherwise an interstitial. The counter resets
			// only when an ad is shown.
			UIManager.Adcounter = UIManager.Adcounter + 1;
			if (UIManager.Adcounter >= 5) {
				if (PlayerPrefs.GetInt ("NoAds") != 1) {
					if (HZVideoAd.IsAvailable ()) {
						HZVideoAd.Show ();
						UIManager.Adcounter = 0;
					} else {
						HZInterstitialAd.Show ();
						UIManager.Adcounter = 0;
					}
				}
			}
			// Stores progress under a key such as "Level7Passed" for level 7.
			PlayerPrefs.SetInt ("Level" + WhichLevel + "Passed", 1);
		} else if (TestMode == false) {
			Instantiate (SpinnerSets [Random.Range (0, SpinnerSets.Length)]);
		}

	}

	/// <summary>
	/// Maps WhichLevel to a speed band; for example level 45 falls in the 40 to 60 band, giving a
	/// 0.9 s interval and growSpeed 1.4. Levels at 10 or below, zero and negative included, get the
	/// first band, and 100 or more get 1.1 and 1.2.
	/// </summary>
	void ImproveTestSpeeds() {
		if (WhichLevel <= 10) {
			NewSpawnSpeed = 1.2f;
			growSpeed = 1.2f;
		}
		if (WhichLevel > 10 && WhichLevel <= 20) {
			NewSpawnSpeed = 1.1f;
			growSpeed = 1.3f;
		}
		if (WhichLevel > 20 && WhichLevel <= 30) {
			NewSpawnSpeed = 1.1f;
			growSpeed = 1.4f;
		}
		if (WhichLevel > 30 && WhichLevel <= 40) {
			NewSpawnSpeed = 1.0f;
			growSpeed = 1.4f;
		}
		if (WhichLevel > 40 && WhichLevel <= 60) {
			NewSpawnSpeed = 0.9f;
			growSpeed = 1.4f;
		}
		if (WhichLevel > 60 && WhichLevel <= 80) {
			NewSpawnSpeed = 0.9f;
			growSpeed = 1.5f;
		}
		if (WhichLevel > 80 && WhichLevel <= 90) {
			NewSpawnSpeed = 0.9f;
			growSpeed = 1.6f;
		}
		if (WhichLevel > 90 && WhichLevel <= 99) {
			NewSpawnSpeed = 0.8f;
			growSpeed = 1.7f;
		}
		if (WhichLevel >=100) {
			NewSpawnSpeed = 1.1f;
			growSpeed = 1.2f;
		}
	}
}

/*
 * Drives the end-of-run screens. Each frame it watches GameManager.GameOver and, once per
 * UIManager instance, chooses between a continue offer, a level-failed panel and a game-over
 * panel, which delayed coroutines show after fades. Player progress (best score, coin total,
 * unlocked characters, gum counter, first-loss flag) lives in PlayerPrefs. Static fields such as
 * Adcounter, AlreadyContinued and NotContinuedCount carry across the scene reloads that the button
 * handlers trigger after resetting GameManager's static run state. Heyzap video and incentivized
 * ads are fetched at start, and their listeners pause time and audio while an ad plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Heyzap;

public class UIManager : MonoBehaviour {

    public GameObject GameOverPanel;
    /// <summary>
    /// Latch so the game-over branch in Update runs once: it is set to 1 the first frame GameOver
    /// is seen and is never cleared in this class, so only a new instance starts at 0 again.
    /// </summary>
    int CallGameOverOnce;
    public Text ScoreText;
    public Text FinalScoreOver;
    public Text BestScoreOver;

    public GameObject ContinuePanel;
    /// <summary>
    /// True when no continue may be offered; Update sets it when there is no saved best score yet
    /// or the run is in test mode.
    /// </summary>
    bool NoContinue = false;
    /// <summary>
    /// Static so it survives the scene reload done by ContinueYesButton; it blocks a second
    /// continue offer until GameOverCalled or LevelFailedCalled clears it.
    /// </summary>
    public static bool AlreadyContinued = false;
    /// <summary>
    /// Counts game overs that missed the half-best-score rule; at 3 a continue is offered anyway,
    /// and ContinueCalled resets it to 0.
    /// </summary>
    public static int NotContinuedCount;

    public GameObject LevelFailedPanel;
    public GameObject LevelPassedPanel;

    public GameObject SkipLevelButton;
    public GameObject SkipLevelPanel;
    public GameObject SkipIcon;
    public Color Greyed;
    /// <summary>
    /// Static count toward a forced ad: at 5 or more a video or interstitial ad is shown, unless
    /// the NoAds pref is 1, and it returns to 0. Rewarded ad buttons also reset it.
    /// </summary>
    public static int Adcounter = 0;

    /// <summary>
    /// Refreshed every frame from the object tagged SpinSet, so the coroutines destroy whichever
    /// one exists when they run.
    /// </summary>
    public GameObject FindSpinSetCurrent;

    public GameObject CoinGiven;
    public Text CoinGivenText;
    public Text CoinTotal;
    public Text CoinTotalChar;

    /// <summary>
    /// Number of character slots 1 to 20 whose Unlocked key is 1, recomputed by CheckChars.
    /// </summary>
    public int CountUnlockedChars;

    public GameObject CoinSound;

    public GameObject PlayGumBall;
    public GameObject GumBallMachine;

    public int GumCounterShow;

    public GameObject Watch50;
    public GameObject Watch100;
    public GameObject Watch150;

    /// <summary>
    /// Coins still to be credited one at a time by AddOnCoins.
    /// </summary>
    int CoinsToAddOn;

    // Use this for initialization
    void Start() {
        // On a first install the Unlocked key reads 0, so character 1 is unlocked and selected as
        // the default.
        if (PlayerPrefs.GetInt("Character1Unlocked") == 0) {
            PlayerPrefs.SetInt("Character1Unlocked", 1);
            PlayerPrefs.SetInt("WhichCharacter", 1);
        }

        CheckChars();

        // Fetching both ad types up front lets IsAvailable report them ready by the time a run
        // ends.
        HZVideoAd.Fetch();
        HZIncentivizedAd.Fetch();

        // State strings drive pausing: show and audio_starting mute audio and set timeScale to 0.
        // Hide, failed, fetch_failed and audio_finished restore timeScale 1, and restore volume
        // only when the Sounds pref is 0, so a player who muted sound stays muted.
        HZVideoAd.AdDisplayListener listener = delegate (string adState, string adTag)
        {
            if (adState.Equals("show"))
            {
                AudioListener.volume = 0;
                Time.timeScale = 0;
            }
            if (adState.Equals("hide"))
            {
                if (PlayerPrefs.GetInt("Sounds") == 0)
                {
                    AudioListener.volume = 1;
                }
                Time.timeScale = 1;
            }
            if (adState.Equals("failed"))
            {
                if (PlayerPrefs.GetInt("Sounds") == 0)
                {
                    AudioListener.volume = 1;
                }
                Time.timeScale = 1;
            }
            if (adState.Equals("available"))
            {

            }
            if (adState.Equals("fetch_failed"))
            {
                if (PlayerPrefs.GetInt("Sounds") == 0)
                {
                    AudioListener.volume = 1;
                }
                Time.timeScale = 1;
            }
            if (adState.Equals("audio_starting"))
            {
                AudioListener.volume = 0;
                Time.timeScale = 0;
            }
            if (adState.Equals("audio_finished"))
            {
                if (PlayerPrefs.GetInt("Sounds") == 0)
                {
                    AudioListener.volume = 1;
                }
                Time.timeScale = 1;
            }
        };
        HZVideoAd.SetDisplayListener(listener);

        // Same pause and resume rules for rewarded ads. The buttons that call Show apply their
        // reward at the moment of the call, not from the result states received here.
        HZIncentivizedAd.AdDisplayListener incentivizedListener = delegate (string adState, string adTag)
        {
            if (adState.Equals("show"))
            {
                AudioListener.volume = 0;
                Time.timeScale = 0;
            }
            if (adState.Equals("hide"))
            {
                if (PlayerPrefs.GetInt("Sounds") == 0)
                {
                    AudioListener.volume = 1;
                }
                Time.timeScale = 1;
            }
            if (adState.Equals("failed"))
            {
                if (PlayerPrefs.GetInt("Sounds") == 0)
                {
                    AudioListener.volume = 1;
                }
                Time.timeScale = 1;
            }
            if (adState.Equals("fetch_failed"))
            {
                if (PlayerPrefs.GetInt("Sounds") == 0)
                {
                    AudioListener.volume = 1;
                }
                Time.timeScale = 1;
            }
            if (adState.Equals("audio_starting"))
            {
                AudioListener.volume = 0;
                Time.timeScale = 0;
            }
            if (adState.Equals("audio_finished"))
            {
                if (PlayerPrefs.GetInt("Sounds") == 0)
                {
                    AudioListener.volume = 1;
                }
                Time.timeScale = 1;
            }
            if (adState.Equals("incentivized_result_complete"))
            {
                
            }
            if (adState.Equals("incentivized_result_incomplete"))
            {

            }
        };
        HZIncentivizedAd.SetDisplayListener(incentivizedListener);

    }

    /// <summary>
    /// Counts unlocked characters by probing keys Character1Unlocked through Character20Unlocked; a
    /// missing key reads 0 and is not counted. GameOverCalled compares the result with 20 to decide
    /// whether the gum ball machine is still offered.
    /// </summary>
    void CheckChars()
    {
        CountUnlockedChars = 0;
        Debug.Log("HELLLLLLLLLLOOOOOO!!!!");

        for (int i = 1; i < 21; i++)
        {
            if (PlayerPrefs.GetInt("Character" + i + "Unlocked") == 1)
            {
                CountUnlockedChars++;
            }
        }
    }

    /// <summary>
    /// Statics are not reset by a scene load, so GameManager's run state is set back to its
    /// starting values before reloading.
    /// </summary>
    public void RestartButton()
    {
        GameManager.GameOver = false;
        GameManager.NewSpawnSpeed = 1.2f;
        GameManager.MidWavePassed = false;
        GameManager.growSpeed = 1.2f;
        GameManager.points = 0;
        StartCoroutine(OkRestart());
    }

    /// <summary>
    /// Starts the fade on all three result panels, waits half a second so the fade can play, then
    /// reloads the scene with the level choice and test mode cleared. WaitForSeconds uses scaled
    /// time, so the wait holds while an ad listener has timeScale at 0.
    /// </summary>
    IEnumerator OkRestart()
    {
        LevelPassedPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        GameOverPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        LevelFailedPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        GameManager.WhichLevel = 0;
        GameManager.TestMode = false;
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Same reset as RestartButton, except that it also clears StartGame.
    /// </summary>
    public void RestartToMenu()
    {
        GameManager.GameOver = false;
        GameManager.NewSpawnSpeed = 1.2f;
        GameManager.MidWavePassed = false;
        GameManager.growSpeed = 1.2f;
        GameManager.points = 0;
        GameManager.StartGame = false;
        StartCoroutine(OkRestart());
    }

    /// <summary>
    /// Accepting a continue plays a rewarded ad and reloads the scene at once. Points are left as
    /// they are, and AlreadyContinued blocks another offer.
    /// </summary>
    public void ContinueYesButton()
    {
        HZIncentivizedAd.Show();
        Adcounter = 0;
        GameManager.GameOver = false;
        GameManager.MidWavePassed = false;
        AlreadyContinued = true;
        GameManager.TestMode = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Declining counts toward the forced ad. For example, with Adcounter at 4 this press makes it
    /// 5, shows a video ad if one is loaded and an interstitial otherwise, and returns the count to
    /// 0.
    /// </summary>
    public void ContinueNoButton()
    {
        Adcounter++;

        if (Adcounter >= 5 && PlayerPrefs.GetInt("NoAds") != 1)
        {
            if(HZVideoAd.IsAvailable())
            {
                HZVideoAd.Show();
                Adcounter = 0;
            }
            else
            {
                HZInterstitialAd.Show();
                Adcounter = 0;
            }
        }

        ContinuePanel.GetComponent<FadeCanvasGroup>().enabled = true;
        StartCoroutine(KillContinuePanel());
    }

    /// <summary>
    /// After the continue panel's half-second fade, it swaps in the game-over panel and starts the
    /// coin reward, as GameOverCalled does.
    /// </summary>
    IEnumerator KillContinuePanel()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(FindSpinSetCurrent);
        ContinuePanel.SetActive(false);
        CoinTotal.text = PlayerPrefs.GetInt("CoinTotal").ToString();
        GameOverPanel.SetActive(true);

        // One coin per 4 points, rounded down by integer division, so 23 points gives 5. Below 4
        // points the reward row is hidden, since it would read +0.
        if (GameManager.points != 0 && GameManager.points >= 4)
        {            
            CoinGiven.SetActive(true);
            CoinGivenText.text = "+ " + (GameManager.points / 4);
            CoinsToAddOn = (GameManager.points / 4);            
            // After a 1 s delay, AddOnCoins runs every 0.01 s and credits one coin per call until
            // CoinsToAddOn reaches 0.
            InvokeRepeating("AddOnCoins", 1, 0.01f);
        }
        else
        {
            CoinGiven.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update() {
        GumCounterShow = PlayerPrefs.GetInt("GumCounter");
        FindSpinSetCurrent = GameObject.FindGameObjectWithTag("SpinSet");
        CoinTotalChar.text = PlayerPrefs.GetInt("CoinTotal").ToString();

        // When CheckWinner reports a win, the game-over panel switches from fading in to fading
        // out, and the flag is cleared so this runs once per win.
        if(CheckWinner.CharacterWon)
        {
            GameOverPanel.GetComponent<FadeCanvasGroup>().enabled = false;
            GameOverPanel.GetComponent<FadeCanvasGroupOut>().enabled = true;
            CheckWinner.CharacterWon = false;
        }

        if (GameManager.GameOver == true && CallGameOverOnce == 0)
        {
            CallGameOverOnce = 1;

            // The best shown is the stored value read before the update below, so a new record
            // shows the previous best.
            FinalScoreOver.text = Localise.FinalPoints + ": " + GameManager.points;
            BestScoreOver.text = Localise.Best + ": " + PlayerPrefs.GetInt("BestScore");

            // No continue on a run while the best is still 0, nor in test mode.
            if (PlayerPrefs.GetInt("BestScore") <= 0 || GameManager.TestMode == true)
            {
                NoContinue = true;
            }
            else
            {
                NoContinue = false;
            }

            if (GameManager.points >= PlayerPrefs.GetInt("BestScore"))
            {
                PlayerPrefs.SetInt("BestScore", GameManager.points);
            }

            // Half of the best after the update, by integer division, so a best of 15 gives 7. A
            // new record raises the best to the current points, so a record run always meets this
            // threshold.
            int GetHalfOfCurrentBestScore = PlayerPrefs.GetInt("BestScore") / 2;

            // A continue is offered only when the run reached half the best, continues are
            // allowed, none was used yet, and a rewarded ad is ready to pay for it.
            if (GameManager.points >= GetHalfOfCurrentBestScore && NoContinue == false && AlreadyContinued == false && HZIncentivizedAd.IsAvailable())
            {                
                StartCoroutine(ContinueCalled());
            }                
            else
            {
                // Otherwise the third miss since the last offer still gets an offer outside test
                // mode when an ad is ready: counts 1 and 2 pass, and 3 triggers it.
                NotContinuedCount++;

                if (NotContinuedCount >= 3 && GameManager.TestMode == false && HZIncentivizedAd.IsAvailable())
                {                    
                    StartCoroutine(ContinueCalled());
                }
                else
                {
                    // Test mode ends on the level-failed panel and normal play on the game-over
                    // panel; both first count toward the forced ad.
                    if (GameManager.TestMode == true)
                    {
                        Adcounter++;

                        if (Adcounter >= 5 && PlayerPrefs.GetInt("NoAds") != 1)
                        {
                            if (HZVideoAd.IsAvailable())
                            {
                                HZVideoAd.Show();
                                Adcounter = 0;
                            }
                            else
                            {
                                HZInterstitialAd.Show();
                                Adcounter = 0;
                            }
                        }
                        StartCoroutine(LevelFailedCalled());
                    }                    
                    if (GameManager.TestMode == false)
                    {
                        Adcounter++;

                        if (Adcounter >= 5 && PlayerPrefs.GetInt("NoAds") != 1)
                        {
                            if (HZVideoAd.IsAvailable())
                            {
                                HZVideoAd.Show();
                                Adcounter = 0;
                            }
                            else
                            {
                                HZInterstitialAd.Show();
                                Adcounter = 0;
                            }
                        }
                        StartCoroutine(GameOverCalled());
                    }
                }                
            }
        }

        ScoreText.text = Localise.Points + ": " + GameManager.points;
        
        // Skipping a level needs a rewarded ad, so the button is enabled with a white icon only
        // while one is available, and greyed otherwise.
        if(HZIncentivizedAd.IsAvailable())
        {
            SkipLevelButton.GetComponent<Button>().interactable = true;
            SkipIcon.GetComponent<Image>().color = Color.white;
        }
        else
        {
            SkipLevelButton.GetComponent<Button>().interactable = false;
            SkipIcon.GetComponent<Image>().color = Greyed;
        }
    }

    /// <summary>
    /// Waits 1.2 s after the game ends, then clears AlreadyContinued so the next run may be offered
    /// a continue. It shows the game-over panel with its coin reward and then picks at most one
    /// extra offer.
    /// </summary>
    IEnumerator GameOverCalled()
    {
        yield return new WaitForSeconds(1.2f);

        AlreadyContinued = false;

        CoinTotal.text = PlayerPrefs.GetInt("CoinTotal").ToString();
        GameOverPanel.SetActive(true);
        

        if (GameManager.points != 0 && GameManager.points >= 4)
        {
            CoinGiven.SetActive(true);
            CoinGivenText.text = "+ " + (GameManager.points / 4);
            CoinsToAddOn = (GameManager.points / 4);
            InvokeRepeating("AddOnCoins", 1, 0.01f);
        }
        else
        {
            CoinGiven.SetActive(false);
        }
        // Recount so the offer choice sees characters unlocked since Start.
        CheckChars();
        // FirstLoss 0 means the gum ball machine has not been played yet, so its button is shown.
        // PlayGumBallButton then sets FirstLoss to 1 and GumCounter to 1.
        if (PlayerPrefs.GetInt("FirstLoss") == 0)
        {
            PlayGumBall.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("FirstLoss") == 1 && PlayerPrefs.GetInt("GumCounter") < 10 && HZIncentivizedAd.IsAvailable())
        {
            // Random.Range with int arguments excludes the upper bound, so RandomWatch is 0, 1 or
            // 2, choosing the 50, 100 or 150 coin offer. Each offer raises GumCounter, so after
            // nine offers following a machine play it reaches 10, and the next game over brings
            // the machine back while fewer than 20 characters are unlocked.
            int RandomWatch = Random.Range(0, 3);

            if (RandomWatch == 0)
            {
                Watch50.SetActive(true);
                PlayerPrefs.SetInt("GumCounter", PlayerPrefs.GetInt("GumCounter") + 1);
            }

            if (RandomWatch == 1)
            {
                Watch100.SetActive(true);
                PlayerPrefs.SetInt("GumCounter", PlayerPrefs.GetInt("GumCounter") + 1);
            }

            if (RandomWatch == 2)
            {
                Watch150.SetActive(true);
                PlayerPrefs.SetInt("GumCounter", PlayerPrefs.GetInt("GumCounter") + 1);
            }
            if (RandomWatch == 3)
            {
                Watch50.SetActive(true);
                PlayerPrefs.SetInt("GumCounter", PlayerPrefs.GetInt("GumCounter") + 1);
            }
        }
        else if (PlayerPrefs.GetInt("FirstLoss") == 1 && PlayerPrefs.GetInt("GumCounter") >= 10 && CountUnlockedChars < 20)
        {
            PlayGumBall.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("FirstLoss") == 1 && CountUnlockedChars >= 20 && PlayerPrefs.GetInt("GumCounter") >= 10)
        {
            // With all 20 characters unlocked and the counter at 10 or more, coin offers go on,
            // without the ad-availability check of the earlier branch.
            int RandomWatch = Random.Range(0, 3);

            if (RandomWatch == 0)
            {
                Watch50.SetActive(true);
                PlayerPrefs.SetInt("GumCounter", PlayerPrefs.GetInt("GumCounter") + 1);
            }

            if (RandomWatch == 1)
            {
                Watch100.SetActive(true);
                PlayerPrefs.SetInt("GumCounter", PlayerPrefs.GetInt("GumCounter") + 1);
            }

            if (RandomWatch == 2)
            {
                Watch150.SetActive(true);
                PlayerPrefs.SetInt("GumCounter", PlayerPrefs.GetInt("GumCounter") + 1);
            }
            if (RandomWatch == 3)
            {
                Watch50.SetActive(true);
                PlayerPrefs.SetInt("GumCounter", PlayerPrefs.GetInt("GumCounter") + 1);
            }
        }

        // The spin set is removed only after the panels are set up.
        Destroy(FindSpinSetCurrent);
    }

    /// <summary>
    /// Called repeatedly by InvokeRepeating. Each call with coins left moves one coin into the
    /// saved total, updates the label and plays the coin sound; once the count reaches 0, further
    /// calls do nothing.
    /// </summary>
    void AddOnCoins()
    {
        if (CoinsToAddOn > 0)
        {
            PlayerPrefs.SetInt("CoinTotal", PlayerPrefs.GetInt("CoinTotal") + 1);
            CoinTotal.text = PlayerPrefs.GetInt("CoinTotal").ToString();
            CoinsToAddOn--;
            CoinSound.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Delays the continue panel to match the other end screens and resets the miss count, so the
    /// forced-offer count restarts from 0.
    /// </summary>
    IEnumerator ContinueCalled()
    {
        yield return new WaitForSeconds(1.2f);
        NotContinuedCount = 0;
        ContinuePanel.SetActive(true);
    }

    /// <summary>
    /// Test-mode counterpart of GameOverCalled: no coin reward and no extra offers, just the
    /// level-failed panel after 1.2 s.
    /// </summary>
    IEnumerator LevelFailedCalled()
    {
        yield return new WaitForSeconds(1.2f);

        AlreadyContinued = false;


        LevelFailedPanel.SetActive(true);
        
        Destroy(FindSpinSetCurrent);
    }

    /// <summary>
    /// Fades the level panels; DisbaleLevelFailedPanel then reloads after 0.4 s. WhichLevel is not
    /// changed here, so callers that advance it first (YesIWillSkip, OnToNextLevel) reload with the
    /// new value.
    /// </summary>
    public void RestartThisLevel()
    {
        SkipLevelPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        LevelFailedPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        LevelPassedPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        StartCoroutine(DisbaleLevelFailedPanel());
    }

    /// <summary>
    /// Clears the game-over state and score but, unlike OkRestart, keeps WhichLevel and TestMode.
    /// </summary>
    IEnumerator DisbaleLevelFailedPanel()
    {
        yield return new WaitForSeconds(0.4f);
        LevelFailedPanel.SetActive(false);
        GameManager.GameOver = false;
        GameManager.MidWavePassed = false;
        GameManager.points = 0;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void IWantToSkip()
    {
        LevelFailedPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        StartCoroutine(ShowSkipPanel());
    }

    /// <summary>
    /// Swaps the level-failed panel for the skip confirmation once its 0.4 s fade has played.
    /// </summary>
    IEnumerator ShowSkipPanel()
    {
        yield return new WaitForSeconds(0.4f);
        SkipLevelPanel.SetActive(true);
        LevelFailedPanel.SetActive(false);
    }

    public void DontSkip()
    {
        SkipLevelPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        StartCoroutine(BringBackFailedPanel());
    }

    /// <summary>
    /// The fade components leave the panels transparent, so each one is disabled and its alpha set
    /// back to 1. This lets the failed panel show again now and the skip panel show again later.
    /// </summary>
    IEnumerator BringBackFailedPanel()
    {
        yield return new WaitForSeconds(0.4f);
        SkipLevelPanel.SetActive(false);
        LevelFailedPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        LevelFailedPanel.GetComponent<CanvasGroup>().alpha = 1;
        LevelFailedPanel.SetActive(true);
        SkipLevelPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        SkipLevelPanel.GetComponent<CanvasGroup>().alpha = 1;
    }

    /// <summary>
    /// Skipping plays a rewarded ad, marks the current level as passed under its Level-n-Passed
    /// key, advances WhichLevel and reloads the scene.
    /// </summary>
    public void YesIWillSkip()
    {
        HZIncentivizedAd.Show();


        Adcounter = 0;
        PlayerPrefs.SetInt("Level" + GameManager.WhichLevel + "Passed", 1);
        GameManager.WhichLevel++;
        RestartThisLevel();
    }

    public void OnToNextLevel()
    {
        GameManager.WhichLevel++;
        RestartThisLevel();
    }

    /// <summary>
    /// Stops the game-over panel's fade-out and fades it away instead. It records that the machine
    /// has been played and restarts GumCounter at 1 for the offer cycle in GameOverCalled.
    /// </summary>
    public void PlayGumBallButton()
    {
        GameOverPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        GameOverPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;
        PlayerPrefs.SetInt("FirstLoss", 1);
        PlayerPrefs.SetInt("GumCounter", 1);
        StartCoroutine(GummyBalls());
    }

    /// <summary>
    /// After 0.4 s the machine replaces its button.
    /// </summary>
    IEnumerator GummyBalls()
    {
        yield return new WaitForSeconds(0.4f);
        PlayGumBall.SetActive(false);
        GumBallMachine.SetActive(true);
    }

    /// <summary>
    /// The rewarded ad is shown, and 50 coins start crediting 0.2 s later at one every 0.01 s while
    /// the offer button is hidden. Add100Coins and Add150Coins differ only in the amount and the
    /// button.
    /// </summary>
    public void Add50Coins()
    {
        HZIncentivizedAd.Show();
        Adcounter = 0;
        CoinsToAddOn = 50;
        InvokeRepeating("AddOnCoins", 0.2f, 0.01f);
        Watch50.SetActive(false);
    }

    public void Add100Coins()
    {
        HZIncentivizedAd.Show();
        Adcounter = 0;
        CoinsToAddOn = 100;
        InvokeRepeating("AddOnCoins", 0.2f, 0.01f);
        Watch100.SetActive(false);
    }

    public void Add150Coins()
    {
        HZIncentivizedAd.Show();
        Adcounter = 0;
        CoinsToAddOn = 150;
        InvokeRepeating("AddOnCoins", 0.2f, 0.01f);
        Watch150.SetActive(false);
    }
}

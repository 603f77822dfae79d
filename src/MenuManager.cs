using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;                      //needed to access UI elements (buttons etc.)

public class MenuManager : MonoBehaviour
{
    public GameObject C1, C2, C3, C4, C5;  // defining texts "Coin Cutter" as GameObjects
    public GameObject A1, A2, A3, A4, A5, A6, A7;  // individual letters
    public GameObject PlayButton;          //defining Play button, settings button etc. as GameObjects
    public GameObject SettingsButton;
    public GameObject SoundsButtonMain;
    public GameObject BestScore;
    public GameObject MenuPanel;
    public GameObject ScoreText;
    public GameObject LevelsButton;        // LEVEL SELECT PANEL
    public GameObject LevelSelectPanel;    // LEVEL SELECT PANEL
    public bool SkipMenu;
    public GameObject SettingsPanel;       //SETTINGS PANEL SHOW
    private int canOpen;                   //coroutine
    public GameObject CharactersButton;    //STUFF FOR CHARACTER SELECTION
    public GameObject Cam;
    public GameObject CharSelection;
    public GameObject CharPanel;
    public GameObject GameOverPanelChar;
    public GameObject LevsFailedPanel;
    public GameObject LevsPassedPanel;
    public Sprite SoundsOn;
    public Sprite SoundsOff;
    public Image SoundsImage;              // For the sound button on/off
    private float gap = 0.15f;             // defining a gap in popping up Coin Cutter texts



    // Use this for initialization
    void Start ()
    {
        // NEED THIS LINE SO THAT CHAR 1 IS ACTIVE BY DEFAULT
        if (PlayerPrefs.GetInt("WhichCharacter") == 0)
        {
            // PlayerPrefs.GetInt returns 0 for a key that was never saved, so 0 means no character
            // has been chosen yet; characters are counted from 1.
            PlayerPrefs.SetInt("WhichCharacter", 1);
        }

        //SOUNDS ON BY DEFAULT
        if(PlayerPrefs.GetInt("Sounds") == 0) //if default
        {
            // "Sounds" 0 covers both a missing key and an explicit "on", so a fresh install starts
            // with sound on.
            SoundsImage.sprite = SoundsOn; //sounds on graphic appears
            AudioListener.volume = 1;
        }
        // Only 1 means off; any other stored value leaves the sprite and volume as set in the
        // scene.
        if (PlayerPrefs.GetInt("Sounds") == 1) //if off
        {
            SoundsImage.sprite = SoundsOff; //sounds off graphic appears
            AudioListener.volume = 0;
        }

        // A missing "TutorialDone" key also reads as 0, so first-time players are sent to the
        // tutorial.
        if (PlayerPrefs.GetInt("TutorialDone") == 0) //if tutorial not done
        {
            // LoadScene finishes on the next frame, so the rest of Start still runs in this scene.
            SceneManager.LoadScene("Tutorial");
        }

        // The intro only plays once the tutorial is done and no run is already under way.
        if (!SkipMenu && GameManager.StartGame == false && PlayerPrefs.GetInt("TutorialDone") == 1)
        {
                StartCoroutine(PopUp());      // start popup only if SkipMenu is false (i.e. pressed Don't Keep)
        }

        // GameManager.StartGame is static, so it outlives a scene reload; if it is still true, the
        // menu is skipped and play resumes at once.
        if(SkipMenu || GameManager.StartGame == true) //OR if press Don't Keep
        {
            MenuPanel.SetActive(false);            // MENU DISAPPEARS
            GameManager.StartGame = true;          // GAME STARTS
            // In test mode the score text stays hidden.
            if(GameManager.TestMode == false)      // if not test mode
            {
                ScoreText.SetActive(true);         // score goes back on top left
            }
        }
	}

    //POP UP MENU (RANDOM ONE)//
    IEnumerator PopUp()
    {
        // Twelve letters, each gap 0.15 s, then one more gap: the buttons appear after 13 × 0.15 =
        // 1.95 s.
        yield return new WaitForSeconds(gap);
        C1.SetActive(true);
        yield return new WaitForSeconds(gap);
        C2.SetActive(true);
        yield return new WaitForSeconds(gap);
        C3.SetActive(true);
        yield return new WaitForSeconds(gap);
        C4.SetActive(true);
        yield return new WaitForSeconds(gap);
        C5.SetActive(true);
        yield return new WaitForSeconds(gap);
        A1.SetActive(true);
        yield return new WaitForSeconds(gap);
        A2.SetActive(true);
        yield return new WaitForSeconds(gap);
        A3.SetActive(true);
        yield return new WaitForSeconds(gap);
        A4.SetActive(true);
        yield return new WaitForSeconds(gap);
        A5.SetActive(true);
        yield return new WaitForSeconds(gap);
        A6.SetActive(true);
        yield return new WaitForSeconds(gap);
        A7.SetActive(true);
        yield return new WaitForSeconds(gap);
        PlayButton.SetActive(true);   
        LevelsButton.SetActive(true); //show level select 
        CharactersButton.SetActive(true); //show character select
        // The second row of buttons comes 0.5 s later, at 2.45 s in total.
        yield return new WaitForSeconds(0.5f);
        SettingsButton.SetActive(true);        
        BestScore.SetActive(true);             
        SoundsButtonMain.SetActive(true);
    }


    // Update is called once per frame
    void Update()
    {
        // The text is rebuilt every frame, so a new best score saved elsewhere shows up without a
        // refresh call.
        BestScore.GetComponent<Text>().text = Localise.Best + ": " + PlayerPrefs.GetInt("BestScore").ToString();

        if (Input.GetKeyDown(KeyCode.Return) && GameManager.StartGame == false)    //Press Enter to start
        {
            // Goes through the same path as the Play button, so both trigger identical fades and
            // timing.
            StartGame();    //same method as with the start button.
        }
    }
    public void StartGame()
    {
        MenuPanel.GetComponent<GrowGlow>().enabled = true;
        MenuPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        // WhichLevel is reset to 0 before the run starts.
        GameManager.WhichLevel = 0;
        StartCoroutine(GameStarted());
    }
    IEnumerator GameStarted()
    {
        // This 0.5 s lets the GrowGlow and FadeCanvasGroup effects play before the menu is
        // switched off.
        yield return new WaitForSeconds(0.5f);
        MenuPanel.SetActive(false);            // MENU DISAPPEARS
        GameManager.StartGame = true;          // GAME STARTS
        ScoreText.SetActive(true);               // score goes back on top left
    }

    //LEVELS BUTTON PRESS
    public void LevelsButtonPress()
    {
        //MENU FADEOUT STUFF
        MenuPanel.GetComponent<FadeCanvasGroup>().duration = 0.4f;
        MenuPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        StartCoroutine(DisableMenu());

        //LEVELS FADE IN STUFF
        LevelSelectPanel.GetComponent<FadeCanvasGroup>().minimum = 0;
        LevelSelectPanel.GetComponent<FadeCanvasGroup>().maximum = 1;
        LevelSelectPanel.GetComponent<FadeCanvasGroup>().duration = 0.4f;
        LevelSelectPanel.GetComponent<FadeCanvasGroup>().enabled = true;

        // The panel is activated after its fader is set up, so its first visible frame already
        // uses the new range.
        LevelSelectPanel.SetActive(true);

    }
    public void LevelSelectBackToMenu()
    {
        //LEVELS FADEOUT STUFF
        LevelSelectPanel.GetComponent<FadeCanvasGroup>().minimum = 1;
        LevelSelectPanel.GetComponent<FadeCanvasGroup>().maximum = 0;
        LevelSelectPanel.GetComponent<FadeCanvasGroup>().duration = 0.4f;
        LevelSelectPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        StartCoroutine(DisableLevels());
    }
    IEnumerator DisableLevels()
    {
        // This wait matches the 0.4 s duration set just above, so the panel is hidden only once it
        // is fully faded.
        yield return new WaitForSeconds(0.4f);
        LevelSelectPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        LevelSelectPanel.SetActive(false);

        //MENU FADEIN STUFF
        MenuPanel.GetComponent<FadeCanvasGroup>().minimum = 0;
        MenuPanel.GetComponent<FadeCanvasGroup>().maximum = 1;
        MenuPanel.GetComponent<FadeCanvasGroup>().duration = 0.4f;
        MenuPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        MenuPanel.SetActive(true);
        // Reset must run after the fade in has finished, or it would cut the fade short.
        StartCoroutine(Reset());
    }
    /// <summary>
    /// Puts the menu fader back to 1 to 0 and turns it off. LevelsButtonPress only sets the
    /// duration and enables it, so it relies on this range being in place.
    /// </summary>
    IEnumerator Reset() //So that next time the buttons can be immediately greyed out
    {
        yield return new WaitForSeconds(0.4f);
        MenuPanel.GetComponent<FadeCanvasGroup>().minimum = 1;
        MenuPanel.GetComponent<FadeCanvasGroup>().maximum = 0;
        MenuPanel.GetComponent<FadeCanvasGroup>().duration = 0.4f;
        MenuPanel.GetComponent<FadeCanvasGroup>().enabled = false;
    }
    IEnumerator DisableMenu() //disabling fades after panels go down
    {
        // 0.4 s matches the fade duration set in LevelsButtonPress.
        yield return new WaitForSeconds(0.4f);
        LevelSelectPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        MenuPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        MenuPanel.SetActive(false);
    }
    //SOUNDS BUTTON PRESS - SETTINGS
    public void SoundsButton()
    {
        // The stored value is flipped between 0 (on) and 1 (off). The sprite and listener volume
        // are kept in step with it, so the next Start reads back the same state.
        if(PlayerPrefs.GetInt("Sounds") == 0) //if they were on, turn them off
        {
            PlayerPrefs.SetInt("Sounds", 1);
            SoundsImage.sprite = SoundsOff;
            AudioListener.volume = 0;
        }
        else if (PlayerPrefs.GetInt("Sounds") == 1) //if they were off, turn on
        {
            PlayerPrefs.SetInt("Sounds", 0);
            SoundsImage.sprite = SoundsOn;
            AudioListener.volume = 1;
        }
    }

    //SETTINGS PANEL OPEN STUFF
    public void ShowSettingsPanel()      // open setting panel 
    {
        // canOpen stays 1 from opening until the close tween ends. This blocks a second open while
        // the panel is still fading out.
        if(canOpen == 0)
        {
            canOpen = 1;
            SettingsPanel.GetComponent<FadeCanvasGroup>().enabled = true;
            // Only one of the two faders may be enabled at a time, or they would pull alpha in
            // opposite directions.
            SettingsPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;
            SettingsPanel.SetActive(true);       //Panel appears
        }
    }
    public void CloseSettingsPanel()     // close button                      
    {
        SettingsPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        SettingsPanel.GetComponent<FadeCanvasGroupOut>().enabled = true;
        StartCoroutine(SettingsPanelisClosed());
    }
    IEnumerator SettingsPanelisClosed()
    {
        // 0.45 s is a little longer than the close tween, so the panel is only deactivated after
        // it has fully faded.
        yield return new WaitForSeconds(0.45f);
        SettingsPanel.SetActive(false);   //Panel disappears only after 0.45 seconds (end of tween)
        // Opening is allowed again only after the panel is really gone.
        canOpen = 0;
    }

    //SETTINGS SHIT END

    // START OF CHARACTER SELECTION SHIT

    public void CharacterSelection()
    {
        // The four branches cover different GameOver/TestMode/MidWavePassed combinations, and at
        // most one of them runs. When MidWavePassed is true and GameOver is false, none of them
        // runs and the button does nothing.
        if (GameManager.GameOver == false && GameManager.MidWavePassed == false && GameManager.TestMode == false)    //if the game is not over
        {
            //MENU PANEL FADES OUT
            MenuPanel.GetComponent<FadeCanvasGroup>().enabled = false;
            MenuPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;
            //CHARACTER PANEL FADES IN
            CharPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;
            CharPanel.GetComponent<FadeCanvasGroup>().enabled = false;
            // WHEN CLICKED, I SET THINGS ON FADING, AND ACTIVE
            StartCoroutine(PrepCharStuff());
        }
        
        if (GameManager.GameOver && GameManager.TestMode == false)  //If game over AND it's not a test run, just G.O.
        {
            //GAME OVER KEEP FADES OUT
            GameOverPanelChar.GetComponent<FadeCanvasGroup>().enabled = false;
            GameOverPanelChar.GetComponent<FadeCanvasGroupOut>().enabled = false;
            //CHARACTER PANEL FADES IN
            CharPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;
            CharPanel.GetComponent<FadeCanvasGroup>().enabled = false;
            // WHEN CLICKED, I SET THINGS ON FADING, AND ACTIVE
            StartCoroutine(PrepCharStuffOver());
        }

        //AFTER TESTING
        if (GameManager.GameOver && GameManager.TestMode && GameManager.MidWavePassed == false)  //If instant fail levels
        {
            //LEVELS INSTANT FAIL KEEP FADES OUT
            LevsFailedPanel.GetComponent<FadeCanvasGroup>().enabled = false;
            LevsFailedPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;
            //CHARACTER PANEL FADES IN
            CharPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;
            CharPanel.GetComponent<FadeCanvasGroup>().enabled = false;
            // WHEN CLICKED, I SET THINGS ON FADING, AND ACTIVE
            StartCoroutine(PrepCharStuffLevsOver());
        }

        if (GameManager.TestMode && GameManager.GameOver == false && GameManager.MidWavePassed == false) //if level passed
        {
            //SUCCESS PANEL FADES OUT
            LevsPassedPanel.GetComponent<FadeCanvasGroup>().enabled = false;
            LevsPassedPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;
            //CHARACTER PANEL FADES IN
            CharPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;
            CharPanel.GetComponent<FadeCanvasGroup>().enabled = false;
            // WHEN CLICKED, I SET THINGS ON FADING, AND ACTIVE
            StartCoroutine(PrepCharStuffLevsPassed());
        }
    }

    IEnumerator PrepCharStuff()
    {

        // The panel being left fades for 0.4 s before the character panel takes over.
        MenuPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        yield return new WaitForSeconds(0.4f);
        MenuPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        CharPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        // The fade in is only started after the previous panel's fader has been stopped, so the
        // two never overlap.
        CharPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;

        //ACTIVE SET
        CharPanel.SetActive(true);
        // Cam and CharSelection are turned on together with the panel, so the character preview
        // appears as it fades in.
        Cam.SetActive(true);
        CharSelection.SetActive(true);

        // After a second 0.4 s both faders are turned off, leaving the panel at rest. A later
        // close can then enable FadeCanvasGroupOut without a conflict.
        yield return new WaitForSeconds(0.4f);
        CharPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        CharPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;
    }

    IEnumerator PrepCharStuffOver()
    {

        GameOverPanelChar.GetComponent<FadeCanvasGroup>().enabled = true;
        yield return new WaitForSeconds(0.4f);
        GameOverPanelChar.GetComponent<FadeCanvasGroup>().enabled = false;
        CharPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        CharPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;

        //ACTIVE SET
        CharPanel.SetActive(true);
        Cam.SetActive(true);
        CharSelection.SetActive(true);

        yield return new WaitForSeconds(0.4f);
        CharPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        CharPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;
    }

    IEnumerator PrepCharStuffLevsOver()
    {

        LevsFailedPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        yield return new WaitForSeconds(0.4f);
        LevsFailedPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        CharPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        CharPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;

        //ACTIVE SET
        CharPanel.SetActive(true);
        Cam.SetActive(true);
        CharSelection.SetActive(true);

        yield return new WaitForSeconds(0.4f);
        CharPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        CharPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;
    }

    IEnumerator PrepCharStuffLevsPassed()
    {

        LevsPassedPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        yield return new WaitForSeconds(0.4f);
        LevsPassedPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        CharPanel.GetComponent<FadeCanvasGroup>().enabled = true;
        CharPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;

        //ACTIVE SET
        CharPanel.SetActive(true);
        Cam.SetActive(true);
        CharSelection.SetActive(true);

        yield return new WaitForSeconds(0.4f);
        CharPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        CharPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;
    }

    public void TurnOffCharSelect()
    {
        // Same conditions as CharacterSelection, so closing returns to whichever panel it was
        // opened from.
        if (GameManager.GameOver == false && GameManager.MidWavePassed == false && GameManager.TestMode == false)
        {
            //CHARACTER PANEL FADES OUT
            CharPanel.GetComponent<FadeCanvasGroup>().enabled = false;
            CharPanel.GetComponent<FadeCanvasGroupOut>().enabled = true;
            // CharSelection is hidden at once, while CharPanel stays active until its 0.4 s fade
            // ends.
            CharSelection.SetActive(false);
            //REACTIVATING MENU PANEL AFTER DELAY
            StartCoroutine(ResetCharStuff());
           
        }

        if (GameManager.GameOver && GameManager.TestMode == false)  //If game over AND it's not a test run, just G.O.
        {
            //CHARACTER PANEL FADES OUT
            CharPanel.GetComponent<FadeCanvasGroup>().enabled = false;
            CharPanel.GetComponent<FadeCanvasGroupOut>().enabled = true;
            CharSelection.SetActive(false);
            //REACTIVATING G.O. PANEL AFTER DELAY
            StartCoroutine(ResetCharStuffOver());

        }

        //AFTER TESTING
        if (GameManager.GameOver && GameManager.TestMode && GameManager.MidWavePassed == false)  //If instant fail levels
        {
            //CHARACTER PANEL FADES OUT
            CharPanel.GetComponent<FadeCanvasGroup>().enabled = false;
            CharPanel.GetComponent<FadeCanvasGroupOut>().enabled = true;
            CharSelection.SetActive(false);
            //REACTIVATING INST. FAIL PANEL AFTER DELAY
            StartCoroutine(ResetCharStuffLevsOver());

        }

        if (GameManager.TestMode && GameManager.MidWavePassed == false && GameManager.GameOver == false)  //if level passed
        {
            //CHARACTER PANEL FADES OUT
            CharPanel.GetComponent<FadeCanvasGroup>().enabled = false;
            CharPanel.GetComponent<FadeCanvasGroupOut>().enabled = true;
            CharSelection.SetActive(false);
            //REACTIVATING SUCCESS PANEL AFTER DELAY
            StartCoroutine(ResetCharStuffLevsPassed());

        }
        //END OF TESTING
    }

    //REACTIVATING MENU PANEL AFTER DELAY
    IEnumerator ResetCharStuff()
    {
        yield return new WaitForSeconds(0.4f);
        // Alpha is forced to 0 before FadeCanvasGroupOut is enabled, so the returning panel starts
        // its fade from invisible.
        MenuPanel.GetComponent<CanvasGroup>().alpha = 0;
        MenuPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        MenuPanel.GetComponent<FadeCanvasGroupOut>().enabled = true;
        // CharPanel is deactivated only after its own 0.4 s fade out has had time to run.
        CharPanel.SetActive(false);            

        yield return new WaitForSeconds(0.4f);
        MenuPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        MenuPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;
        // Cam stays on until the returning panel has finished its fade; both faders are off again
        // so the next open starts clean.
        Cam.SetActive(false);
    }
    //REACTIVATING G.O. PANEL AFTER DELAY
    IEnumerator ResetCharStuffOver()
    {
        yield return new WaitForSeconds(0.4f);
        GameOverPanelChar.GetComponent<CanvasGroup>().alpha = 0;
        GameOverPanelChar.GetComponent<FadeCanvasGroup>().enabled = false;
        GameOverPanelChar.GetComponent<FadeCanvasGroupOut>().enabled = true;
        CharPanel.SetActive(false);

        yield return new WaitForSeconds(0.4f);
        GameOverPanelChar.GetComponent<FadeCanvasGroup>().enabled = false;
        GameOverPanelChar.GetComponent<FadeCanvasGroupOut>().enabled = false;
        Cam.SetActive(false);
    }

    IEnumerator ResetCharStuffLevsOver()
    {
        yield return new WaitForSeconds(0.4f);
        LevsFailedPanel.GetComponent<CanvasGroup>().alpha = 0;
        LevsFailedPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        LevsFailedPanel.GetComponent<FadeCanvasGroupOut>().enabled = true;
        CharPanel.SetActive(false);

        yield return new WaitForSeconds(0.4f);
        LevsFailedPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        LevsFailedPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;
        Cam.SetActive(false);
    }
    IEnumerator ResetCharStuffLevsPassed()
    {
        yield return new WaitForSeconds(0.4f);
        LevsPassedPanel.GetComponent<CanvasGroup>().alpha = 0;
        LevsPassedPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        LevsPassedPanel.GetComponent<FadeCanvasGroupOut>().enabled = true;
        CharPanel.SetActive(false);

        yield return new WaitForSeconds(0.4f);
        LevsPassedPanel.GetComponent<FadeCanvasGroup>().enabled = false;
        LevsPassedPanel.GetComponent<FadeCanvasGroupOut>().enabled = false;
        Cam.SetActive(false);
    }


}

using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// One level-select button; its GameObject name must be the level number as digits, since Start,
/// StartThisLevel and DisableLevels all parse it and throw on anything else.
/// </summary>
public class LevelButton : MonoBehaviour {

	public Text LevelNumberText;

	public Color White;
	public Color Green;
	public Color Fade;

	public GameObject LevelSelectPanel;
	public GameObject Canvas;

	public int PreviousLevel;

	void Start () {
		// Level N unlocks when level N-1 is passed, e.g. a button named "3" checks "Level2Passed".
		PreviousLevel = (int.Parse (gameObject.name) - 1);

		// first level is always unlocked
		if (PlayerPrefs.GetInt("Level0Passed") == 0) {
			// Writing "Level0Passed" = 1 is what makes button "1" playable on a fresh install,
			// because its previous level is 0.
			PlayerPrefs.SetInt ("Level0Passed", 1);
		}

		// if previous level is not complete then set this button not interactable
		if (PlayerPrefs.GetInt("Level" + PreviousLevel + "Passed") == 0) {

			// set interctable false - locked off because previous level not been complete
			gameObject.GetComponent<Button>().interactable = false;

		} 


		// if previous level is complete then set this button interactable
		if (PlayerPrefs.GetInt("Level" + PreviousLevel + "Passed") == 1) {
			
			// set this level unlocked - previous level been beat
			gameObject.GetComponent<Button>().interactable = true;

		}

		//if level passed - colour the levels green to indicate player has passed them
		if (PlayerPrefs.GetInt("Level" + (int.Parse (gameObject.name)) + "Passed") == 1) {

			// change the button backgraound to green - level been beat previously
			gameObject.GetComponent<Image>().color = Green;
			// Runs before the faded check below, so a passed level that is locked would still end
			// up faded.
			LevelNumberText.color = Green;
		}
			
		//set the text on the button - to read what level you can select
		LevelNumberText.text = (gameObject.name);


		// if button not interactable then set colour of text faded
		if (gameObject.GetComponent<Button>().interactable == false) {
			// Must come after the interactable checks above, because it reads the result they set.
			LevelNumberText.color = Fade;
		}
			

	}


	// on button press to start this level
	public void StartThisLevel() {

		// store which level is being played
		GameManager.WhichLevel = int.Parse (gameObject.name);

		// fade out the level select panel
		LevelSelectPanel.GetComponent<FadeCanvasGroup>().minimum = 1;
		// Runs the fade from full to clear; the 0.4 s here must match the wait in DisableLevels or
		// the panel is hidden before or after the fade ends.
		LevelSelectPanel.GetComponent<FadeCanvasGroup> ().maximum = 0;
		LevelSelectPanel.GetComponent<FadeCanvasGroup> ().duration = 0.4f;
		LevelSelectPanel.GetComponent<FadeCanvasGroup> ().enabled = true;

		// disable the button presses whilst the fade out is occuring
		StartCoroutine(DisableLevels());

	}

	// called by the above function - sets test mode to true so the game manager
	// starts the spinner set and mid wave set picked for this level, then waits
	// for the fade to finish, hides the panel and starts the level


	IEnumerator DisableLevels() {
			
		// enable test mode
		GameManager.TestMode = true;

		// set the spinner set and mid wave set as set in the gamemanager inspector
		Canvas.GetComponent<GameManager>().TestSpinSet = Canvas.GetComponent<GameManager>().SpinnerSets[int.Parse(gameObject.name) - 1];
		// Button "1" reads index 0, so SpinnerSets and MidWaveSets need at least as many entries
		// as the highest button number.
		Canvas.GetComponent<GameManager>().TestMidWaveSet = Canvas.GetComponent<GameManager>().MidWaveSets[int.Parse(gameObject.name) - 1];

		// wait for fade to finish then
		yield return new WaitForSeconds(0.4f);

		// disable the panel and start level
		LevelSelectPanel.GetComponent<FadeCanvasGroup>().enabled = false;
		// Hiding the panel after the wait keeps its buttons from taking presses during the fade.
		LevelSelectPanel.SetActive (false);
		// Set last, once the test sets and TestMode are already in place for the GameManager to
		// read.
		GameManager.StartGame = true;


	}


}

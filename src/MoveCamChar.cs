/*
 * Runs a swipe-driven character picker with twenty slots 4 units apart along x, from 0 for
 * character 1 to -76 for character 20, and the Player object moving between them. OnEnable puts
 * Player on the slot of the stored choice. Update then follows the finger while swiping and
 * otherwise slides Player toward closestObject. It also derives CharNumber from the slot Player
 * rests on and shows the select, selected or buy controls for that character. SelectThisChar and
 * CoinBuyhisChar write the choice, unlocks and coin total back to PlayerPrefs, which holds all
 * state shared with other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveCamChar : MonoBehaviour {

	public GameObject Player;
	public float GetStartX;
	public float NewX;
	public float PlayerX;
	public Vector3 [] LockPoints;
	public bool swiping;
	public GameObject Canvas;
	/// <summary>
	/// Resting point Player slides back to whenever no swipe is in progress; this class assigns it
	/// only in OnEnable.
	/// </summary>
	public Vector3 closestObject;
	/// <summary>
	/// Character shown at the current slot, 1 to 20; it keeps its last value while Player is
	/// between slots.
	/// </summary>
	public int CharNumber;
	public GameObject SelectButton;
	public Text SelectText;
	public GameObject BuyWithCoins;
	/// <summary>
	/// Indexed directly by CharNumber (1 to 20), and indices 0 to 20 are all switched off below, so
	/// the array needs at least 21 entries.
	/// </summary>
	public GameObject [] BuyButtons;
	public Color CoinFade;
	public Color TextFade;
	public Text BuyWithCoinsText;
	public Image CoinImage;
	public Color CoinFadeNormal;
	public Color TextFadeNormal;
	public Color SelectedColor;
	public GameObject BuySounds;
	public GameObject SelectSound;

	/// <summary>
	/// Clears any swipe left over from before the object was disabled, so Update starts by easing
	/// toward the stored slot.
	/// </summary>
	void OnEnable ()
	{
		swiping = false; 
	
		// Slot n sits at x = -4*(n-1), so a stored 3 puts Player and closestObject at x -8. A
		// missing or out-of-range key reads as 0 or matches no branch, leaving Player and
		// closestObject unchanged.
		if (PlayerPrefs.GetInt ("WhichCharacter") == 1) {
			closestObject = new Vector3 (0f, 0f, 1f);
			Player.transform.position = new Vector3 (0f, 0f, 1f);
			CharNumber = 1;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 2) {
			closestObject = new Vector3 (-4f, 0f, 1f);
			Player.transform.position = new Vector3 (-4f, 0f, 1f);
			CharNumber = 2;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 3) {
			closestObject = new Vector3 (-8f, 0f, 1f);
			Player.transform.position = new Vector3 (-8f, 0f, 1f);
			CharNumber = 3;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 4) {
			closestObject = new Vector3 (-12f, 0f, 1f);
			Player.transform.position = new Vector3 (-12f, 0f, 1f);
			CharNumber = 4;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 5) {
			closestObject = new Vector3 (-16f, 0f, 1f);
			Player.transform.position = new Vector3 (-16f, 0f, 1f);
			CharNumber = 5;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 6) {
			closestObject = new Vector3 (-20f, 0f, 1f);
			Player.transform.position = new Vector3 (-20f, 0f, 1f);
			CharNumber = 6;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 7) {
			closestObject = new Vector3 (-24f, 0f, 1f);
			Player.transform.position = new Vector3 (-24f, 0f, 1f);
			CharNumber = 7;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 8) {
			closestObject = new Vector3 (-28f, 0f, 1f);
			Player.transform.position = new Vector3 (-28f, 0f, 1f);
			CharNumber = 8;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 9) {
			closestObject = new Vector3 (-32f, 0f, 1f);
			Player.transform.position = new Vector3 (-32f, 0f, 1f);
			CharNumber = 9;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 10) {
			closestObject = new Vector3 (-36f, 0f, 1f);
			Player.transform.position = new Vector3 (-36f, 0f, 1f);
			CharNumber = 10;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 11) {
			closestObject = new Vector3 (-40f, 0f, 1f);
			Player.transform.position = new Vector3 (-40f, 0f, 1f);
			CharNumber = 11;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 12) {
			closestObject = new Vector3 (-44f, 0f, 1f);
			Player.transform.position = new Vector3 (-44f, 0f, 1f);
			CharNumber = 12;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 13) {
			closestObject = new Vector3 (-48f, 0f, 1f);
			Player.transform.position = new Vector3 (-48f, 0f, 1f);
			CharNumber = 13;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 14) {
			closestObject = new Vector3 (-52f, 0f, 1f);
			Player.transform.position = new Vector3 (-52f, 0f, 1f);
			CharNumber = 14;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 15) {
			closestObject = new Vector3 (-56f, 0f, 1f);
			Player.transform.position = new Vector3 (-56f, 0f, 1f);
			CharNumber = 15;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 16) {
			closestObject = new Vector3 (-60f, 0f, 1f);
			Player.transform.position = new Vector3 (-60f, 0f, 1f);
			CharNumber = 16;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 17) {
			closestObject = new Vector3 (-64f, 0f, 1f);
			Player.transform.position = new Vector3 (-64f, 0f, 1f);
			CharNumber = 17;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 18) {
			closestObject = new Vector3 (-68f, 0f, 1f);
			Player.transform.position = new Vector3 (-68f, 0f, 1f);
			CharNumber = 18;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 19) {
			closestObject = new Vector3 (-72f, 0f, 1f);
			Player.transform.position = new Vector3 (-72f, 0f, 1f);
			CharNumber = 19;
		}

		if (PlayerPrefs.GetInt ("WhichCharacter") == 20) {
			closestObject = new Vector3 (-76f, 0f, 1f);
			Player.transform.position = new Vector3 (-76f, 0f, 1f);
			CharNumber = 20;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Outside a swipe, Player moves at most 10 units per second toward closestObject, so
		// snapping back from 8 units away takes about 0.8 s.
		if (!swiping) 
		{
			float step = 10 * Time.deltaTime;
			Player.transform.position = Vector3.MoveTowards (Player.transform.position, closestObject, step);
		}
	
		// Keeps Player between the last slot (-76) and the first (0) whatever the drag distance.
		if (Player.transform.position.x <= -76)
		{
			Player.transform.position = new Vector3 (-76, Player.transform.position.y, Player.transform.position.z);
		}

		if (Player.transform.position.x >= 0)
		{
			Player.transform.position = new Vector3 (0f, Player.transform.position.y, Player.transform.position.z);
		}
		
		// Captures the start of the drag: the pointer x and Player's x at that moment anchor every
		// later move.
		if (Input.touchCount > 0) 
		{
			if (Input.GetTouch (0).phase == TouchPhase.Began) 
			{
				// Reads the pointer from Input.mousePosition, not from the touch itself.
				GetStartX = Input.mousePosition.x;
				PlayerX = Player.transform.position.x;
			}
		}
		
		if (Input.touchCount > 0) 
		{
			if (Input.GetTouch (0).phase == TouchPhase.Moved) 
			{
				swiping = true;
				// Pointer pixels map to world units at 100:1: dragging 200 pixels right makes NewX
				// -200 and moves Player 2 units toward +x from where it started.
				NewX = GetStartX - Input.mousePosition.x;
				Player.transform.position = new Vector3 (PlayerX - NewX / 100, Player.transform.position.y, Player.transform.position.z);
			}
		}
		
		// Ending the swipe hands Player back to the MoveTowards easing at the top of Update.
		if (Input.GetMouseButtonUp (0)) 
		{
			swiping = false;
		}
		
		// Vector3 equality in Unity allows only a tiny tolerance, so CharNumber changes only once
		// Player has settled on a slot, never mid-drag.
		if (Player.transform.position == new Vector3 (0f, 0f, 1f))
		{
			CharNumber = 1;
		}
		
		if (Player.transform.position == new Vector3 (-4f, 0f, 1f))
		{
			CharNumber = 2;
		}
		
		if (Player.transform.position == new Vector3 (-8f, 0f, 1f))
		{
			CharNumber = 3;
		}
		
		if (Player.transform.position == new Vector3 (-12f, 0f, 1f))
		{
			CharNumber = 4;
		}
		
		if (Player.transform.position == new Vector3 (-16f, 0f, 1f))
		{
			CharNumber = 5;
		}
		
		if (Player.transform.position == new Vector3 (-20f, 0f, 1f))
		{
			CharNumber = 6;
		}
		
		if (Player.transform.position == new Vector3 (-24f, 0f, 1f))
		{
			CharNumber = 7;
		}
		
		if (Player.transform.position == new Vector3 (-28f, 0f, 1f))
		{
			CharNumber = 8;
		}
		
		if (Player.transform.position == new Vector3 (-32f, 0f, 1f))
		{
			CharNumber = 9;
		}
		
		if (Player.transform.position == new Vector3 (-36f, 0f, 1f))
		{
			CharNumber = 10;
		}
		
		if (Player.transform.position == new Vector3 (-40f, 0f, 1f))
		{
			CharNumber = 11;
		}
		
		if (Player.transform.position == new Vector3 (-44f, 0f, 1f))
		{
			CharNumber = 12;
		}
		
		if (Player.transform.position == new Vector3 (-48f, 0f, 1f))
		{
			CharNumber = 13;
		}
		
		if (Player.transform.position == new Vector3 (-52f, 0f, 1f))
		{
			CharNumber = 14;
		}
		
		if (Player.transform.position == new Vector3 (-56f, 0f, 1f))
		{
			CharNumber = 15;
		}
		
		if (Player.transform.position == new Vector3 (-60f, 0f, 1f))
		{
			CharNumber = 16;
		}
		
		if (Player.transform.position == new Vector3 (-64f, 0f, 1f))
		{
			CharNumber = 17;
		}
		
		if (Player.transform.position == new Vector3 (-68f, 0f, 1f))
		{
			CharNumber = 18;
		}
		
		if (Player.transform.position == new Vector3 (-72f, 0f, 1f))
		{
			CharNumber = 19;
		}
		
		if (Player.transform.position == new Vector3 (-76f, 0f, 1f))
		{
			CharNumber = 20;
		}

		// Every purchase and select control is hidden for the whole drag.
		if (swiping)
		{
			SelectButton.SetActive (false);
			BuyWithCoins.SetActive (false);
			BuyButtons [0].SetActive (false);
			BuyButtons [1].SetActive (false);
			BuyButtons [2].SetActive (false);
			BuyButtons [3].SetActive (false);
			BuyButtons [4].SetActive (false);
			BuyButtons [5].SetActive (false);
			BuyButtons [6].SetActive (false);
			BuyButtons [7].SetActive (false);
			BuyButtons [8].SetActive (false);
			BuyButtons [9].SetActive (false);
			BuyButtons [10].SetActive (false);
			BuyButtons [11].SetActive (false);
			BuyButtons [12].SetActive (false);
			BuyButtons [13].SetActive (false);
			BuyButtons [14].SetActive (false);
			BuyButtons [15].SetActive (false);
			BuyButtons [16].SetActive (false);
			BuyButtons [17].SetActive (false);
			BuyButtons [18].SetActive (false);
			BuyButtons [19].SetActive (false);
			BuyButtons [20].SetActive (false);
			BuyWithCoins.SetActive (false);
		}
		
		if (!swiping)
		{
			// The controls are refreshed only when Player rests exactly on one of the twenty
			// slots, so nothing changes while it is still easing back.
			if (Player.transform.position == new Vector3 (0f, 0f, 1f) || Player.transform.position == new Vector3 (-4f, 0f, 1f) ||
			    Player.transform.position == new Vector3 (-8f, 0f, 1f) || Player.transform.position == new Vector3 (-12f, 0f, 1f) ||
			    Player.transform.position == new Vector3 (-16f, 0f, 1f) ||
			    Player.transform.position == new Vector3 (-20f, 0f, 1f) || Player.transform.position == new Vector3 (-24f, 0f, 1f) ||
			    Player.transform.position == new Vector3 (-28f, 0f, 1f) || Player.transform.position == new Vector3 (-32f, 0f, 1f) ||
			    Player.transform.position == new Vector3 (-36f, 0f, 1f) || Player.transform.position == new Vector3 (-40f, 0f, 1f) ||
			    Player.transform.position == new Vector3 (-44f, 0f, 1f) || Player.transform.position == new Vector3 (-48f, 0f, 1f) ||
			    Player.transform.position == new Vector3 (-52f, 0f, 1f) || Player.transform.position == new Vector3 (-56f, 0f, 1f) ||
			    Player.transform.position == new Vector3 (-60f, 0f, 1f) || Player.transform.position == new Vector3 (-64f, 0f, 1f) ||
			    Player.transform.position == new Vector3 (-68f, 0f, 1f) ||
			    Player.transform.position == new Vector3 (-72f, 0f, 1f) || Player.transform.position == new Vector3 (-76f, 0f, 1f))
			{
				// Keys are built as "Character" + number + "Unlocked", such as Character3Unlocked;
				// a missing key reads 0 and counts as locked.
				if (PlayerPrefs.GetInt ("Character" + CharNumber + "Unlocked") == 1 && PlayerPrefs.GetInt ("WhichCharacter") != CharNumber)
				{
					// Unlocked but not the current choice: hides the buy controls and offers a
					// white "Select" button.
					BuyWithCoins.SetActive (false);
					BuyButtons [0].SetActive (false);
					BuyButtons [1].SetActive (false);
					BuyButtons [2].SetActive (false);
					BuyButtons [3].SetActive (false);
					BuyButtons [4].SetActive (false);
					BuyButtons [5].SetActive (false);
					BuyButtons [6].SetActive (false);
					BuyButtons [7].SetActive (false);
					BuyButtons [8].SetActive (false);
					BuyButtons [9].SetActive (false);
					BuyButtons [10].SetActive (false);
					BuyButtons [11].SetActive (false);
					BuyButtons [12].SetActive (false);
					BuyButtons [13].SetActive (false);
					BuyButtons [14].SetActive (false);
					BuyButtons [15].SetActive (false);
					BuyButtons [16].SetActive (false);
					BuyButtons [17].SetActive (false);
					BuyButtons [18].SetActive (false);
					BuyButtons [19].SetActive (false);
					BuyButtons [20].SetActive (false);
					BuyWithCoins.SetActive (false);
					SelectButton.SetActive (true);
					SelectText.text = "Select";
					SelectText.color = Color.white;
				}
				
				// Unlocked and already chosen: shows the same button as "Selected" in
				// SelectedColor, with the buy controls hidden.
				if (PlayerPrefs.GetInt ("Character" + CharNumber + "Unlocked") == 1 && PlayerPrefs.GetInt ("WhichCharacter") == CharNumber)
				{
					BuyButtons [0].SetActive (false);
					BuyButtons [1].SetActive (false);
					BuyButtons [2].SetActive (false);
					BuyButtons [3].SetActive (false);
					BuyButtons [4].SetActive (false);
					BuyButtons [5].SetActive (false);
					BuyButtons [6].SetActive (false);
					BuyButtons [7].SetActive (false);
					BuyButtons [8].SetActive (false);
					BuyButtons [9].SetActive (false);
					BuyButtons [10].SetActive (false);
					BuyButtons [11].SetActive (false);
					BuyButtons [12].SetActive (false);
					BuyButtons [13].SetActive (false);
					BuyButtons [14].SetActive (false);
					BuyButtons [15].SetActive (false);
					BuyButtons [16].SetActive (false);
					BuyButtons [17].SetActive (false);
					BuyButtons [18].SetActive (false);
					BuyButtons [19].SetActive (false);
					BuyButtons [20].SetActive (false);
					BuyWithCoins.SetActive (false);
					SelectButton.SetActive (true);
					SelectText.text = "Selected";
					SelectText.color = SelectedColor;
				}
				
				// Locked: shows the coin purchase and only this character's buy button, hiding
				// select. A locked character that is also the stored choice matches none of the
				// three branches and leaves the controls as they were.
				if (PlayerPrefs.GetInt ("Character" + CharNumber + "Unlocked") == 0 && PlayerPrefs.GetInt ("WhichCharacter") != CharNumber)
				{
					BuyWithCoins.SetActive (true);
					// Enables only the current character's button; the others stay off from
					// earlier branches or the swipe.
					BuyButtons [CharNumber].SetActive (true);
					SelectButton.SetActive (false);
				}
			}
		}
	
	
		// Below the 500-coin price the coin purchase button is made non-interactable and drawn in
		// the faded colours; this check runs every frame, whatever the swipe state.
		if (PlayerPrefs.GetInt ("CoinTotal") < 500) 
		{
			BuyWithCoins.GetComponent<Button> ().interactable = false;
			BuyWithCoinsText.color = TextFade;
			CoinImage.color = CoinFade;
		}
		
		// At 500 or more the button becomes clickable again and returns to its normal colours.
		if (PlayerPrefs.GetInt ("CoinTotal") >= 500) 	
		{
			BuyWithCoins.GetComponent<Button> ().interactable = true;
			BuyWithCoinsText.color = TextFadeNormal;
			CoinImage.color = CoinFadeNormal;
		}
	}

	/// <summary>
	/// Stores the character at the current slot as the choice; on the next frame Update sees the
	/// match and switches the button to "Selected".
	/// </summary>
	public void SelectThisChar ()
	{
		PlayerPrefs.SetInt ("WhichCharacter", CharNumber);
		SelectSound.GetComponent<AudioSource> ().Play ();
	}

	/// <summary>
	/// Unlocks and selects the current character in one step, then charges the 500-coin price. The
	/// coin check happens only through the button's interactable state set in Update.
	/// </summary>
	public void CoinBuyhisChar ()
	{
		PlayerPrefs.SetInt ("Character" + CharNumber + "Unlocked", 1);
		PlayerPrefs.SetInt ("WhichCharacter", CharNumber);
		// With 620 coins stored, the new total is 120.
		int coins = PlayerPrefs.GetInt ("CoinTotal");
		PlayerPrefs.SetInt ("CoinTotal", coins - 500);
		BuySounds.GetComponent<AudioSource> ().Play ();
	}
}

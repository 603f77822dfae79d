/*
 * Runs a character shop of 20 slots laid out along the camera's x axis, keeping ownership,
 * selection and coins in PlayerPrefs. PressLeft and PressRight step CurrentPosition, set a target
 * 9 units away and start Transition, which slides the camera there and clears CamMoving when it
 * arrives. While CamMoving is true, Update hides the shop buttons every frame. Once it is false,
 * Update sets the slot's price and calls ButtonChecks, which shows Select or Buy and the slot's
 * IAP button from the stored keys. Purchase, unlock and reward methods only write PlayerPrefs, so
 * their effect appears on the next Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharSelectController : MonoBehaviour {


	public Text CostText;
	/// <summary>
	/// Price of the slot in view, rewritten by Update every still frame: 0 for slot 1 and 500 for
	/// slots 2 to 20. PurchaseThisCharacter subtracts it, and ButtonChecks compares it with the
	/// coin total.
	/// </summary>
	int PayHowMuch;

	public GameObject SelectButton;
	public GameObject BuyButton;

	public Button LeftButton;
	public Button RightButton;
	public static bool FlashGetCoins = true;



	/// <summary>
	/// Slot shown, kept in 1 to 20 by PressLeft and PressRight. It also builds the PlayerPrefs keys
	/// "Character" + N and indexes ActualCubes, so that array needs at least 21 entries.
	/// </summary>
	public int CurrentPosition = 1;
	public Color NormalFont;
	public Color FadeFont;

	public GameObject TheCamera;
	/// <summary>
	/// True from an arrow press until Transition reaches the target. While it is set, Update hides
	/// the shop buttons and leaves the arrows disabled.
	/// </summary>
	public bool CamMoving;
	/// <summary>
	/// Seconds the camera slide takes at a time scale of 1. ResetButtons waits the same time before
	/// it restores the button alpha.
	/// </summary>
	public float transitionDuration = 2.5f;
	public Text BuyText;
	public Text EarnText;
	public Text SelectText;
	public GameObject CostSetText;
	public GameObject CostAmount;

	public Color SelectedCol;
	public Color SelectCol;

	/// <summary>
	/// Destination of the camera slide. Each press sets its local position 9 units from the
	/// camera's local x, and Transition reads its world position.
	/// </summary>
	public Transform target;

	public Text TotalCoinsinPot;

	public Color NoAlpha;
	public Color AlphaOn;

	public GameObject BuySound;

	public GameObject[] ActualCubes;

	public GameObject WatchPanel;
	public Text CoinTotalWatchScreen;

	public GameObject LoadingText;
	public GameObject All;

    /// <summary>
    /// One purchase button for each paid slot, 2 to 20. WhichIAPButton shows only the one for
    /// CurrentPosition, and OffIAPButton hides them all.
    /// </summary>
    public GameObject IAPButton2;
    public GameObject IAPButton3;
    public GameObject IAPButton4;
    public GameObject IAPButton5;
    public GameObject IAPButton6;
    public GameObject IAPButton7;
    public GameObject IAPButton8;
    public GameObject IAPButton9;
    public GameObject IAPButton10;
    public GameObject IAPButton11;
    public GameObject IAPButton12;
    public GameObject IAPButton13;
    public GameObject IAPButton14;
    public GameObject IAPButton15;
    public GameObject IAPButton16;
    public GameObject IAPButton17;
    public GameObject IAPButton18;
    public GameObject IAPButton19;
    public GameObject IAPButton20;
    // Use this for initialization
    void Start () {
		CamMoving = false;

		// Slots 0 and 1 are marked owned on every start, so the free slot 1 always shows Select
		// rather than Buy.
		PlayerPrefs.SetInt ("Character0", 1);
		PlayerPrefs.SetInt ("Character1", 1);
	

		// GetInt returns 0 for a missing key, so a first run selects slot 1.
		if (PlayerPrefs.GetInt ("CharSelected") == 0) {
			PlayerPrefs.SetInt ("CharSelected", 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (CamMoving) {
			HideButtons();
		}
		if (!CamMoving) {
			StartCoroutine(ResetButtons());
		}

		// Both coin labels are read back from PlayerPrefs every frame, so purchases, unlocks and
		// rewards show up without any other refresh call.
		TotalCoinsinPot.text = PlayerPrefs.GetInt ("Coins").ToString ();
		CoinTotalWatchScreen.text = PlayerPrefs.GetInt ("Coins").ToString ();
		/////////// buttons active

		if (CurrentPosition == 1) {
			LeftButton.interactable = false;
            OffIAPButton();
		} else if (CurrentPosition > 1 && CamMoving==false) {
			LeftButton.interactable = true;
		}
		if (CurrentPosition == 20) {
			RightButton.interactable = false;
		} else if (CurrentPosition < 20 && CamMoving==false) {
			RightButton.interactable = true;
		}

		// Each branch sets one slot's price and then runs ButtonChecks, so the buttons are checked
		// again on every frame the camera is still. For example, at an unowned slot 7 with 300
		// coins, PayHowMuch becomes 500 and Buy stays disabled.
		if (CurrentPosition == 1 && CamMoving==false) {
			CostText.text = string.Empty;
			PayHowMuch = 0;
			ButtonChecks();
		}
		if (CurrentPosition == 2 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}
		if (CurrentPosition == 3 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}
		if (CurrentPosition == 4 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}
		if (CurrentPosition == 5 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}
		if (CurrentPosition == 6 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}
		if (CurrentPosition == 7 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}
		if (CurrentPosition == 8 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}
		if (CurrentPosition == 9 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}
		if (CurrentPosition == 10 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}
		if (CurrentPosition == 11 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}
		if (CurrentPosition == 12 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}
		if (CurrentPosition == 13 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}
		if (CurrentPosition == 14 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}
		if (CurrentPosition == 15 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}
		if (CurrentPosition == 16 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}
		if (CurrentPosition == 17 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}
		if (CurrentPosition == 18 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}
		if (CurrentPosition == 19 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}
		if (CurrentPosition == 20 && CamMoving==false) {
			CostText.text = "500";
			PayHowMuch = 500;
			ButtonChecks();
		}

	}

	/// <summary>
	/// Steps one slot to the left unless a slide is running or slot 1 is shown. It sets the target
	/// 9 units to the left, disables both arrows and clears the shop UI as HideButtons does. It
	/// then starts Transition, which clears CamMoving at the end.
	/// </summary>
	public void PressLeft(){
		if(CamMoving==false&&CurrentPosition!=1){
			CurrentPosition -=1;
			// The offset is taken from the camera's current local position, so each press moves
			// exactly one 9-unit slot from where the camera is now.
			target.localPosition = new Vector3 (TheCamera.transform.localPosition.x - 9, TheCamera.transform.localPosition.y, TheCamera.transform.localPosition.z);
			LeftButton.interactable = false;
			RightButton.interactable = false;
			CamMoving = true;
			SelectButton.SetActive (false);
			BuyButton.SetActive (false);
			SelectText.text = string.Empty;
			BuyText.color = NoAlpha;
			EarnText.color = NoAlpha;
			SelectText.color = NoAlpha;
			CostSetText.SetActive (false);
            OffIAPButton();


			SelectButton.GetComponent<Button> ().interactable = false;
			BuyButton.GetComponent<Button> ().interactable = false;

			CostText.text = string.Empty;
			CostSetText.GetComponent<Text> ().text = string.Empty;
			StartCoroutine (ResetButtons ());
			StartCoroutine (Transition());
		}
	}

	/// <summary>
	/// Mirror of PressLeft: it steps right unless a slide is running or slot 20 is shown, and it
	/// puts the target 9 units to the right.
	/// </summary>
	public void PressRight(){
		if(CamMoving==false&&CurrentPosition!=20){
			CurrentPosition +=1;
			target.localPosition = new Vector3 (TheCamera.transform.localPosition.x + 9, TheCamera.transform.localPosition.y, TheCamera.transform.localPosition.z);
			LeftButton.interactable = false;
			RightButton.interactable = false;
			CamMoving = true;
			SelectButton.SetActive (false);
			BuyButton.SetActive (false);
			SelectText.text = string.Empty;
			BuyText.color = NoAlpha;
			EarnText.color = NoAlpha;
			SelectText.color = NoAlpha;
			CostSetText.SetActive (false);
            OffIAPButton();

			SelectButton.GetComponent<Button> ().interactable = false;
			BuyButton.GetComponent<Button> ().interactable = false;

			CostText.text = string.Empty;
			CostSetText.GetComponent<Text> ().text = string.Empty;
			StartCoroutine (ResetButtons ());
			StartCoroutine (Transition());
		}
	}

	/// <summary>
	/// Called every frame from Update while CamMoving is true. It hides Select, Buy, the cost label
	/// and all IAP buttons, fades their texts to NoAlpha and blanks the cost texts.
	/// </summary>
	void HideButtons(){
		SelectButton.SetActive (false);
		BuyButton.SetActive (false);
		SelectText.text = string.Empty;
		BuyText.color = NoAlpha;
		EarnText.color = NoAlpha;
		SelectText.color = NoAlpha;
		CostSetText.SetActive (false);
        OffIAPButton();

		SelectButton.GetComponent<Button> ().interactable = false;
		BuyButton.GetComponent<Button> ().interactable = false;

		CostText.text = string.Empty;
		CostSetText.GetComponent<Text> ().text = string.Empty;
	}

	IEnumerator Transition () {
		float t = 0.0f;
		Vector3 startingPos = TheCamera.transform.position;
		// CamMoving stays true while the loop runs, so the buttons stay hidden until the camera is at
		// the target.
		while (t < 1.0f) {
			// With transitionDuration 2.5, a time scale of 1 and 60 frames per second, t grows
			// about 0.0067 a frame, so the slide takes about 150 frames. Lerp clamps t, so the
			// last step lands on the target even when t passes 1.
			t += Time.deltaTime * (Time.timeScale / transitionDuration);
			TheCamera.transform.position = Vector3.Lerp (startingPos, target.position, t);
			yield return 0;
		}
		CamMoving = false;
	}

	/// <summary>
	/// After transitionDuration it sets the alpha of the Select and Buy images to AlphaOn's alpha
	/// and keeps their colour. It also sets the Earn and Select texts back to NormalFont.
	/// </summary>
	IEnumerator ResetButtons () {
		yield return new WaitForSeconds(transitionDuration);

		SelectButton.GetComponent<Image> ().color = new Color (SelectButton.GetComponent<Image> ().color.r, SelectButton.GetComponent<Image> ().color.g, SelectButton.GetComponent<Image> ().color.b,AlphaOn.a);
		BuyButton.GetComponent<Image> ().color = new Color (BuyButton.GetComponent<Image> ().color.r, BuyButton.GetComponent<Image> ().color.g, BuyButton.GetComponent<Image> ().color.b,AlphaOn.a);
		EarnText.color = NormalFont;
		SelectText.color = NormalFont;

	}

	/// <summary>
	/// Stores the shown slot as the chosen one and plays "Spin" on that slot's cube. On the next
	/// frame ButtonChecks colours Select with SelectedCol.
	/// </summary>
	public void SelectThisCharacter(){
		SelectButton.GetComponent<AudioSource> ().Play ();
		PlayerPrefs.SetInt ("CharSelected", CurrentPosition);
		ActualCubes [CurrentPosition].GetComponent<Animator> ().Play ("Spin");
	}
	/// <summary>
	/// Takes PayHowMuch from the coin total and marks the slot owned. It does not check the coin
	/// total itself; ButtonChecks disables Buy when coins fall below the price. Example: 1200 coins
	/// at slot 4 leave 700 and set "Character4" to 1.
	/// </summary>
	public void PurchaseThisCharacter(){
		BuySound.GetComponent<AudioSource> ().Play ();
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - PayHowMuch);
		PlayerPrefs.SetInt ("Character" + CurrentPosition, 1);
	}
	/// <summary>
	/// Sets what the shop shows for the slot in view, from PlayerPrefs. An owned slot gets an
	/// enabled Select and no Buy or IAP button. An unowned slot gets a disabled, faded Select plus
	/// Buy and its own IAP button. Select takes SelectedCol when it is the stored choice.
	/// </summary>
	void ButtonChecks(){
		SelectButton.SetActive (true);
		BuyButton.SetActive (true);
		if (PlayerPrefs.GetInt ("Character" + CurrentPosition) == 1) {
			SelectButton.GetComponent<Button> ().interactable = true;
			SelectText.color = NormalFont;
            OffIAPButton();
            // This hides Buy for owned slots after the top of ButtonChecks turned it on, so the order
            // of these two lines matters.
            BuyButton.SetActive(false);
            OffIAPButton();
        } else {
			SelectButton.GetComponent<Button> ().interactable = false;
			SelectText.color = FadeFont;
            WhichIAPButton();
            BuyButton.SetActive(true);
            WhichIAPButton();
        }

		if (PlayerPrefs.GetInt ("CharSelected") == CurrentPosition) {
			SelectButton.GetComponent<Image> ().color = SelectedCol;
		} else {
			SelectButton.GetComponent<Image> ().color = SelectCol;
		}

		// The comparison is strict, so with exactly 500 coins a 500-coin slot can be bought, which
		// leaves 0.
		if (PlayerPrefs.GetInt ("Coins") < PayHowMuch) {
			BuyButton.GetComponent<Button> ().interactable = false;
			BuyText.color = FadeFont;
		} else {
			BuyButton.GetComponent<Button> ().interactable = true;
			BuyText.color = NormalFont;
		}

	}

	/// <summary>
	/// Shows the loading text and hides the shop root before it loads the "Game" scene.
	/// </summary>
	public void BackToMenu(){
		LoadingText.SetActive (true);
		All.SetActive (false);
		SceneManager.LoadScene ("Game");
	}

	public void WatchFor500Coins(){
		
		// Adds 2000 coins. The labels show the new total on the next Update.
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 2000);
	}

	public void CloseWatchPanel(){
		WatchPanel.SetActive (false);
	}
	public void OpenWatchPanel(){
		WatchPanel.SetActive (true);
	}

    /// <summary>
    /// Turns on only the IAP button that matches CurrentPosition, and none at slot 1. It turns
    /// nothing off, because OffIAPButton has already hidden the others during the slide.
    /// </summary>
    void WhichIAPButton()
    {
        if (CurrentPosition == 2)
        {
            IAPButton2.SetActive(true);
        }
        if (CurrentPosition == 3)
        {
            IAPButton3.SetActive(true);
        }
        if (CurrentPosition == 4)
        {
            IAPButton4.SetActive(true);
        }
        if (CurrentPosition == 5)
        {
            IAPButton5.SetActive(true);
        }
        if (CurrentPosition == 6)
        {
            IAPButton6.SetActive(true);
        }
        if (CurrentPosition == 7)
        {
            IAPButton7.SetActive(true);
        }
        if (CurrentPosition == 8)
        {
            IAPButton8.SetActive(true);
        }
        if (CurrentPosition == 9)
        {
            IAPButton9.SetActive(true);
        }
        if (CurrentPosition == 10)
        {
            IAPButton10.SetActive(true);
        }
        if (CurrentPosition == 11)
        {
            IAPButton11.SetActive(true);
        }
        if (CurrentPosition == 12)
        {
            IAPButton12.SetActive(true);
        }
        if (CurrentPosition == 13)
        {
            IAPButton13.SetActive(true);
        }
        if (CurrentPosition == 14)
        {
            IAPButton14.SetActive(true);
        }
        if (CurrentPosition == 15)
        {
            IAPButton15.SetActive(true);
        }
        if (CurrentPosition == 16)
        {
            IAPButton16.SetActive(true);
        }
        if (CurrentPosition == 17)
        {
            IAPButton17.SetActive(true);
        }
        if (CurrentPosition == 18)
        {
            IAPButton18.SetActive(true);
        }
        if (CurrentPosition == 19)
        {
            IAPButton19.SetActive(true);
        }
        if (CurrentPosition == 20)
        {
            IAPButton20.SetActive(true);
        }
    }

    /// <summary>
    /// Hides all nineteen IAP buttons, slots 2 to 20.
    /// </summary>
    void OffIAPButton()
    {
        IAPButton2.SetActive(false);
        IAPButton3.SetActive(false);
        IAPButton4.SetActive(false);
        IAPButton5.SetActive(false);
        IAPButton6.SetActive(false);
        IAPButton7.SetActive(false);
        IAPButton8.SetActive(false);
        IAPButton9.SetActive(false);
        IAPButton10.SetActive(false);
        IAPButton11.SetActive(false);
        IAPButton12.SetActive(false);
        IAPButton13.SetActive(false);
        IAPButton14.SetActive(false);
        IAPButton15.SetActive(false);
        IAPButton16.SetActive(false);
        IAPButton17.SetActive(false);
        IAPButton18.SetActive(false);
        IAPButton19.SetActive(false);
        IAPButton20.SetActive(false);
    }

    /// <summary>
    /// Unlock2 to Unlock20 each set the "Character" + N key that ButtonChecks reads, so the slot
    /// shows as owned from the next frame and no coins are spent.
    /// </summary>
    public void Unlock2()
    {
        PlayerPrefs.SetInt("Character2", 1);
    }
    public void Unlock3()
    {
        PlayerPrefs.SetInt("Character3", 1);
    }
    public void Unlock4()
    {
        PlayerPrefs.SetInt("Character4", 1);
    }
    public void Unlock5()
    {
        PlayerPrefs.SetInt("Character5", 1);
    }
    public void Unlock6()
    {
        PlayerPrefs.SetInt("Character6", 1);
    }
    public void Unlock7()
    {
        PlayerPrefs.SetInt("Character7", 1);
    }
    public void Unlock8()
    {
        PlayerPrefs.SetInt("Character8", 1);
    }
    public void Unlock9()
    {
        PlayerPrefs.SetInt("Character9", 1);
    }
    public void Unlock10()
    {
        PlayerPrefs.SetInt("Character10", 1);
    }
    public void Unlock11()
    {
        PlayerPrefs.SetInt("Character11", 1);
    }
    public void Unlock12()
    {
        PlayerPrefs.SetInt("Character12", 1);
    }
    public void Unlock13()
    {
        PlayerPrefs.SetInt("Character13", 1);
    }
    public void Unlock14()
    {
        PlayerPrefs.SetInt("Character14", 1);
    }
    public void Unlock15()
    {
        PlayerPrefs.SetInt("Character15", 1);
    }
    public void Unlock16()
    {
        PlayerPrefs.SetInt("Character16", 1);
    }
    public void Unlock17()
    {
        PlayerPrefs.SetInt("Character17", 1);
    }
    public void Unlock18()
    {
        PlayerPrefs.SetInt("Character18", 1);
    }
    public void Unlock19()
    {
        PlayerPrefs.SetInt("Character19", 1);
    }
    public void Unlock20()
    {
        PlayerPrefs.SetInt("Character20", 1);
    }

}

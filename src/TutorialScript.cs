using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Runs the first-run tutorial: welcome, hold to rotate, one coloured dot and then the white dot,
/// each step repeated until it is done right. Then TutorialDone is saved and the game loads.
/// </summary>
public class TutorialScript : MonoBehaviour {

	public static bool CanTutRotate;
	public static bool RotatingStarted;

	public GameObject WelcomeText;
	public GameObject HoldLeftRightText;
	public GameObject MatchColorText;
	public GameObject WrongColorText;
	public GameObject TryThatAgainText;
	public GameObject BetweenRoundsText;
	public GameObject WhiteMustHitText;
	public GameObject TryWhiteAgainText;
	public GameObject WellDoneText;

	public GameObject ColorDot;
	public GameObject WhiteDot;
	public GameObject SpawnPoint;
	public float MessageTime = 2f;

	void Start () {
		CanTutRotate = false;
		RotatingStarted = false;
		StartCoroutine (RunTutorial ());
	}

	IEnumerator RunTutorial () {
		WelcomeText.SetActive (true);
		yield return new WaitForSeconds (MessageTime);
		WelcomeText.SetActive (false);

		// Controls sets RotatingStarted on the first hold once CanTutRotate is on.
		HoldLeftRightText.SetActive (true);
		CanTutRotate = true;
		while (RotatingStarted == false) {
			yield return null;
		}
		HoldLeftRightText.SetActive (false);

		// MoveIn sets GameOver and destroys the dot on a wrong hit; a good hit removes the dot
		// 0.4 s later with GameOver still false.
		bool passed = false;
		while (passed == false) {
			MatchColorText.SetActive (true);
			GameObject dot = SpawnDot (ColorDot);
			while (dot != null && GameManager.GameOver == false) {
				yield return null;
			}
			MatchColorText.SetActive (false);
			passed = GameManager.GameOver == false;
			if (passed == false) {
				WrongColorText.SetActive (true);
				TryThatAgainText.SetActive (true);
				yield return new WaitForSeconds (MessageTime);
				WrongColorText.SetActive (false);
				TryThatAgainText.SetActive (false);
				GameManager.GameOver = false;
			}
		}

		BetweenRoundsText.SetActive (true);
		yield return new WaitForSeconds (MessageTime);
		BetweenRoundsText.SetActive (false);

		// The white dot passes when it reaches the centre (MidWavePassed); hitting the shape sets
		// GameOver.
		passed = false;
		while (passed == false) {
			WhiteMustHitText.SetActive (true);
			SpawnDot (WhiteDot);
			while (GameManager.MidWavePassed == false && GameManager.GameOver == false) {
				yield return null;
			}
			WhiteMustHitText.SetActive (false);
			passed = GameManager.MidWavePassed;
			if (passed == false) {
				TryWhiteAgainText.SetActive (true);
				yield return new WaitForSeconds (MessageTime);
				TryWhiteAgainText.SetActive (false);
				GameManager.GameOver = false;
			}
		}

		WellDoneText.SetActive (true);
		yield return new WaitForSeconds (MessageTime);
		PlayerPrefs.SetInt ("TutorialDone", 1);
		CanTutRotate = false;
		GameManager.GameOver = false;
		GameManager.MidWavePassed = false;
		GameManager.points = 0;
		SceneManager.LoadScene ("Game");
	}

	/// <summary>
	/// Fires a dot from SpawnPoint the way GameManager.NewSpawn does.
	/// </summary>
	GameObject SpawnDot (GameObject prefab) {
		SpawnPoint.GetComponent<InUse> ().IsInUse = true;
		GameObject dot = Instantiate (prefab, SpawnPoint.transform.position, SpawnPoint.transform.rotation);
		dot.GetComponent<MoveIn> ().WhichSpawnPoint = SpawnPoint;
		dot.transform.parent = SpawnPoint.transform;
		return dot;
	}
}

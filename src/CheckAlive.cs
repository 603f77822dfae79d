/*
 * Moves back to StartPos on enable, then hides itself once "Character" + MyNumber + "Unlocked" is
 * stored.
 */
using UnityEngine;

public class CheckAlive : MonoBehaviour {

    public int MyNumber;
    public Vector3 StartPos;

	void OnEnable () {

		transform.position = StartPos;

        if (PlayerPrefs.GetInt("Character" + MyNumber + "Unlocked") == 1)
        {
            gameObject.SetActive(false);
        }
	}
	

}

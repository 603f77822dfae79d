using UnityEngine;

public class WhichChar : MonoBehaviour {

	public Sprite[] Chars;

	void Start () 
	{
		// Picks the sprite by the stored choice, so a missing key shows Chars[0].
		gameObject.GetComponent<SpriteRenderer> ().sprite = Chars [PlayerPrefs.GetInt ("WhichCharacter")];
	}
}

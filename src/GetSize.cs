/*
 * Sets this object's Text font size every frame from the static language fields in Localise.
 * English, Korean, Japanese and the two Chinese locale IDs get Regular, and every other value gets
 * SmallSize.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetSize : MonoBehaviour {

	public int Regular = 50;
	public int SmallSize = 40;

	/// <summary>
	/// Runs each frame, so the size follows whatever Localise holds at the time, including the
	/// value seen before Localise.Start runs.
	/// </summary>
	void Update () {
		if (Localise.Language != "en" 
			&& Localise.LanguageID != "zh_Hans"
			&& Localise.LanguageID != "zh_Hant"
			&& Localise.Language != "ko"
			&& Localise.Language != "ja" 
		) {
			gameObject.GetComponent<Text> ().fontSize = SmallSize;
		}

		if (Localise.Language == "en") {
			gameObject.GetComponent<Text> ().fontSize = Regular;
		}
		if (Localise.LanguageID == "zh_Hans") {
			gameObject.GetComponent<Text> ().fontSize = Regular;
		}
		if (Localise.LanguageID == "zh_Hant") {
			gameObject.GetComponent<Text> ().fontSize = Regular;
		}
		if (Localise.Language == "ko") {
			gameObject.GetComponent<Text> ().fontSize = Regular;
		}
		if (Localise.Language == "ja") {
			gameObject.GetComponent<Text> ().fontSize = Regular;
		}
	}
		
}

/*
 * Shows one localised message in this object's Text, chosen by WhichMessage, by copying the
 * matching static string from Localise. The text is written in OnEnable and again every frame, so
 * it ends up matching whatever Localise holds once its Start has run. For French, Brazilian
 * Portuguese, Spanish and German it also swaps in the OtherLang font and sets NewFontSize once per
 * component. With JustDoFont set, only the font step runs and the Text keeps its authored content.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetText : MonoBehaviour {
	
	/// <summary>
	/// Each value names the Localise string of the same name. Adding a value needs a matching
	/// branch in both Update and OnEnable, or the Text keeps its previous content.
	/// </summary>
	public enum State{Best,Levels,Points,Gameover,FinalPoints,LevelSelect,LevelFailed,SkipLevel,WatchToSkip,LevelComplete,Continue,WatchToContinue,
		LevelModeUnlocked,WelcomeToColorAttack,HoldLeftRightTut,MatchColorToDot,WrongColorHit,TryThatAgain,BetweenRounds,
		WhiteMustHitCenter,TryWhiteAgain,WellDoneReady,Play};
	public State WhichMessage;

	/// <summary>
	/// Font assigned to the Text for fr, pt_BR, es and de. It is reassigned every frame, not just
	/// once.
	/// </summary>
	public Font OtherLang;

	/// <summary>
	/// Stays zero until the first frame that matches one of those languages, then becomes 1, so
	/// NewFontSize is applied only once per component instance.
	/// </summary>
	private int doOnce;

	/// <summary>
	/// When true, neither Update nor OnEnable touches the text; only the font and size swap runs.
	/// </summary>
	public bool JustDoFont;
	public int NewFontSize = 40;

	// Use this for initialization
	void Start () {
	
	}
		
	/// <summary>
	/// Each frame does the font swap first and then, unless JustDoFont is set, the text copy.
	/// </summary>
	void Update () {

	// This block and the one at the JustDoFont check below do the same steps, so the font swap
	// happens whatever JustDoFont is.
	if (!JustDoFont) {	

				// Brazilian Portuguese is matched on LanguageID. Localise trims that ID to seven
				// characters, so it matches only when the device ID is exactly pt_BR.
				if (Localise.Language == "fr"
					|| Localise.LanguageID == "pt_BR"
					|| Localise.Language == "es"
					|| Localise.Language == "de") {

					gameObject.GetComponent<Text>().font = OtherLang;

					// Because the flag is set first, a later change to fontSize made elsewhere is
					// not overwritten on the following frames.
					if (doOnce == 0) {
						doOnce = 1;
						gameObject.GetComponent<Text>().fontSize = NewFontSize;
					}

				}

		}

		if (JustDoFont) {	

			if (Localise.Language == "fr"
				|| Localise.LanguageID == "pt_BR"
				|| Localise.Language == "es"
				|| Localise.Language == "de") {

				gameObject.GetComponent<Text>().font = OtherLang;

				if (doOnce == 0) {
					doOnce = 1;
					gameObject.GetComponent<Text>().fontSize = NewFontSize;
				}

			}

		}


		// The branches test separate enum values, so exactly one of them writes the text. If
		// OnEnable ran before Localise.Start, the English initial values it copied are replaced
		// here on the next frame.
		if (!JustDoFont) {	
			if (WhichMessage == State.Best) {
				gameObject.GetComponent<Text> ().text = Localise.Best;
			}
			if (WhichMessage == State.Levels) {
				gameObject.GetComponent<Text> ().text = Localise.Levels;
			}
			if (WhichMessage == State.Points) {
				gameObject.GetComponent<Text> ().text = Localise.Points;
			}
			if (WhichMessage == State.Gameover) {
				gameObject.GetComponent<Text> ().text = Localise.Gameover;
			}
			if (WhichMessage == State.FinalPoints) {
				gameObject.GetComponent<Text> ().text = Localise.FinalPoints;
			}
			if (WhichMessage == State.LevelSelect) {
				gameObject.GetComponent<Text> ().text = Localise.LevelSelect;
			}
			if (WhichMessage == State.LevelFailed) {
				gameObject.GetComponent<Text> ().text = Localise.LevelFailed;
			}
			if (WhichMessage == State.SkipLevel) {
				gameObject.GetComponent<Text> ().text = Localise.SkipLevel;
			}
			if (WhichMessage == State.WatchToSkip) {
				gameObject.GetComponent<Text> ().text = Localise.WatchToSkip;
			}
			if (WhichMessage == State.LevelComplete) {
				gameObject.GetComponent<Text> ().text = Localise.LevelComplete;
			}
			if (WhichMessage == State.Continue) {
				gameObject.GetComponent<Text> ().text = Localise.Continue;
			}
			if (WhichMessage == State.WatchToContinue) {
				gameObject.GetComponent<Text> ().text = Localise.WatchToContinue;
			}
			if (WhichMessage == State.LevelModeUnlocked) {
				gameObject.GetComponent<Text> ().text = Localise.LevelModeUnlocked;
			}
			if (WhichMessage == State.WelcomeToColorAttack) {
				gameObject.GetComponent<Text> ().text = Localise.WelcomeToColorAttack;
			}
			if (WhichMessage == State.HoldLeftRightTut) {
				gameObject.GetComponent<Text> ().text = Localise.HoldLeftRightTut;
			}
			if (WhichMessage == State.MatchColorToDot) {
				gameObject.GetComponent<Text> ().text = Localise.MatchColorToDot;
			}
			if (WhichMessage == State.WrongColorHit) {
				gameObject.GetComponent<Text> ().text = Localise.WrongColorHit;
			}
			if (WhichMessage == State.TryThatAgain) {
				gameObject.GetComponent<Text> ().text = Localise.TryThatAgain;
			}
			if (WhichMessage == State.BetweenRounds) {
				gameObject.GetComponent<Text> ().text = Localise.BetweenRounds;
			}
			if (WhichMessage == State.WhiteMustHitCenter) {
				gameObject.GetComponent<Text> ().text = Localise.WhiteMustHitCenter;
			}
			if (WhichMessage == State.TryWhiteAgain) {
				gameObject.GetComponent<Text> ().text = Localise.TryWhiteAgain;
			}
			if (WhichMessage == State.WellDoneReady) {
				gameObject.GetComponent<Text> ().text = Localise.WellDoneReady;
			}
			if (WhichMessage == State.Play) {
				gameObject.GetComponent<Text> ().text = Localise.Play;
			}

		}


	}

	/// <summary>
	/// Writes the text as soon as the object is activated, so a panel shown mid-game does not show
	/// its authored text for a frame before Update runs.
	/// </summary>
	void OnEnable() {

		// Uses the same mapping as Update; keep the two in step.
		if (!JustDoFont) {	
			if (WhichMessage == State.Best) {
				gameObject.GetComponent<Text> ().text = Localise.Best;
			}
			if (WhichMessage == State.Levels) {
				gameObject.GetComponent<Text> ().text = Localise.Levels;
			}
			if (WhichMessage == State.Points) {
				gameObject.GetComponent<Text> ().text = Localise.Points;
			}
			if (WhichMessage == State.Gameover) {
				gameObject.GetComponent<Text> ().text = Localise.Gameover;
			}
			if (WhichMessage == State.FinalPoints) {
				gameObject.GetComponent<Text> ().text = Localise.FinalPoints;
			}
			if (WhichMessage == State.LevelSelect) {
				gameObject.GetComponent<Text> ().text = Localise.LevelSelect;
			}
			if (WhichMessage == State.LevelFailed) {
				gameObject.GetComponent<Text> ().text = Localise.LevelFailed;
			}
			if (WhichMessage == State.SkipLevel) {
				gameObject.GetComponent<Text> ().text = Localise.SkipLevel;
			}
			if (WhichMessage == State.WatchToSkip) {
				gameObject.GetComponent<Text> ().text = Localise.WatchToSkip;
			}
			if (WhichMessage == State.LevelComplete) {
				gameObject.GetComponent<Text> ().text = Localise.LevelComplete;
			}
			if (WhichMessage == State.Continue) {
				gameObject.GetComponent<Text> ().text = Localise.Continue;
			}
			if (WhichMessage == State.WatchToContinue) {
				gameObject.GetComponent<Text> ().text = Localise.WatchToContinue;
			}
			if (WhichMessage == State.LevelModeUnlocked) {
				gameObject.GetComponent<Text> ().text = Localise.LevelModeUnlocked;
			}
			if (WhichMessage == State.WelcomeToColorAttack) {
				gameObject.GetComponent<Text> ().text = Localise.WelcomeToColorAttack;
			}
			if (WhichMessage == State.HoldLeftRightTut) {
				gameObject.GetComponent<Text> ().text = Localise.HoldLeftRightTut;
			}
			if (WhichMessage == State.MatchColorToDot) {
				gameObject.GetComponent<Text> ().text = Localise.MatchColorToDot;
			}
			if (WhichMessage == State.WrongColorHit) {
				gameObject.GetComponent<Text> ().text = Localise.WrongColorHit;
			}
			if (WhichMessage == State.TryThatAgain) {
				gameObject.GetComponent<Text> ().text = Localise.TryThatAgain;
			}
			if (WhichMessage == State.BetweenRounds) {
				gameObject.GetComponent<Text> ().text = Localise.BetweenRounds;
			}
			if (WhichMessage == State.WhiteMustHitCenter) {
				gameObject.GetComponent<Text> ().text = Localise.WhiteMustHitCenter;
			}
			if (WhichMessage == State.TryWhiteAgain) {
				gameObject.GetComponent<Text> ().text = Localise.TryWhiteAgain;
			}
			if (WhichMessage == State.WellDoneReady) {
				gameObject.GetComponent<Text> ().text = Localise.WellDoneReady;
			}
			if (WhichMessage == State.Play) {
				gameObject.GetComponent<Text> ().text = Localise.Play;
			}
		}

	}
}

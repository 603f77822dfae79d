/*
 * On start, makes Google Play Games the Social platform and signs the user in. LeaderBaordScore
 * reports the saved BestScore to leaderboardDistanceId and, once the report returns, opens the
 * leaderboard UI. Both steps do nothing unless the user is signed in.
 */
using UnityEngine;
using GooglePlayGames;


public class GPGDemo : MonoBehaviour {
	public string leaderboardDistanceId =  "YOUR_LEADERBOARD_ID";


	void Start() {
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(HandleAuthenticated);
		
	}

	public void LeaderBaordScore() {
	

		// A missing BestScore key reads as 0.
		ReportScoreDistance(leaderboardDistanceId, PlayerPrefs.GetInt("BestScore"));
	}

	void HandleAuthenticated(bool success)
	{
		Debug.Log("*** HandleAuthenticated: success = " + success);

	}



	public void ReportScoreDistance(string leaderboardDistanceId, long score)
	{
		
		if (Social.localUser.authenticated){
			Social.ReportScore(score, leaderboardDistanceId, HandleScoreReported);
		}
		
	}
	public void HandleScoreReported(bool success)
	{
		Debug.Log("*** HandleScoreReported: success = " + success);
		ShowLeaderboard ();
	}
	


	public void ShowLeaderboard()
	{
		
		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI ();
		}
	}
}

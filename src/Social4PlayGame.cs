/*
 * Implements the SocialRectangle operations on Google Play Games: activating the plugin,
 * authenticating, opening its leaderboard and achievement screens, and posting scores.
 * Authentication state is read from the plugin each time instead of being stored here.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class Social4PlayGame : SocialRectangle {
	
	public const string Leaderboard		 = "Leaderboard";
	public const string LeaderboardID	 = "YOUR_LEADERBOARD_ID";

	public override void SignIn()
	{
		if(!IsAuthenticate())
		{
			PlayGamesPlatform.DebugLogEnabled = true;
			PlayGamesPlatform.Activate();
			PlayGamesPlatform.Instance.Authenticate((bool success) => { 
				Debug.Log("PlayGamesPlatform.Instance.Authenticate : " + success.ToString());
				// The mapping lets ReportScore post under the Leaderboard name. It is added in the
				// callback whether or not sign-in succeeded.
				PlayGamesPlatform.Instance.AddIdMapping(Leaderboard, LeaderboardID);
			} , false);
		}
	}
	
	public override bool IsAuthenticate()
	{
		return PlayGamesPlatform.Instance.IsAuthenticated();
	}
	
	public override void SignOut()
	{
	}
	
	public override void ShowLeaderBoard()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI();
	}
	
	public override void ShowAchievement()
	{
		PlayGamesPlatform.Instance.ShowAchievementsUI();
	}
	
	public override void ReportScore(int score)
	{
		if(score >= GameData.instance.bestScore)
		{
			PlayGamesPlatform.Instance.ReportScore(score,Leaderboard, (bool success) => { 
				Debug.Log("Score " + score.ToString() + " : " + success.ToString()); 
			});
		}
	}
}

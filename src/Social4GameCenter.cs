/*
 * Implements the SocialRectangle operations on Game Center: sign-in, the leaderboard and
 * achievement screens, score reporting, and ten achievements unlocked at scores from 1000 to 10000
 * in steps of 1000. Start fills the achievement table, so it must run before SignIn or SetScore
 * use it. isAuthenticate gates SetScore. Each AchievementScore keeps a done flag so that an unlock
 * is sent once, until ResetData clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class Social4GameCenter : SocialRectangle {

	public const string Leaderboard      = "grp.com.dalroro.rectangle.Score";

	public const string Achievement1000  = "grp.com.dalroro.rectangle.achievement1000";
	public const string Achievement2000  = "grp.com.dalroro.rectangle.achievement2000";
	public const string Achievement3000  = "grp.com.dalroro.rectangle.achievement3000";
	public const string Achievement4000  = "grp.com.dalroro.rectangle.achievement4000";
	public const string Achievement5000  = "grp.com.dalroro.rectangle.achievement5000";
	public const string Achievement6000  = "grp.com.dalroro.rectangle.achievement6000";
	public const string Achievement7000  = "grp.com.dalroro.rectangle.achievement7000";
	public const string Achievement8000  = "grp.com.dalroro.rectangle.achievement8000";
	public const string Achievement9000  = "grp.com.dalroro.rectangle.achievement9000";
	public const string Achievement10000 = "grp.com.dalroro.rectangle.achievement10000";

	/// <summary>
	/// Set only by the first-time authentication callback, so it stays false until that callback
	/// reports success.
	/// </summary>
	private bool							 isAuthenticate;
	private Dictionary<string,AchievementScore> achievements;
	
	void Start()
	{
		isAuthenticate = false;
		achievements = new Dictionary<string,AchievementScore>();
		
		achievements.Add(Achievement1000, 	new AchievementScore(Achievement1000	,1000	));
		achievements.Add(Achievement2000, 	new AchievementScore(Achievement2000	,2000	));
		achievements.Add(Achievement3000, 	new AchievementScore(Achievement3000	,3000	));
		achievements.Add(Achievement4000, 	new AchievementScore(Achievement4000	,4000	));
		achievements.Add(Achievement5000, 	new AchievementScore(Achievement5000	,5000	));
		achievements.Add(Achievement6000, 	new AchievementScore(Achievement6000	,6000	));
		achievements.Add(Achievement7000, 	new AchievementScore(Achievement7000	,7000	));
		achievements.Add(Achievement8000, 	new AchievementScore(Achievement8000	,8000	));
		achievements.Add(Achievement9000, 	new AchievementScore(Achievement9000	,9000	));
		achievements.Add(Achievement10000, 	new AchievementScore(Achievement10000	,10000	));
	}

	public override void SignIn()
	{
		if(!isAuthenticate)
		{
			// The first sign-in installs Game Center as Social.Active. Later calls re-authenticate
			// through it without touching isAuthenticate.
			Social.Active = new GameCenterPlatform();
			Social.Active.Authenticate(Social.Active.localUser, (bool success) =>{
				isAuthenticate = success;
				Debug.Log("GameCenterPlatform Authenticate : " + success.ToString());

				if(success)
				{
					foreach(KeyValuePair<string,AchievementScore> pair in achievements)
					{
						// After a successful sign-in, reports 0% progress for each achievement;
						// the results are only logged.
						Social.ReportProgress(pair.Key,0,(bool report) => { 
							Debug.Log("first report id : " + pair.Key + "  success : " + report.ToString());
						});
					}
				}
			});
		}
		else
		{
			Social.Active.Authenticate(Social.Active.localUser, (bool success) =>{
				Debug.Log("Re SignIn : " + success.ToString());
			} );		
		}
	}

	public override bool IsAuthenticate()
	{
		return isAuthenticate;
	}
	
	public override void ShowLeaderBoard()
	{
		Social.Active.ShowLeaderboardUI();
	}

	public override void ShowAchievement ()
	{
		Social.Active.ShowAchievementsUI();
	}

	public override void SetScore(int score)
	{
		if(!isAuthenticate)
		{
			return;
		}
		
		foreach(KeyValuePair<string,AchievementScore> pair in achievements)
		{
			// CanReport here only drives the log line. Report checks again and sends nothing once
			// an achievement is done. For example, a score of 3500 unlocks 1000, 2000 and 3000,
			// and a later 4200 sends only 4000.
			if(pair.Value.CanReport(score))
			{
				Debug.Log("Can Report -> achievement id " + pair.Key);
			}
	
			pair.Value.Report(score,(success) => { Debug.Log("achievement id " + pair.Key + " : " + success.ToString()); });	
		}
	}
	
	public override void ReportScore(int score)
	{
		// Scores that tie the stored best are reported too; lower scores are dropped without a
		// call.
		if(score >= GameData.instance.bestScore)
		{
			Social.Active.ReportScore(score,Leaderboard, (bool success) => { 
				Debug.Log("Score " + score.ToString() + " : " + success.ToString()); 
			});
		}
	}
	
	public override void ResetData()
	{
		// The local done flags are cleared inside the callback whatever its success value, so
		// achievements can be sent again afterwards.
		GameCenterPlatform.ResetAllAchievements((success) => { 			
			Debug.Log("Reset All Achievement.");
			foreach(AchievementScore achievement in achievements.Values) { achievement.Reset(); }
		});	
	}

	/// <summary>
	/// Tracks one achievement's score threshold and whether its full unlock has already been sent.
	/// </summary>
	public class AchievementScore
	{
		private string			id;
		private double 			targetScore;
		private bool 			done;

		public AchievementScore(string _id, double _targetScore)
		{
			id = _id;
			targetScore = _targetScore;
			done = false;
		}

		public bool CanReport(int score)
		{
			if(done)						{ return false; }
			// A score equal to the target qualifies, so a score of 1000 reaches the 1000
			// achievement.
			if(targetScore > score)			{ return false; }
			
			return true;
		}

		public void Report(int score, System.Action<bool> callback)
		{
			if(CanReport(score))
			{
				// done is set before the platform call, so a failed report is not retried until
				// Reset.
				done = true;
				Social.Active.ReportProgress(id,100,callback);
			}
		}

		public void Reset()
		{
			done = false;
		}
	}
}

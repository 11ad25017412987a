/*
 * Base for the social platform classes. Every operation defaults to doing nothing, and
 * IsAuthenticate defaults to false.
 */
using UnityEngine;

public class SocialRectangle : BaseBehaviour {

	virtual public void SignIn() {}
	virtual public void SignOut() {}
	virtual public bool IsAuthenticate() {return false;}
	
	virtual public void ShowLeaderBoard() {}
	virtual public void ShowAchievement() {}
	virtual public void SetScore(int score) {}
	virtual public void ReportScore(int score) {}
	virtual public void ResetData() {}
}

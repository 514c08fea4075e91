using UnityEngine;
using Prime31;

public class KTGameCenter
{
	private static KTGameCenter sharedInstance;
	
	//The player's world ranks, set by the Controller from Google Play
	public int highScoreRank;
	public int totalScoreRank;
	public int killingsRank;
	
	public static KTGameCenter SharedCenter()
	{
		if(sharedInstance == null)
		{
			sharedInstance = new KTGameCenter();
		}
		return sharedInstance;
	}
	
	//Google Play on Android (the Controller takes it from its events), Game Center elsewhere
	public void Authenticate()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(!Controller.SharedController().isAmazon)
			{
				PlayGameServices.authenticate();
			}
		}
		else
		{
			Social.localUser.Authenticate(success => Debug.Log("Game Center sign-in: " + success));
		}
	}
	
	public void SubmitAchievement(float percent, string achievementId, bool showBanner)
	{
		Social.ReportProgress(achievementId, percent, success => Debug.Log("Game Center achievement " + achievementId + " reported: " + success));
	}
}

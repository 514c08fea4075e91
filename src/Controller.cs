using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class Controller : MonoBehaviour
{
	#region Properties
	//Leaderboard IDs
	public string freeHighScoreGCId = string.Empty;
	public string proHighScoreGCId = string.Empty;
	public string freeTotalScoreGCId = string.Empty;
	public string proTotalScoreGCId = string.Empty;
	public string freeTotalKillsGCId = string.Empty;
	public string proTotalKillsGCId = string.Empty;
	public string freeEnergyRefillId = string.Empty;
	public string proEnergyRefillId = string.Empty;
	
	//Total killings achiev
	private string gasTankKey = "2eldaskdas";
	private string horsesKey = "Hhalsdk";
	private string sheepKey = "Soqwekdlask";
	private string heartsKey = "Clawkdals";
	private string strawKey = "Stlkslkd";
	private string pumpkinsKey = "sadpop";
	private string cabbageKey = "aspdsaldaslk";
	private string hydrantKey = "zcxlk";
	private string streelightKey = "sa231op";
	private string cowsKey = "Ccklsadka";
	private string mailboxesKey = "Maskdas";
	private string coinsKey = "aslkdwqoeqlk";
	private string riderKey = "Rider";
	
	//Unlock New Levels key
	private string level2Key = "Lalsdkas2";
	private string level3Key = "213lkasldaskd";
	private string level4Key = "dxasldksaldsak";
	private string level5Key = "asdaskasldklklk";
	
	//Missions
	private string missionKey = "Mlksal!";
	
	//Used for totalScore tallying
	private string totalKillsKey = "lkasldklkkl";
	private string totalScoreKey = "ssaldsdkalkd";
	private string highScoreKey = "hksakdaslk";
	private string lastTimeKey = "lTklqwkedaslklk";
	private string energyKey = "Eaksdsahdjhjh";
	private string rainMakerKey = "aksdjaskjdaskjwioeq";
	private string snowManKey = "sadlsaldsk";
	
	
	public static string androidHighScoreKey    = string.Empty;
	public static string androidTotalScoreKey   = string.Empty;
	public static string androidTotalKillsKey   = string.Empty;
	
	private static Controller sharedInstance;
	
	public bool   isProVersion;
	public bool   isAmazon;
	
	public AudioSource 		source;
	public AudioListener 	listener;
	
	//Leaderboard Ids
	public static string    highScoreId;
	public static string    totalScoreId;
	public static string    totalKillingsId;
	
	public static string    energyRefillId;
	
	public static string	iosAppId;
	public static string    androidPackageName;
	
	public static int       swarmLeaderboardId;
	
	//Gamecenter Authentication expects a string param
	//and does not allow to pass ID
	public string            androidProPackageName;
	public string            iosProAppleId;
	public string            androidFreePackageName;
	public string            iosFreeAppId;
	

	//GooglePlay Achievements and Leaderbaord Ids
	//Gamecenter and Googleplay use same IDs for achievements

	public string            androidHighScore;
	public string            androidTotalScore;
	public string            androidTotalKills;
	
	public int scene2UnlockLevel;
	public int scene3UnlockLevel;
	public int scene4UnlockLevel;
	public int scene5UnlockLevel;
	public int scene6UnlockLevel;
	
	public string map1Name;
	public string map2Name;
	public string map3Name;
	public string map4Name;
	public string map5Name;
	public string map6Name;
	
	[HideInInspector]
	public bool isMissions;
	
	[HideInInspector]
	public bool isDayMission;
	
	[HideInInspector]
	public int missionNumber = -1;
	
	[HideInInspector]
	public int envNumber;
	
	//Energy refill time
	[HideInInspector]
	public int refillTime;
	
	[HideInInspector]
	public int dinoNumber;
	
	[HideInInspector]
	public static bool shouldAdd;
	
	[HideInInspector]
	public static int killingsScore;
	
	[HideInInspector]
	public static int totalScore;
	
	[HideInInspector]
	public static string currentLeaderboardId;
	
	private string[] achIds;
	#endregion	
	
	#region MonoBehaviour Methods
	private void Awake()
	{
		if(sharedInstance == null)
		{
			sharedInstance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
		
		isMissions = false;
		isDayMission = false;
		missionNumber = -1;
		
		if(isAmazon)
		{
			isProVersion = true;
		}
		if(isProVersion == true)
		{
			highScoreId = proHighScoreGCId;
			totalScoreId = proTotalScoreGCId;
			totalKillingsId = proTotalKillsGCId;
			energyRefillId = proEnergyRefillId;
			refillTime = 360;
			iosAppId = iosProAppleId;
			androidPackageName = androidProPackageName;
		}
		else
		{
			refillTime = 480;
			highScoreId = freeHighScoreGCId;
			totalScoreId = freeTotalScoreGCId;
			totalKillingsId = freeTotalKillsGCId;
			energyRefillId = freeEnergyRefillId;
			iosAppId = iosFreeAppId;
			androidPackageName = androidFreePackageName;
		}
		//Google Leaderboard ID
		//Gamecenter and Googleplay use same IDs
		androidHighScoreKey = androidHighScore;
		androidTotalKillsKey = androidTotalKills;
		androidTotalScoreKey = androidTotalScore;
		StartCoroutine(Authenticate());
		Reset();
	}
	
	private void Start()
	{
	}
	
	#region Google Play Game Services Events
	// Listens to all the PlayGameServices events.  All event listeners MUST be removed before this object is disposed!
	private void OnEnable()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			StartCoroutine(SetupInAppIds());
			return;
		}
		GPGManager.authenticationSucceededEvent			+= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent				+= authenticationFailedEvent;
		GPGManager.licenseCheckFailedEvent					+= licenseCheckFailedEvent;
		
		GPGManager.profileImageLoadedAtPathEvent			+= profileImageLoadedAtPathEvent;
		GPGManager.finishedSharingEvent						+= finishedSharingEvent;
		GPGManager.userSignedOutEvent						+= userSignedOutEvent;
		
		GPGManager.reloadDataForKeyFailedEvent				+= reloadDataForKeyFailedEvent;
		GPGManager.reloadDataForKeySucceededEvent			+= reloadDataForKeySucceededEvent;
		
		GPGManager.loadCloudDataForKeyFailedEvent			+= loadCloudDataForKeyFailedEvent;
		GPGManager.loadCloudDataForKeySucceededEvent		+= loadCloudDataForKeySucceededEvent;
		
		GPGManager.updateCloudDataForKeyFailedEvent			+= updateCloudDataForKeyFailedEvent;
		GPGManager.updateCloudDataForKeySucceededEvent		+= updateCloudDataForKeySucceededEvent;
		
		GPGManager.clearCloudDataForKeyFailedEvent			+= clearCloudDataForKeyFailedEvent;
		GPGManager.clearCloudDataForKeySucceededEvent		+= clearCloudDataForKeySucceededEvent;
		
		GPGManager.deleteCloudDataForKeyFailedEvent			+= deleteCloudDataForKeyFailedEvent;
		GPGManager.deleteCloudDataForKeySucceededEvent		+= deleteCloudDataForKeySucceededEvent;
		
		GPGManager.unlockAchievementFailedEvent				+= unlockAchievementFailedEvent;
		GPGManager.unlockAchievementSucceededEvent			+= unlockAchievementSucceededEvent;
		
		GPGManager.incrementAchievementFailedEvent			+= incrementAchievementFailedEvent;
		GPGManager.incrementAchievementSucceededEvent		+= incrementAchievementSucceededEvent;
		
		GPGManager.revealAchievementFailedEvent				+= revealAchievementFailedEvent;
		GPGManager.revealAchievementSucceededEvent			+= revealAchievementSucceededEvent;
		
		GPGManager.submitScoreFailedEvent					+= submitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent				+= submitScoreSucceededEvent;
		
		GPGManager.loadScoresFailedEvent					+= loadScoresFailedEvent;
		GPGManager.loadScoresSucceededEvent					+= loadScoresSucceededEvent;
	}
	
	
	private void OnDisable()
	{
		// Remove all the event handlers
		GPGManager.authenticationSucceededEvent			-= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent			-= authenticationFailedEvent;
		GPGManager.licenseCheckFailedEvent				-= licenseCheckFailedEvent;
		
		GPGManager.profileImageLoadedAtPathEvent		-= profileImageLoadedAtPathEvent;
		GPGManager.finishedSharingEvent					-= finishedSharingEvent;
		GPGManager.userSignedOutEvent					-= userSignedOutEvent;
		
		GPGManager.reloadDataForKeyFailedEvent			-= reloadDataForKeyFailedEvent;
		GPGManager.reloadDataForKeySucceededEvent		-= reloadDataForKeySucceededEvent;
		
		GPGManager.loadCloudDataForKeyFailedEvent		-= loadCloudDataForKeyFailedEvent;
		GPGManager.loadCloudDataForKeySucceededEvent	-= loadCloudDataForKeySucceededEvent;
		
		GPGManager.updateCloudDataForKeyFailedEvent		-= updateCloudDataForKeyFailedEvent;
		GPGManager.updateCloudDataForKeySucceededEvent	-= updateCloudDataForKeySucceededEvent;
		
		GPGManager.clearCloudDataForKeyFailedEvent		-= clearCloudDataForKeyFailedEvent;
		GPGManager.clearCloudDataForKeySucceededEvent	-= clearCloudDataForKeySucceededEvent;
		
		GPGManager.deleteCloudDataForKeyFailedEvent		-= deleteCloudDataForKeyFailedEvent;
		GPGManager.deleteCloudDataForKeySucceededEvent	-= deleteCloudDataForKeySucceededEvent;
		
		GPGManager.unlockAchievementFailedEvent			-= unlockAchievementFailedEvent;
		GPGManager.unlockAchievementSucceededEvent		-= unlockAchievementSucceededEvent;
		
		GPGManager.incrementAchievementFailedEvent		-= incrementAchievementFailedEvent;
		GPGManager.incrementAchievementSucceededEvent	-= incrementAchievementSucceededEvent;
		
		GPGManager.revealAchievementFailedEvent			-= revealAchievementFailedEvent;
		GPGManager.revealAchievementSucceededEvent		-= revealAchievementSucceededEvent;
		
		GPGManager.submitScoreFailedEvent				-= submitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent			-= submitScoreSucceededEvent;
		
		GPGManager.loadScoresFailedEvent				-= loadScoresFailedEvent;
		GPGManager.loadScoresSucceededEvent				-= loadScoresSucceededEvent;
	}
	
	private void authenticationSucceededEvent( string param )
	{
		Debug.Log( "authenticationSucceededEvent: " + param );
		
		shouldAdd = false;
        currentLeaderboardId = androidHighScoreKey;
        if(!currentLeaderboardId.Equals(string.Empty) && !isAmazon)
        {
            PlayGameServices.loadScoresForLeaderboard( currentLeaderboardId, GPGLeaderboardTimeScope.AllTime, false, false );
        }
	}

    private static bool isChecked = false;
	private void authenticationFailedEvent( string error )
	{
		Debug.Log( "authenticationFailedEvent: " + error );
		
		if(error.Equals("Unknown error") && !isChecked && !isAmazon)
		{
			isChecked = true;
			PlayGameServices.authenticate();
		}
	}
	
	private void licenseCheckFailedEvent()
	{
		Debug.Log( "licenseCheckFailedEvent" );
	}
	
	private void profileImageLoadedAtPathEvent( string path )
	{
		Debug.Log( "profileImageLoadedAtPathEvent: " + path );
	}
	
	private void finishedSharingEvent( string errorOrNull )
	{
		Debug.Log( "finishedSharingEvent. errorOrNull param: " + errorOrNull );
	}
	
	
	private void userSignedOutEvent()
	{
		Debug.Log( "userSignedOutEvent" );
	}
	
	
	// Cloud Saved Games Event Listeners
	
	private void reloadDataForKeyFailedEvent( string error )
	{
		Debug.Log( "reloadDataForKeyFailedEvent: " + error );
	}
	
	
	private void reloadDataForKeySucceededEvent( string param )
	{
		Debug.Log( "reloadDataForKeySucceededEvent: " + param );
	}
	
	
	private void loadCloudDataForKeyFailedEvent( string error )
	{
		Debug.Log( "loadCloudDataForKeyFailedEvent: " + error );
	}
	
	
	private void loadCloudDataForKeySucceededEvent( int key, string data )
	{
		Debug.Log( "loadCloudDataForKeySucceededEvent:" + data );
	}
	
	
	private void updateCloudDataForKeyFailedEvent( string error )
	{
		Debug.Log( "updateCloudDataForKeyFailedEvent: " + error );
	}
	
	
	private void updateCloudDataForKeySucceededEvent( int key, string data )
	{
		Debug.Log( "updateCloudDataForKeySucceededEvent: " + data );
	}
	
	
	private void clearCloudDataForKeyFailedEvent( string error )
	{
		Debug.Log( "clearCloudDataForKeyFailedEvent: " + error );
	}
	
	
	private void clearCloudDataForKeySucceededEvent( string param )
	{
		Debug.Log( "clearCloudDataForKeySucceededEvent: " + param );
	}
	
	
	private void deleteCloudDataForKeyFailedEvent( string error )
	{
		Debug.Log( "deleteCloudDataForKeyFailedEvent: " + error );
	}
	
	
	private void deleteCloudDataForKeySucceededEvent( string param )
	{
		Debug.Log( "deleteCloudDataForKeySucceededEvent: " + param );
	}
	
	
	// Achievement Event Listeners
	
	private void unlockAchievementFailedEvent( string achievementId, string error )
	{
		Debug.Log( "unlockAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error );
	}
	
	
	private void unlockAchievementSucceededEvent( string achievementId, bool newlyUnlocked )
	{
		Debug.Log( "unlockAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked );
	}
	
	
	private void incrementAchievementFailedEvent( string achievementId, string error )
	{
		Debug.Log( "incrementAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error );
	}
	
	
	private void incrementAchievementSucceededEvent( string achievementId, bool newlyUnlocked )
	{
		Debug.Log( "incrementAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked );
	}
	
	
	private void revealAchievementFailedEvent( string achievementId, string error )
	{
		Debug.Log( "revealAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error );
	}
	
	
	private void revealAchievementSucceededEvent( string achievementId )
	{
		Debug.Log( "revealAchievementSucceededEvent: " + achievementId );
	}
	
	
	private void submitScoreFailedEvent( string leaderboardId, string error )
	{
		Debug.Log( "submitScoreFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error );
	}
	
	
	private void submitScoreSucceededEvent( string leaderboardId, Dictionary<string,object> scoreReport )
	{
		Debug.Log( "submitScoreSucceededEvent" );
		Utils.logObject( scoreReport );
	}
	
	private void loadScoresFailedEvent( string leaderboardId, string error )
	{
		Debug.Log( "loadScoresFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error );
	}
	
    private void loadScoresSucceededEvent( List<GPGScore> scores )
	{
		Debug.Log( "loadScoresSucceededEvent" );
		Utils.logObject( scores );
		
		if(isAmazon)
		{
			return;
		}
		if(scores.Count > 0)
		{
			bool rankFound = false;
			
			foreach(GPGScore score in scores)
			{
				if(score.playerId == PlayGameServices.getLocalPlayerInfo().playerId)
				{
					if(score.leaderboardId.Equals(androidTotalScoreKey))
					{
						KTGameCenter.SharedCenter().totalScoreRank = (int)score.rank;
						if(shouldAdd)
						{
							print("submit killings add= " + killingsScore);
							PlayGameServices.submitScore( score.leaderboardId, score.value + totalScore );
						}
						
						UpdateRanksInScene();
					}
					else if(score.leaderboardId.Equals(androidTotalKillsKey))
					{
						KTGameCenter.SharedCenter().killingsRank = (int)score.rank;
						if(shouldAdd)
						{
							print("submit total add= " + totalScore);
							PlayGameServices.submitScore( score.leaderboardId, score.value + killingsScore );
						}
						UpdateRanksInScene();
					}
					else if(score.leaderboardId.Equals(androidHighScoreKey))
					{
						KTGameCenter.SharedCenter().highScoreRank = (int)score.rank;
						UpdateRanksInScene();
					}
					rankFound = true;
					break;
				}
			}
			if(!rankFound && shouldAdd)
			{
				if(currentLeaderboardId.Equals(androidTotalKillsKey))
				{
					print("submit killings 2= " + killingsScore);
					PlayGameServices.submitScore( currentLeaderboardId, killingsScore );
				}
				else if(currentLeaderboardId.Equals(androidTotalScoreKey))
				{
					print("submit total 2= " + totalScore);
					PlayGameServices.submitScore( currentLeaderboardId, totalScore );
				}
			}
		}
		else if(shouldAdd)
		{
			if(currentLeaderboardId.Equals(androidTotalKillsKey))
			{
				print("submit killings= " + killingsScore);
				PlayGameServices.submitScore( currentLeaderboardId, killingsScore );
			}
			else if(currentLeaderboardId.Equals(androidTotalScoreKey))
			{
				print("submit total= " + totalScore);
				PlayGameServices.submitScore( currentLeaderboardId, totalScore );
			}
		}
		
		if(currentLeaderboardId.Equals(androidHighScoreKey))
		{
			currentLeaderboardId = androidTotalKillsKey;
            PlayGameServices.loadScoresForLeaderboard( currentLeaderboardId, GPGLeaderboardTimeScope.AllTime, false, false );
		}
		else if(currentLeaderboardId.Equals(androidTotalKillsKey))
		{
			currentLeaderboardId = androidTotalScoreKey;
			PlayGameServices.loadScoresForLeaderboard( currentLeaderboardId, GPGLeaderboardTimeScope.AllTime, false, false );
		}
	}
	
	private void UpdateRanksInScene()
	{
		if(Application.loadedLevelName.Equals("MainMenuScene"))
		{
			if(GameObject.Find("MainMenu") && GameObject.Find("MainMenu").GetComponent<MainMenuScript>())
				GameObject.Find("MainMenu").GetComponent<MainMenuScript>().UpdateRank();
		}
		else if(Application.loadedLevelName.Equals("ProfileScene"))
		{
			if(GameObject.Find("Profile") && GameObject.Find("Profile").GetComponent<ProfileScript>())
				GameObject.Find("Profile").GetComponent<ProfileScript>().UpdateRanks();
		}
	}
	
	
	#endregion
	
	private IEnumerator SetupInAppIds()
	{
		yield return new WaitForSeconds(1.0f);
		string[] inappIds = {energyRefillId};
		string[] names = {"Energy Refill"};
		
		KTInApp.SharedController().InitializeInApps(inappIds, names, false, false);
		KTInApp.SharedController().KTPurchaseSuccessful += PurchaseSuccessful;
		KTInApp.SharedController().KTPurchaseFailed += PurchaseFailed;
		KTInApp.SharedController().KTRestorePurchaseSuccessful += RestoreSuccessful;
		KTInApp.SharedController().KTRestorePurchaseFailed += RestoreFailed;
	}
	#region InAppPurchases
	private void PurchaseSuccessful(string productId)
	{
		print("purchase success of " +productId);
		if(productId == energyRefillId)
		{
			SetFullEnergy();
		}
	}
	
	private void PurchaseFailed(string error)
	{
		print("purchase failed with error " +error);
	}
	
	private void RestoreFailed(string error)
	{
		print("restore failed with error " +error);
	}
	
	private void RestoreSuccessful(string productId)
	{
		print("restore success of " +productId);
	}
	#endregion
	
	private IEnumerator Authenticate()
	{
		yield return new WaitForSeconds(0.2f);
		KTGameCenter.SharedCenter().Authenticate();
	}
	
	#endregion
	
	#region Methods
	
	public void Reset()
	{
		
	}
	public static Controller SharedController()
	{
		return sharedInstance;
	}
	
	//show in app UI for the energy refill
	public void PurchaseEnergy()
	{
		KTInApp.SharedController().Purchase(energyRefillId);
	}
	
	//Method to unlock a level during game play
	public void UnlockLevel(int level)
	{
		if(level == 2)
		{
			PlayerPrefs.SetString(level2Key, "sadsadas");
		}
		else if(level == 3)
		{
			PlayerPrefs.SetString(level3Key, "opopo");
		}
		else if(level == 4)
		{
			PlayerPrefs.SetString(level4Key, "0-0klk");
		}
		else if(level == 5)
		{
			PlayerPrefs.SetString(level5Key,",cxzlklkk");
		}
		
		PlayerPrefs.Save();
	}
	
	public bool IsLevelUnlocked(int level)
	{
		string key = string.Empty;
		if(level == 2)
		{
			key = level2Key;
		}
		else if(level == 3)
		{
			key = level3Key;
		}
		else if(level == 4)
		{
			key = level4Key;
		}
		else if(level == 5)
		{
			key = level5Key;
		}
		
		bool isUnlocked = PlayerPrefs.HasKey(key);
		
		return isUnlocked;
	}
	
	//Get the High Score
	public int GetScore()
	{
		return PlayerPrefs.GetInt("HighestScore");
	}
	
	//High score is compared to the passed point.
	//If passed point > then save the new high score in device
	public bool SetScore(int score)
	{
		if(score > GetScore())
		{
			PlayerPrefs.SetInt("HighestScore", score);
			PlayerPrefs.Save();
			return true;
		}
		return false;
	}
	
	//Start the game when the Controller is in DontDestroyOnLoad mode
	public void StartGamePlay(int level)
	{
		Resources.UnloadUnusedAssets();
		//Load the scene
		Application.LoadLevel("GamePlayScene"+level);
	}
	
	private void CompletePurchase(int index)
	{
		if(index == 1)
		{
			PlayerPrefs.SetString("DM", "true");
		}
		else if(index == 2)
		{
			PlayerPrefs.SetString("TM", "true");
		}
		PlayerPrefs.Save();
		
		if(Application.loadedLevelName == "MainMenuScene")
		{
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
	
	public bool IsUnlimitedTimePurchased()
	{
		if(PlayerPrefs.HasKey("TM"))
		{
			return true;
		}
		return false;
	}
	
	public bool IsUnlimitedDynamitePurchased()
	{
		if(PlayerPrefs.HasKey("DM"))
		{
			return true;
		}
		return false;
	}
	
	//Achievement method 
	private void IncrementAchievementCount(string key, int maxValue, string achId)
	{
		int cur = PlayerPrefs.GetInt(key);
		cur++;
		
		PlayerPrefs.SetInt(key, cur);
		PlayerPrefs.Save();
	}
	
	public bool GetRiderValue()
	{
		int rVal = PlayerPrefs.GetInt(riderKey);
		if(rVal == 1)
		{
			return true;
		}
		return false;
	}
	
	public void SetRiderValue(bool val)
	{
		if(val)
		{
			PlayerPrefs.SetInt(riderKey,1);
		}
		else
		{
			PlayerPrefs.SetInt(riderKey,0);
		}
		PlayerPrefs.Save();
	}
	
	#region Mission
	public bool IsMissionUnlocked(int missionNumber)
	{
		bool isUnlocked = false;
		if(missionNumber == 1)
		{
			return true;
		}
		string key = missionKey + envNumber.GetHashCode() + "" + missionNumber.GetHashCode();
		int val = missionNumber.GetHashCode() + envNumber.GetHashCode();
		if(GetValue(key) == val)
		{
			isUnlocked = true;
		}
		return isUnlocked;
	}
	
	public void UnlockMission(int missionNumber)
	{
		string key = missionKey + envNumber.GetHashCode() + "" + missionNumber.GetHashCode();
		int val = missionNumber.GetHashCode() + envNumber.GetHashCode();
		
		SaveValue(key, val);
	}
	
	public int GetStars(int mission)
	{
		string key = string.Empty +  envNumber.GetHashCode() + mission.GetHashCode() + "stars".GetHashCode();
		
		int val = GetValue(key);
		int stars = val - envNumber.GetHashCode() - mission.GetHashCode();
		int threeStars = 3;
		threeStars = threeStars.GetHashCode();
		int twoStars = 2;
		twoStars = twoStars.GetHashCode();
		int oneStar = 1;
		oneStar = oneStar.GetHashCode();
		int actualStars = 0;
		
		if(stars == threeStars)
		{
			actualStars = 3;
		}
		else if(stars == twoStars)
		{
			actualStars = 2;
		}
		else if(stars == oneStar)
		{
			actualStars = 1;
		}
		else
		{
			actualStars = 0;
		}
		
		return actualStars;
	}
	
	public void SetStars(int stars)
	{
		int preStrs = GetStars(missionNumber);
		if(stars < preStrs)
			return;
		
		string key = string.Empty + envNumber.GetHashCode()+ missionNumber.GetHashCode() + "stars".GetHashCode();
		int val = envNumber.GetHashCode() + missionNumber.GetHashCode() + stars.GetHashCode();
		SaveValue(key, val);
	}
	
	public int GetMissionCount() 
	{
		int count = 0;
		if(envNumber == 1)
		{
			switch(missionNumber)
			{
				case 1:
					count = 1000;	
					break;
				
				case 2:
					count =1;
					break;
				
				case 3:
					count =8;
					break;
				
				case 4:
					count =1;
					break;
				
				case 5:
					count =10;
					break;
				
				case 6:
					count =2000;
					break;
				
				case 7:
					count =20;
					break;
				
				case 8:
					count =20;
					break;
				
				case 9:
					count =30;
					break;
				
				case 10:
					count =12;
					break;
				
				case 11:
					count =30;
					break;
				
				case 12:
					count =4;
					break;
				
			}
		}
		
		else if(envNumber == 2)
		{
			switch(missionNumber)
			{
				case 1:
					count =1;
					break;
				
				case 2:
					count =500;	
					break;
				
				case 3:
					count =3;
					break;
				
				case 4:
					count =2;
					break;
				
				case 5:
					count =3;
					break;
				
				case 6:
					count =5;
					break;
				
				case 7:
					count =10;
					break;
				
				case 8:
					count =4;
					break;
				
				case 9:
					count =1000;
					break;
				
				case 10:
					count =7;
					break;
				
				case 11:
					count =30;
					break;
				
				case 12:
					count =1500;
					break;
				
			}
		}
		
		else if(envNumber == 3)
		{
			switch(missionNumber)
			{
				case 1:
					count = 1000;	
					break;
				
				case 2:
					count =2;
					break;
				
				case 3:
					count =8;
					break;
				
				case 4:
					count =3;
					break;
				
				case 5:
					count =4;
					break;
				
				case 6:
					count =10;
					break;
				
				case 7:
					count =3;
					break;
				
				case 8:
					count =6;
					break;
				
				case 9:
					count =6;
					break;
				
				case 10:
					count =30;
					break;
				
				case 11:
					count =10;
					break;
				
				case 12:
					count =1500;
					break;
				
			}
		}
		else if(envNumber == 4)
		{
			switch(missionNumber)
			{
				case 1:
					count =1000;	
					break;
				
				case 2:
					count =10;
					break;
				
				case 3:
					count =20;
					break;
				
				case 4:
					count =25;
					break;
				
				case 5:
					count =15;
					break;
				
				case 6:
					count =20;
					break;
				
				case 7:
					count =10;
					break;
				
				case 8:
					count =1500;
					break;
				
				case 9:
					count =30;
					break;
				
				case 10:
					count =2000;
					break;
				
				case 11:
					count =10;
					break;
				
				case 12:
					count =4000;
					break;
				
			}
		}
		else if(envNumber == 5)
		{
			switch(missionNumber)
			{
				case 1:
					count =10;
					break;
				
				case 2:
					count =30;
					break;
				
				case 3:
					count =30;
					break;
				
				case 4:
					count =8;
					break;
				
				case 5:
					count =5;
					break;
				
				case 6:
					count =6;
					break;
				
				case 7:
					count =20;
					break;
				
				case 8:
					count =10;
					break;
				
				case 9:
					count =1000;
					break;
				
				case 10:
					count =10;
					break;
				
				case 11:
					count =12;
					break;
				
				case 12:
					count =1500;
					break;
			}
		}
		else if(envNumber == 6)
		{
			switch(missionNumber)
			{
				case 1:
					count =20;
					break;
				
				case 2:
					count =2000;
					break;
				
				case 3:
					count =30;
					break;
				
				case 4:
					count =3000;
					break;
				
				case 5:
					count =6;
					break;
				
				case 6:
					count =40;
					break;
				
				case 7:
					count =20;
					break;
				
				case 8:
					count =4;
					break;
				
				case 9:
					count =50;
					break;
				
				case 10:
					count =4000;
					break;
				
				case 11:
					count =60;
					break;
				
				case 12:
					count =70;
					break;	
			}
		}
		
		return count;
	}
	
	public string GetMissionInfo()
	{
		string info = string.Empty;
		if(envNumber == 1)
		{
			switch(missionNumber)
			{
				case 1:
					info = "Here Comes Rhino\nScore 1000 Points";
					break;
				
				case 2:
					info = "Find a Rhino\nFree the Rhino";
					break;
				
				case 3:
					info = "Gas It Up\nSmash 8 Gas Tanks";
					break;
				
				case 4:
					info = "Train Slam\nSmash 1 Train";
					break;
				
				case 5:
					info = "Poachers Beware\nSmash 10 Poachers";
					break;
				
				case 6:
					info = "Slam Smasher\nScore 2000 Points";
					break;
				
				case 7:
					info = "De Fence\nSmash 20 Fences";
					break;
				
				case 8:
					info = "Use the Horn\nSmash 20 People";
					break;
				
				case 9:
					info = "You can't contain the Rhino\nSmash 30 Containers";
					break;
				
				case 10:
					info = "Gas Lines\nSmash 12 Gas Tanks";
					break;
				
				case 11:
					info = "Chase Em Down\nSmash 30 People";
					break;
				
				case 12:
					info = "Free For All\nFree 4 Rhinos";
					break;
				
			}
		}
		
		else if(envNumber == 2)
		{
			switch(missionNumber)
			{
				case 1:
					info = "Find the Round Thing\nFind 1 Football";
					break;
				
				case 2:
					info = "Score 500 Quick\nScore 500 Points";
					break;
				
				case 3:
					info = "Triple Slam\nSmash 3 People";
					break;
				
				case 4:
					info = "Two Pigskins\nFind 2 Footballs";
					break;
				
				case 5:
					info = "Triple Smash-up\nSmash 3 Cars";
					break;
				
				case 6:
					info = "Catch Me\nSmash 5 People";
					break;
				
				case 7:
					info = "10 Water Things\nSmash 10 Hydrants";
					break;
				
				case 8:
					info = "Four Touchdowns\nFind 4 Footballs";
					break;
				
				case 9:
					info = "Quick Pickup\nScore 1000 Points";
					break;
				
				case 10:
					info = "Tire City\nSmash 7 Tires";
					break;
				
				case 11:
					info = "Chop Em Down\nSmash 30 Trees";
					break;
				
				case 12:
					info = "Tough Game\nScore 1500 Points";
					break;
				
			}
		}
		
		else if(envNumber == 3)
		{
			switch(missionNumber)
			{
				case 1:
					info = "Get Started\nScore 1000 Points";
					break;
				
				case 2:
					info = "Lions\nFind 2 Lions";
					break;
				
				case 3:
					info = "Ocho Cinco\nSmash 8 Containers";
					break;
				
				case 4:
					info = "Big Ears\nSmash 3 Elephants";
					break;
				
				case 5:
					info = "Jeep Slammer\nSmash 4 Jeeps";
					break;
				
				case 6:
					info = "Take out the Trash\nSmash 10 Trash Cans";
					break;
				
				case 7:
					info = "Farmer Slam\nSmash 3 Tractors";
					break;
				
				case 8:
					info = "Electric Light\nSmash 6 Powerboxes";
					break;
				
				case 9:
					info = "Explosions\nSmash 6 Gas Tanks";
					break;
				
				case 10:
					info = "Wood Fun\nSmash 30 Trees";
					break;
				
				case 11:
					info = "Not Fast Enough\nSmash 10 People";
					break;
				
				case 12:
					info = "Final Fast Score\nScore 1500 Points";
					break;
			}
		}
		else if(envNumber == 4)
		{
			switch(missionNumber)
			{
				case 1:
					info = "Where's the Beach?\nScore 1000 Points";
					break;
				
				case 2:
					info = "You can't drive here!\nSmash 10 Cars";
					break;
				
				case 3:
					info = "Warm Blooded\nSmash 20 People";
					break;
				
				case 4:
					info = "Leaf me alone\nSmash 25 Trees";
					break;
				
				case 5:
					info = "Furniture Sale\nSmash 15 Tables";
					break;
				
				case 6:
					info = "Don't Sit There\nSmash 20 Chairs";
					break;
				
				case 7:
					info = "Shady Pines\nSmash 10 Umbrellas";
					break;
				
				case 8:
					info = "Easy Done\nScore 1500 Points";
					break;
				
				case 9:
					info = "Move it Buddy!\nSmash 30 People";
					break;
				
				case 10:
					info = "Score 2000 Fast\nScore 2000 Points";
					break;
				
				case 11:
					info = "Crate N Gates\nSmash 10 Crates";
					break;
				
				case 12:
					info = "Score Maximum\nScore 4000 Points";
					break;
				
			}
		}
		else if(envNumber == 5)
		{
			switch(missionNumber)
			{
				case 1:
					info = "Smash n Dash\nSmash 10 Signboards";
					break;
				
				case 2:
					info = "Waterpark\nSmash 30 Hydrants";
					break;
				
				case 3:
					info = "Fire Rain\nSmash 30 Streetlights";
					break;
				
				case 4:
					info = "Boom Boom\nSmash 8 Gas Tanks";
					break;
				
				case 5:
					info = "Small Snack\nEat 5 People";
					break;
				
				case 6:
					info = "I Love Steak\nSmash 6 Grills";
					break;
				
				case 7:
					info = "Cling Clang\nSmash 20 Signboards";
					break;
				
				case 8:
					info = "Car Smash\nSmash 10 Cars";
					break;
				
				case 9:
					info = "Run it up!\nScore 1000 Points";
					break;
				
				case 10:
					info = "Chase em Down\nEat 10 People";
					break;
				
				case 11:
					info = "Mega Blast\nSmash 12 Gas Tanks";
					break;
				
				case 12:
					info = "Final Mission\nScore 1500 Points";
					break;
			}
		}
		else if(envNumber == 6)
		{
			switch(missionNumber)
			{
				case 1:
					info = "Twenty Chaser\nSmash 20 People";
					break;
				
				case 2:
					info = "High Score\nScore 2000 Points";
					break;
				
				case 3:
					info = "Super Fast\nSmash 30 People";
					break;
				
				case 4:
					info = "Super Score\nScore 3000 Points";
					break;
				
				case 5:
					info = "Carrrush\nSmash 6 Cars";
					break;
				
				case 6:
					info = "Fast Forty\nSmash 40 People";
					break;
				
				case 7:
					info = "Woodcutter\nSmash 20 Trees";
					break;
				
				case 8:
					info = "Gas Me Up\nSmash 4 Gas Tanks";
					break;
				
				case 9:
					info = "Personal Connection\nSmash 50 People";
					break;
				
				case 10:
					info = "Mega Score\nScore 4000 Points";
					break;
				
				case 11:
					info = "Mad Dash\nSmash 60 People";
					break;
				
				case 12:
					info = "Maximum Rush\nSmash 70 People";
					break;
			}
		}
		return info;
	}
	
	public int GetMissionTime()
	{
		int time = 120;
		if(isProVersion)
			time += 60;
		return time;
	}
	
	#endregion
	public float iOSVersion 
	{
         get
		{
			float val = -1;
			
			string str = SystemInfo.operatingSystem.Replace("iPhone OS ","");
			float.TryParse(str.Split('.')[0],out val);
			return val;
		}
    }
	
	//Saving User data
	public int GetHighScore()
	{
		return GetValue(highScoreKey);
	}
	
	public bool SetHighScore(int score)
	{
		if(score > 0 && score > GetHighScore())
		{
			SaveValue(highScoreKey, score);
			return true;
		}
		return false;
	}
	
	//Get the Level
	public int GetLevel()
	{
		int level = 0;
		int ts = GetTotalScore();
		if(ts == 0)
			return 1;
		
		level = ts/1000;
		level = level + 1;
		if(level <= 1)
			level = 1;
		
		return level;
	}
	
	public int GetTotalScore()
	{
		return GetValue(totalScoreKey);
	}
	
	public void SetTotalScore(int score)
	{
		int roundScore = score;
		score = score + GetTotalScore();
		SaveValue(totalScoreKey, score);
		
		if(score >= 500000 && score - roundScore < 500000)
		{
			KTGameCenter.SharedCenter().SubmitAchievement(100, "grp.com.rhino.simulator.score500000", true);
			if(!(Controller.SharedController().isAmazon))
			{
				PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_SCORE_500000", true);
			}
		}
		else if(score >= 200000 && score - roundScore < 200000)
		{
			KTGameCenter.SharedCenter().SubmitAchievement(100, "grp.com.rhino.simulator.score200000", true);
			if(!(Controller.SharedController().isAmazon))
			{
				PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_SCORE_200000", true);
			}
			
		}
		else if(score >= 100000 && score - roundScore < 100000)
		{
			KTGameCenter.SharedCenter().SubmitAchievement(100, "grp.com.rhino.simulator.score100000", true);
			if(!(Controller.SharedController().isAmazon))
			{
				PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_SCORE_100000", true);
			}
		}
	}
	
	public int GetTotalKills()
	{
		return GetValue(totalKillsKey);
	}
	
	public void SetTotalKills(int kills)
	{
		int roundKills = kills;
		kills = kills + GetTotalKills();
		if(kills >= 500 && kills - roundKills < 500)
		{
			KTGameCenter.SharedCenter().SubmitAchievement(100, "grp.com.rhino.simulator.smash500", true);
		}
		else if(kills >= 100 && kills - roundKills < 100)
		{
			KTGameCenter.SharedCenter().SubmitAchievement(100, "grp.com.rhino.simulator.smash100", true);
		}
		
		SaveValue(totalKillsKey, kills);
		
		IncrementAndroidAchievmentCount("YOUR_ACHIEVEMENT_ID_KILLS_1", roundKills);
	
		IncrementAndroidAchievmentCount("YOUR_ACHIEVEMENT_ID_KILLS_2", roundKills);
	}
	
	private void IncrementAndroidAchievmentCount(string key, int kills)
	{
		if(Application.platform == RuntimePlatform.Android && !isAmazon)
		{
			PlayGameServices.incrementAchievement(key, kills);
		}
	}
	
	public int GetTotalRainmaker()
	{
		return GetValue(rainMakerKey);
	}
	
	public void SetTotalRainmaker(int rains)
	{
		rains = rains + 1;
		print("rains= " + rains);
		SaveValue(rainMakerKey, rains);
	}
	
	public int GetTotalSnowman()
	{
		return GetValue(snowManKey);
	}
	
	public void SetTotalSnowman(int snowMan)
	{
		snowMan = snowMan + 1;
		SaveValue(snowManKey, snowMan);
	}
	
	private void SaveValue(string key, int value)
	{
		string key1 = key + key.GetHashCode();
		string original = key.GetHashCode() + "$" + value + "$" + value.GetHashCode() ;
		
		PlayerPrefs.SetString(key1,original);
		PlayerPrefs.Save();
	}
	
	private int GetValue(string key)
	{
		string key1 = key + key.GetHashCode();
		string valStr = PlayerPrefs.GetString(key1); 
		string[] colSeperated = valStr.Split('$');
		
		
		int val = 0;
		if(colSeperated.Length <= 1)
		{
			val = 0;
		}
		else
		{
			int.TryParse(colSeperated[1], out val);
		}
		return val;
	}
	
	public int GetEnergyCount()
	{
		int energy = 0;
		TimeSpan epochTicks = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1,0,0,0));
		int seconds = (int)epochTicks.TotalSeconds;

		int lTime = GetValue(lastTimeKey);
		if( lTime == 0)
		{
			energy = 8;
			SaveValue(energyKey, 8);
			SaveValue(lastTimeKey, seconds);
		}
		else
		{
			int timeDiff = seconds - lTime;
			energy = GetValue(energyKey);
			if(timeDiff > refillTime)
			{
				int ef = timeDiff/refillTime;
				energy = energy + ef;
				if(energy > 8)
				{
					energy = 8;
				}
				SaveValue(energyKey, energy);
				SaveValue(lastTimeKey, seconds - timeDiff % refillTime);
			}
		}
		
		return energy;
	}
	
	private void SetFullEnergy()
	{
		TimeSpan epochTicks = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1,0,0,0));
		int seconds = (int)epochTicks.TotalSeconds;
		
		SaveValue(energyKey, 8);
		SaveValue(lastTimeKey, seconds);
		if(Application.loadedLevelName.Equals("MainMenuScene"))
		{
			GameObject.Find("MainMenu").GetComponent<MainMenuScript>().UpdateEnergy();
		}
		else if(Application.loadedLevelName.Contains("GamePlay"))
		{
			GameController.SharedController().UpdateEnergy();
		}
	}
	
	public void SetCustomEnergy(int energy)
	{
		if(energy > 8)
			energy = 8;
		
		TimeSpan epochTicks = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1,0,0,0));
		int seconds = (int)epochTicks.TotalSeconds;
		
		SaveValue(energyKey, energy);
		SaveValue(lastTimeKey, seconds);
		if(Application.loadedLevelName.Equals("MainMenuScene"))
		{
			GameObject.Find("MainMenu").GetComponent<MainMenuScript>().UpdateEnergy();
		}
		else if(Application.loadedLevelName.Contains("GamePlay"))
		{
			GameController.SharedController().UpdateEnergy();
		}
	}
	
	public void UpdateEnergy()
	{
		TimeSpan epochTicks = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1,0,0,0));
		int seconds = (int)epochTicks.TotalSeconds;
		
		int lTime = GetValue(lastTimeKey);
		int timeDiff = seconds - lTime;
		if(timeDiff > refillTime)
		{
			SaveValue(lastTimeKey, seconds - timeDiff % refillTime);
			PlayerPrefs.Save();
			int ef = timeDiff/refillTime;
			int energy =  GetEnergyCount() + ef;
			if(energy > 8)
			{
				energy = 8;
			}
			
			SaveValue(energyKey, energy);
			SaveValue(lastTimeKey, seconds - timeDiff % refillTime);
		}
	}
	
	public bool DecreaseEnergy()
	{
		int energy =  GetEnergyCount();
		if(energy == 8)
		{
			TimeSpan epochTicks = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1,0,0,0));
			int seconds = (int)epochTicks.TotalSeconds;
			SaveValue(lastTimeKey, seconds);
		}
		
		energy--;
		bool isPlay = true;
		
		if(energy < 0)
		{
			energy = 0;
			isPlay = false;
		}
		SaveValue(energyKey, energy);
		ScheduleLocalNotification();
		return isPlay;
	}
	
	public int GetTimeDiff()
	{
		TimeSpan epochTicks = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1,0,0,0));
		int seconds = (int)epochTicks.TotalSeconds;

		int lTime = GetValue(lastTimeKey);
		int timeDiff = seconds - lTime;
		return timeDiff;
	}
	
	private void ScheduleLocalNotification()
	{
		int eCount = GetEnergyCount();
		int dVal = 8 - eCount;
		
		float time = 0;
		if(dVal == 1)
		{
			time = refillTime - GetTimeDiff();
		}
		else
		{
			time = (dVal-1)*refillTime;
			time = time + refillTime - GetTimeDiff();
		}
		
		print("add notification for energyRefill= " + dVal + " after time in seconds= " + time);
		AddNotification(time, "Get in the game! Your energy is full. Play now to improve your world ranking");
	}
	
	private void AddNotification(float time, string message)
	{
#if !UNITY_ANDROID
		NotificationServices.RegisterForNotificationTypes(NotificationType.Alert | NotificationType.Badge | NotificationType.Sound);
		NotificationServices.CancelAllLocalNotifications();
		
		LocalNotification l = new LocalNotification();
        l.fireDate =  System.DateTime.Now.AddSeconds(time);
		l.alertBody = message;
        l.hasAction = true;
        NotificationServices.ScheduleLocalNotification(l);
#endif
	}
	
	public void CreateWindow(Window.WindowType type, int num)
	{
		GameObject go = Instantiate(Resources.Load("Window"+num)) as GameObject;
		Window wind = go.GetComponent<Window>();
		wind.Init(type);
		go.transform.parent =  GameObject.FindWithTag("CenterAnchor").transform;
		go.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		go.transform.localPosition = Vector3.zero;
	}
	
	public void CheckForChartboostVideo()
	{
		StartCoroutine(CheckVideo());
	}
	private IEnumerator CheckVideo()
	{
		yield return new WaitForSeconds(0.5f);
		if(isProVersion == false)
		{
			int val = PlayerPrefs.GetInt("CBVideo");
			if(val == 0)
			{
				CreateWindow(Window.WindowType.kVideoAd, 2);
			}
			else
			{
				AdManager.SharedController().ShowChartboost();
			}
			val++;
			if(val == 5)
			{
				val = 0;
			}
			PlayerPrefs.SetInt("CBVideo", val);
			PlayerPrefs.Save();
		}
	}
	
	
	#endregion
}

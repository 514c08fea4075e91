/*
 * Runs the Controller on the in-memory UnityEngine, Prime31, store and Chartboost classes. Boot
 * resets their static state, loads the main menu scene and wakes a Controller. Each test then
 * advances game time or calls those classes directly, and checks what the scene, PlayerPrefs and
 * those classes recorded. Because all of this state is shared and static, the tests run one at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ChartboostSDK;
using Prime31;
using UnityEngine;
using Xunit;

//The engine's scene, PlayerPrefs and the stand-ins are static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ControllerTests
{
	private MainMenuScript mainMenu;
	private string me = PlayGameServices.getLocalPlayerInfo().playerId;
	
	//Each test starts clean, as the game starts: the main menu scene, then the Controller from it
	private Controller Boot(RuntimePlatform platform, bool pro = false, bool amazon = false)
	{
		// The last test's Controller outlives LoadLevel, as the game-play test expects, so it is
		// destroyed first; if it were left alive, the new Controller would be a second one.
		if(Controller.SharedController())
		{
			UnityEngine.Object.Destroy(Controller.SharedController().gameObject);
		}
		// Every piece of static state an earlier test may have changed is reset here.
		// Chartboost.shown is not reset, so the tests compare its count before and after.
		PlayerPrefs.DeleteAll();
		PlayGameServices.boards.Clear();
		PlayGameServices.unlocked.Clear();
		PlayGameServices.steps.Clear();
		Social.reported.Clear();
		AppStore.products.Clear();
		Application.platform = platform;
		// LoadLevel removes the last test's labels and anchor before the new menu objects are
		// made.
		Application.LoadLevel("MainMenuScene");
		mainMenu = new GameObject("MainMenu").AddComponent<MainMenuScript>();
		mainMenu.rankText = Label();
		mainMenu.energyText = Label();
		// CreateWindow is expected to hang new windows under the object with this tag.
		new GameObject("CenterAnchor").tag = "CenterAnchor";
		return Wake(pro, amazon);
	}
	
	//As a scene does: inspector values first, then Awake and OnEnable
	private static Controller Wake(bool pro, bool amazon)
	{
		GameObject go = new GameObject("Controller");
		// While the object is inactive, AddComponent does not wake the Controller, so its fields
		// are set before SetActive(true) sends Awake and OnEnable.
		go.SetActive(false);
		Controller controller = go.AddComponent<Controller>();
		controller.isProVersion = pro;
		controller.isAmazon = amazon;
		controller.freeHighScoreGCId = "free.high";
		controller.proHighScoreGCId = "pro.high";
		controller.freeEnergyRefillId = "free.refill";
		controller.proEnergyRefillId = "pro.refill";
		controller.androidHighScore = "high";
		controller.androidTotalScore = "total";
		controller.androidTotalKills = "kills";
		go.SetActive(true);
		return controller;
	}
	
	private static TextMesh Label()
	{
		return new GameObject("Label").AddComponent<TextMesh>();
	}
	
	[Fact]
	public void StartKeepsOneListeningControllerAndSignsInLater()
	{
		Controller controller = Boot(RuntimePlatform.Android);
		Assert.Equal(480, controller.refillTime);
		Assert.Equal("free.high", Controller.highScoreId);
		Assert.Equal("free.refill", Controller.energyRefillId);
		Assert.Equal("kills", Controller.androidTotalKillsKey);
		
		// A second Controller is expected to be destroyed at once. This leaves one shared
		// Controller and one scores handler; with two handlers, each loaded board would be handled
		// twice.
		Controller second = Wake(false, false);
		Assert.False(second);
		Assert.Same(controller, Controller.SharedController());
		Assert.Single(GPGManager.loadScoresSucceededEvent.GetInvocationList());
		
		// Sign-in is expected between 0.1 and 0.25 s. Loading or submitting to the high-score
		// board makes Board create its key.
		MonoBehaviour.AdvanceTime(0.1f);
		Assert.False(PlayGameServices.boards.ContainsKey("high"));
		MonoBehaviour.AdvanceTime(0.15f);
		Assert.True(PlayGameServices.boards.ContainsKey("high"));
	}
	
	[Fact]
	public void OnIPhoneGameCenterSignsInAndTheProductIsSetUpASecondLater()
	{
		Boot(RuntimePlatform.IPhonePlayer);
		// Social.localUser is static, so an earlier iPhone boot would already have left it signed
		// in.
		Social.localUser.authenticated = false;
		MonoBehaviour.AdvanceTime(0.3f);
		Assert.True(Social.localUser.authenticated);
		Assert.Empty(AppStore.products);
		// The product is expected to be requested only later, between 0.3 and 1.1 s after boot.
		MonoBehaviour.AdvanceTime(0.8f);
		Assert.Contains("free.refill", AppStore.products);
	}
	
	[Fact]
	public void ProAndAmazonTakeTheProSettingsAndShowNoVideoAds()
	{
		Controller controller = Boot(RuntimePlatform.Android, true);
		Assert.Equal(360, controller.refillTime);
		Assert.Equal("pro.high", Controller.highScoreId);
		Assert.Equal("pro.refill", Controller.energyRefillId);
		Assert.Equal(180, controller.GetMissionTime());
		int ads = Chartboost.shown.Count;
		controller.CheckForChartboostVideo();
		MonoBehaviour.AdvanceTime(0.5f);
		Assert.Equal(ads, Chartboost.shown.Count);
		Assert.False(GameObject.Find("Window2(Clone)"));
		
		// Amazon alone is expected to count as pro. KTGameCenter.Authenticate skips Google Play
		// when isAmazon is set, so no board should be loaded.
		controller = Boot(RuntimePlatform.Android, false, true);
		Assert.True(controller.isProVersion);
		Assert.Equal(360, controller.refillTime);
		MonoBehaviour.AdvanceTime(0.3f);
		Assert.Empty(PlayGameServices.boards);
	}
	
	[Fact]
	public void SignInShowsTheWorldRanksInTheMenuAndTheProfile()
	{
		Boot(RuntimePlatform.Android);
		// Boards are ranked by value, highest first. On high the player's 500 trails 900, giving
		// rank 2; on total 5 trails 20 and 10, giving rank 3; on kills the player is alone, giving
		// rank 1.
		PlayGameServices.boards["high"] = new Dictionary<string, long> { { "rival", 900 }, { me, 500 } };
		PlayGameServices.boards["kills"] = new Dictionary<string, long> { { me, 40 } };
		PlayGameServices.boards["total"] = new Dictionary<string, long> { { "rival", 20 }, { "other", 10 }, { me, 5 } };
		MonoBehaviour.AdvanceTime(0.3f);
		Assert.Equal("2", mainMenu.rankText.text);
		
		// After a scene change, the profile labels are filled on the next sign-in, which
		// authenticate raises at once with no time advanced.
		Application.LoadLevel("ProfileScene");
		ProfileScript profile = new GameObject("Profile").AddComponent<ProfileScript>();
		profile.highScoreRankText = Label();
		profile.totalScoreRankText = Label();
		profile.killingsRankText = Label();
		PlayGameServices.authenticate();
		Assert.Equal("2", profile.highScoreRankText.text);
		Assert.Equal("3", profile.totalScoreRankText.text);
		Assert.Equal("1", profile.killingsRankText.text);
	}
	
	[Fact]
	public void OnlyAnUnknownSignInErrorIsTriedOnceMore()
	{
		Boot(RuntimePlatform.Android);
		PlayGameServices.nextSignInError = "Network error";
		MonoBehaviour.AdvanceTime(0.3f);
		Assert.Empty(PlayGameServices.boards);
		
		// A network error got no retry, but an unknown error is retried once, at once. The retry
		// succeeds because authenticate clears nextSignInError on each call; a second unknown
		// error gets no retry.
		PlayGameServices.nextSignInError = "Unknown error";
		PlayGameServices.authenticate();
		Assert.True(PlayGameServices.boards.ContainsKey("high"));
		
		PlayGameServices.boards.Clear();
		PlayGameServices.nextSignInError = "Unknown error";
		PlayGameServices.authenticate();
		Assert.Empty(PlayGameServices.boards);
	}
	
	/// <summary>
	/// Sets the Controller's static result fields, then loads the kills board; the scores event
	/// fires before this returns.
	/// </summary>
	private static void LoadKillsBoard(bool shouldAdd)
	{
		Controller.shouldAdd = shouldAdd;
		Controller.killingsScore = 5;
		Controller.totalScore = 100;
		Controller.currentLeaderboardId = Controller.androidTotalKillsKey;
		PlayGameServices.loadScoresForLeaderboard(Controller.androidTotalKillsKey, GPGLeaderboardTimeScope.AllTime, false, false);
	}
	
	[Fact]
	public void AGameResultIsAddedToTheTotalBoards()
	{
		Boot(RuntimePlatform.Android);
		MonoBehaviour.AdvanceTime(0.3f);
		// From 40 kills, adding 5 should submit 45, and the total board gets 100. submitScore
		// keeps a score only if it beats the stored one.
		PlayGameServices.boards["kills"] = new Dictionary<string, long> { { me, 40 } };
		LoadKillsBoard(true);
		Assert.Equal(45, PlayGameServices.boards["kills"][me]);
		Assert.Equal(100, PlayGameServices.boards["total"][me]);
	}
	
	[Fact]
	public void TheTotalBoardsTakeNothingWithoutShouldAddAndTheAmountAloneBesideOthers()
	{
		Boot(RuntimePlatform.Android);
		MonoBehaviour.AdvanceTime(0.3f);
		// With only rivals on the boards, the player's entries should be the bare amounts 5 and
		// 100, not added to 70 or 900.
		PlayGameServices.boards["kills"] = new Dictionary<string, long> { { "rival", 70 } };
		PlayGameServices.boards["total"] = new Dictionary<string, long> { { "rival", 900 } };
		LoadKillsBoard(false);
		Assert.False(PlayGameServices.boards["kills"].ContainsKey(me));
		Assert.False(PlayGameServices.boards["total"].ContainsKey(me));
		
		LoadKillsBoard(true);
		Assert.Equal(5, PlayGameServices.boards["kills"][me]);
		Assert.Equal(100, PlayGameServices.boards["total"][me]);
	}
	
	[Fact]
	public void AnEnergyRefillFillsEnergyOnlyWhenPaid()
	{
		Controller controller = Boot(RuntimePlatform.IPhonePlayer);
		// Waiting 1.1 s lets the delayed request register free.refill; without it the purchase
		// would fail as an unknown product.
		MonoBehaviour.AdvanceTime(1.1f);
		controller.SetCustomEnergy(3);
		// Output is captured to see the failure logged. The store fails every purchase until
		// PayNextPurchase is called, so energy stays at 3.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		controller.PurchaseEnergy();
		Console.SetOut(console);
		Assert.Contains("purchase failed", output.ToString());
		Assert.Equal(3, controller.GetEnergyCount());
		
		// A paid purchase should bring 3 up to 8, the full count at boot, and update the menu
		// label.
		AppStore.PayNextPurchase();
		controller.PurchaseEnergy();
		Assert.Equal(8, controller.GetEnergyCount());
		Assert.Equal("8", mainMenu.energyText.text);
	}
	
	[Fact]
	public void UnlockedLevelsAreOpen()
	{
		Controller controller = Boot(RuntimePlatform.Android);
		Assert.False(controller.IsLevelUnlocked(3));
		controller.UnlockLevel(3);
		Assert.True(controller.IsLevelUnlocked(3));
		Assert.False(controller.IsLevelUnlocked(4));
	}
	
	[Fact]
	public void OnlyAHigherScoreIsKept()
	{
		Controller controller = Boot(RuntimePlatform.Android);
		Assert.True(controller.SetScore(50));
		Assert.False(controller.SetScore(40));
		Assert.Equal(50, controller.GetScore());
	}
	
	[Fact]
	public void GamePlayLoadsItsSceneKeepsTheControllerAndShowsEnergy()
	{
		Controller controller = Boot(RuntimePlatform.Android);
		controller.StartGamePlay(2);
		Assert.Equal("GamePlayScene2", Application.loadedLevelName);
		Assert.False(GameObject.Find("MainMenu"));
		Assert.True(Controller.SharedController() == controller);
		
		GameController game = new GameObject("Game").AddComponent<GameController>();
		game.energyText = Label();
		controller.SetCustomEnergy(5);
		Assert.Equal("5", game.energyText.text);
	}
	
	[Fact]
	public void UnlimitedTimeAndDynamiteAreNotBought()
	{
		Controller controller = Boot(RuntimePlatform.Android);
		Assert.False(controller.IsUnlimitedTimePurchased());
		Assert.False(controller.IsUnlimitedDynamitePurchased());
	}
	
	[Fact]
	public void TheRiderIsKept()
	{
		Controller controller = Boot(RuntimePlatform.Android);
		controller.SetRiderValue(true);
		Assert.True(controller.GetRiderValue());
		controller.SetRiderValue(false);
		Assert.False(controller.GetRiderValue());
	}
	
	[Fact]
	public void MissionsOpenInTheirEnvironmentAndKeepTheBestStars()
	{
		Controller controller = Boot(RuntimePlatform.Android);
		// Missions are expected to be tracked per environment: mission 4, opened in environment 2,
		// stays shut in environment 3, while mission 1 is open from the start.
		controller.envNumber = 2;
		Assert.True(controller.IsMissionUnlocked(1));
		Assert.False(controller.IsMissionUnlocked(4));
		controller.UnlockMission(4);
		Assert.True(controller.IsMissionUnlocked(4));
		controller.envNumber = 3;
		Assert.False(controller.IsMissionUnlocked(4));
		
		controller.envNumber = 2;
		controller.missionNumber = 4;
		controller.SetStars(3);
		controller.SetStars(1);
		Assert.Equal(3, controller.GetStars(4));
		Assert.Equal(2, controller.GetMissionCount());
		Assert.Equal("Two Pigskins\nFind 2 Footballs", controller.GetMissionInfo());
		Assert.Equal(120, controller.GetMissionTime());
	}
	
	[Fact]
	public void TheIOSVersionIsTheMajorVersion()
	{
		Controller controller = Boot(RuntimePlatform.IPhonePlayer);
		// The value is set after boot, so iOSVersion must read it when asked; of 7.0.4, only the
		// major 7 is expected.
		SystemInfo.operatingSystem = "iPhone OS 7.0.4";
		Assert.Equal(7f, controller.iOSVersion);
	}
	
	[Fact]
	public void ThePlayerRecordCountsAndReportsItsAchievements()
	{
		Controller controller = Boot(RuntimePlatform.Android);
		Assert.False(controller.SetHighScore(0));
		Assert.True(controller.SetHighScore(300));
		Assert.False(controller.SetHighScore(200));
		Assert.Equal(300, controller.GetHighScore());
		
		// 99500 reports nothing, but 600 more makes 100100, past 100000. That should be reported
		// at 100 through Social and unlocked on Google Play.
		controller.SetTotalScore(99500);
		Assert.Empty(Social.reported);
		controller.SetTotalScore(600);
		Assert.Equal(100100, controller.GetTotalScore());
		Assert.Equal(101, controller.GetLevel());
		Assert.Contains(Social.reported, r => r.Key.EndsWith("score100000") && r.Value == 100);
		Assert.Contains(PlayGameServices.unlocked, id => id.EndsWith("SCORE_100000"));
		
		// 60 and 50 kills make 110, and the smash100 report follows. Two incremental achievements
		// should be stepped, the first by all 110.
		controller.SetTotalKills(60);
		controller.SetTotalKills(50);
		Assert.Equal(110, controller.GetTotalKills());
		Assert.Contains(Social.reported, r => r.Key.EndsWith("smash100"));
		Assert.Equal(2, PlayGameServices.steps.Count);
		Assert.Equal(110, PlayGameServices.steps["YOUR_ACHIEVEMENT_ID_KILLS_1"]);
		
		controller.SetTotalRainmaker(controller.GetTotalRainmaker());
		controller.SetTotalRainmaker(controller.GetTotalRainmaker());
		controller.SetTotalSnowman(controller.GetTotalSnowman());
		Assert.Equal(2, controller.GetTotalRainmaker());
		Assert.Equal(1, controller.GetTotalSnowman());
	}
	
	[Fact]
	public void EnergyIsSpentCappedAndRefilled()
	{
		Controller controller = Boot(RuntimePlatform.Android);
		Assert.Equal(8, controller.GetEnergyCount());
		Assert.True(controller.DecreaseEnergy());
		Assert.Equal(7, controller.GetEnergyCount());
		Assert.Single(NotificationServices.scheduledLocalNotifications);
		
		controller.SetCustomEnergy(9);
		Assert.Equal("8", mainMenu.energyText.text);
		controller.SetCustomEnergy(0);
		Assert.False(controller.DecreaseEnergy());
		Assert.Equal(0, controller.GetEnergyCount());
		
		// With a 1 s refill time, 2.1 s of real time adds about two units to 2; the range of 4 to
		// 5 allows for the clock.
		controller.refillTime = 1;
		controller.SetCustomEnergy(2);
		Thread.Sleep(2100);
		Assert.InRange(controller.GetEnergyCount(), 4, 5);
		Assert.InRange(controller.GetTimeDiff(), 0, 1);
	}
	
	[Fact]
	public void UpdateEnergyAddsTheRefillOnce()
	{
		Controller controller = Boot(RuntimePlatform.Android);
		controller.refillTime = 1;
		controller.SetCustomEnergy(2);
		Thread.Sleep(2100);
		controller.UpdateEnergy();
		Assert.InRange(controller.GetEnergyCount(), 4, 5);
	}
	
	[Fact]
	public void AWindowIsMadeUnderTheCenterAnchor()
	{
		Controller controller = Boot(RuntimePlatform.Android);
		// The result is expected to be a copy of an object named Window2, so it carries the Clone
		// suffix. Its type should be set, its parent should be the tagged anchor, and its scale
		// should be 1.3.
		controller.CreateWindow(Window.WindowType.kVideoAd, 2);
		GameObject window = GameObject.Find("Window2(Clone)");
		Assert.Equal(Window.WindowType.kVideoAd, window.GetComponent<Window>().type);
		Assert.Same(GameObject.FindWithTag("CenterAnchor").transform, window.transform.parent);
		Assert.Equal(1.3f, window.transform.localScale.x);
	}
	
	[Fact]
	public void EveryFifthVideoCheckOffersTheVideoAndTheOthersShowAnAd()
	{
		Controller controller = Boot(RuntimePlatform.Android);
		int ads = Chartboost.shown.Count;
		// Checks 0 and 5 should open the video window and the other four should show an ad, hence
		// 4. Each window is destroyed so that Find sees only the next one.
		for(int check = 0; check < 6; check++)
		{
			controller.CheckForChartboostVideo();
			MonoBehaviour.AdvanceTime(0.5f);
			GameObject window = GameObject.Find("Window2(Clone)");
			Assert.Equal(check % 5 == 0, (bool)window);
			if(window)
			{
				UnityEngine.Object.Destroy(window);
			}
		}
		Assert.Equal(4, Chartboost.shown.Count - ads);
	}
}

using System;
using UnityEngine;

//The host's part, which Unity plays in the game: it loads the main menu scene and makes its objects, makes the
//Controller from the scene with its inspector values, wakes it and runs a few seconds of frames
public static class Program
{
	public static void Main(string[] args)
	{
		Application.platform = args.Length > 0 ? (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[0]) : RuntimePlatform.Android;
		Application.LoadLevel("MainMenuScene");
		
		MainMenuScript mainMenu = new GameObject("MainMenu").AddComponent<MainMenuScript>();
		mainMenu.rankText = new GameObject("RankText").AddComponent<TextMesh>();
		mainMenu.energyText = new GameObject("EnergyText").AddComponent<TextMesh>();
		new GameObject("CenterAnchor").tag = "CenterAnchor";
		
		GameObject go = new GameObject("Controller");
		go.SetActive(false);
		Controller controller = go.AddComponent<Controller>();
		controller.freeHighScoreGCId = "free.highscore";
		controller.freeTotalScoreGCId = "free.totalscore";
		controller.freeTotalKillsGCId = "free.totalkills";
		controller.freeEnergyRefillId = "free.energyrefill";
		controller.androidHighScore = "board.highscore";
		controller.androidTotalScore = "board.totalscore";
		controller.androidTotalKills = "board.totalkills";
		controller.androidFreePackageName = "com.example.game";
		controller.iosFreeAppId = "100000000";
		go.SetActive(true);
		
		MonoBehaviour.AdvanceTime(3);
	}
}

/*
 * Keeps one lazily made instance that shows a Chartboost interstitial at the "Default" location
 * when asked.
 */
using ChartboostSDK;

public class AdManager
{
	private static AdManager sharedInstance;
	
	public static AdManager SharedController()
	{
		if(sharedInstance == null)
		{
			sharedInstance = new AdManager();
		}
		return sharedInstance;
	}
	
	public void ShowChartboost()
	{
		Chartboost.showInterstitial("Default");
	}
}

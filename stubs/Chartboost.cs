// Stand-in for the Chartboost ad service, which can't be reached here: it keeps and prints what it was asked to show.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public static class Chartboost
	{
		public static List<string> shown = new List<string>();
		
		public static void showInterstitial(string location)
		{
			shown.Add(location);
			Console.WriteLine("Chartboost interstitial shown at " + location);
		}
	}
}

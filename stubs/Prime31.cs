// Stand-in for the Google Play Games plugin (namespace Prime31), which needs a device and Google's servers:
// only the members the game calls. It signs a local player in and keeps boards and achievements in memory;
// each call raises its event at once, on the caller's thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
	public enum GPGLeaderboardTimeScope
	{
		AllTime
	}
	
	public class GPGScore
	{
		public string playerId;
		public string leaderboardId;
		public long value;
		public long rank;
		
		public override string ToString()
		{
			return leaderboardId + ": " + playerId + " " + value + ", rank " + rank;
		}
	}
	
	public class GPGPlayerInfo
	{
		public string playerId;
	}
	
	public static class GPGManager
	{
		public static Action<string> authenticationSucceededEvent;
		public static Action<string> authenticationFailedEvent;
		public static Action licenseCheckFailedEvent;
		public static Action<string> profileImageLoadedAtPathEvent;
		public static Action<string> finishedSharingEvent;
		public static Action userSignedOutEvent;
		public static Action<string> reloadDataForKeyFailedEvent;
		public static Action<string> reloadDataForKeySucceededEvent;
		public static Action<string> loadCloudDataForKeyFailedEvent;
		public static Action<int, string> loadCloudDataForKeySucceededEvent;
		public static Action<string> updateCloudDataForKeyFailedEvent;
		public static Action<int, string> updateCloudDataForKeySucceededEvent;
		public static Action<string> clearCloudDataForKeyFailedEvent;
		public static Action<string> clearCloudDataForKeySucceededEvent;
		public static Action<string> deleteCloudDataForKeyFailedEvent;
		public static Action<string> deleteCloudDataForKeySucceededEvent;
		public static Action<string, string> unlockAchievementFailedEvent;
		public static Action<string, bool> unlockAchievementSucceededEvent;
		public static Action<string, string> incrementAchievementFailedEvent;
		public static Action<string, bool> incrementAchievementSucceededEvent;
		public static Action<string, string> revealAchievementFailedEvent;
		public static Action<string> revealAchievementSucceededEvent;
		public static Action<string, string> submitScoreFailedEvent;
		public static Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
		public static Action<string, string> loadScoresFailedEvent;
		public static Action<List<GPGScore>> loadScoresSucceededEvent;
	}
	
	public static class PlayGameServices
	{
		//Not the plugin's: the stand-in's own state. A test may set the error of the next sign-in
		public static string nextSignInError;
		public static Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();
		public static HashSet<string> unlocked = new HashSet<string>();
		public static Dictionary<string, int> steps = new Dictionary<string, int>();
		private static GPGPlayerInfo localPlayer = new GPGPlayerInfo { playerId = "local player" };
		
		public static void authenticate()
		{
			string error = nextSignInError;
			nextSignInError = null;
			if(error != null)
			{
				GPGManager.authenticationFailedEvent?.Invoke(error);
			}
			else
			{
				GPGManager.authenticationSucceededEvent?.Invoke(localPlayer.playerId);
			}
		}
		
		public static GPGPlayerInfo getLocalPlayerInfo()
		{
			return localPlayer;
		}
		
		private static Dictionary<string, long> Board(string leaderboardId)
		{
			if(!boards.ContainsKey(leaderboardId))
			{
				boards[leaderboardId] = new Dictionary<string, long>();
			}
			return boards[leaderboardId];
		}
		
		public static void submitScore(string leaderboardId, long score)
		{
			Dictionary<string, long> board = Board(leaderboardId);
			long best;
			if(!board.TryGetValue(localPlayer.playerId, out best) || score > best)
			{
				board[localPlayer.playerId] = score;
			}
			Dictionary<string, object> report = new Dictionary<string, object> { { "leaderboardId", leaderboardId }, { "score", board[localPlayer.playerId] } };
			GPGManager.submitScoreSucceededEvent?.Invoke(leaderboardId, report);
		}
		
		public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
		{
			List<GPGScore> scores = new List<GPGScore>();
			foreach(KeyValuePair<string, long> entry in Board(leaderboardId).OrderByDescending(e => e.Value))
			{
				scores.Add(new GPGScore { playerId = entry.Key, leaderboardId = leaderboardId, value = entry.Value, rank = scores.Count + 1 });
			}
			GPGManager.loadScoresSucceededEvent?.Invoke(scores);
		}
		
		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			bool newlyUnlocked = unlocked.Add(achievementId);
			GPGManager.unlockAchievementSucceededEvent?.Invoke(achievementId, newlyUnlocked);
		}
		
		public static void incrementAchievement(string achievementId, int numSteps)
		{
			int current;
			steps.TryGetValue(achievementId, out current);
			steps[achievementId] = current + numSteps;
			// The achievement is never reported as unlocked here, however many steps are added; on
			// Google Play an incremental achievement unlocks once its step count is reached.
			GPGManager.incrementAchievementSucceededEvent?.Invoke(achievementId, false);
		}
	}
	
	public static class Utils
	{
		public static void logObject(object obj)
		{
			if(obj is IDictionary)
			{
				foreach(DictionaryEntry entry in (IDictionary)obj)
				{
					Console.WriteLine(entry.Key + ": " + entry.Value);
				}
			}
			else if(obj is IEnumerable && !(obj is string))
			{
				foreach(object item in (IEnumerable)obj)
				{
					Console.WriteLine(item);
				}
			}
			else
			{
				Console.WriteLine(obj);
			}
		}
	}
}

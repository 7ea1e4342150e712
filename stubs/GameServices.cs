// Stand-in for the cross-platform game-services plugin (sign-in, leaderboards, achievements) and the iOS types that
// LeaderBoardManager's two unregistered callbacks name. A sign-in service is not rebuilt: Connect signs a local player
// in, and scores and achievements are kept in memory and printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> where T : class, new()
	{
		internal static T instance;

		public static T Instance => instance ?? (instance = new T ());
	}
}

namespace SA.Common.Models
{
	public class Result
	{
		public bool IsSucceeded { get; set; }
	}
}

public enum UM_ConnectionState { DISCONNECTED, CONNECTED }

public class UM_PlayerTemplate
{
	public string Name { get; set; }

	public Texture2D SmallPhoto { get; private set; }

	/// <summary>Makes a blank placeholder photo.</summary>
	public void LoadSmallPhoto ()
	{
		SmallPhoto = new Texture2D (48, 48);
	}
}

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
	public static event Action OnPlayerConnected;
#pragma warning disable 67
	public static event Action OnPlayerDisconnected;
#pragma warning restore 67
	readonly Dictionary<string, long> scores = new Dictionary<string, long> ();
	readonly Dictionary<string, float> achievements = new Dictionary<string, float> ();

	public UM_ConnectionState ConnectionSate { get; private set; } = UM_ConnectionState.DISCONNECTED;

	public UM_PlayerTemplate Player { get; private set; }

	public void Connect ()
	{
		ConnectionSate = UM_ConnectionState.CONNECTED;
		Player = new UM_PlayerTemplate { Name = "Local Player" };
		Console.WriteLine ("services: connected as " + Player.Name);
		OnPlayerConnected?.Invoke ();
	}

	/// <summary>Keeps the best score of each leaderboard.</summary>
	public void SubmitScore (string leaderboardId, long score)
	{
		scores[leaderboardId] = Math.Max (score, scores.TryGetValue (leaderboardId, out long best) ? best : 0);
		Console.WriteLine ("services: submitted " + score + " to " + leaderboardId + ", best " + scores[leaderboardId]);
	}

	public void ShowLeaderBoardUI (string leaderboardId)
	{
		Console.WriteLine ("services: leaderboard " + leaderboardId + ": " + (scores.TryGetValue (leaderboardId, out long best) ? best.ToString () : "no score"));
	}

	public void ShowLeaderBoardsUI ()
	{
		Console.WriteLine ("services: leaderboards: " + (scores.Count == 0 ? "no scores" : string.Join (", ", scores.Select (s => s.Key + " " + s.Value))));
	}

	public void UnlockAchievement (string achievementId)
	{
		achievements[achievementId] = 100;
		Console.WriteLine ("services: unlocked " + achievementId);
	}

	public void IncrementAchievement (string achievementId, float percentages)
	{
		achievements[achievementId] = Math.Min (100, (achievements.TryGetValue (achievementId, out float p) ? p : 0) + percentages);
		Console.WriteLine ("services: " + achievementId + " at " + achievements[achievementId] + "%");
	}

	public void ResetAchievements ()
	{
		achievements.Clear ();
		Console.WriteLine ("services: achievements reset");
	}

	public void ShowAchievementsUI ()
	{
		Console.WriteLine ("services: achievements: " + (achievements.Count == 0 ? "none" : string.Join (", ", achievements.Select (a => a.Key + " " + a.Value + "%"))));
	}
}

public enum GK_TimeSpan { ALL_TIME }

public enum GK_CollectionType { FRIENDS }

public class GK_Score
{
	public long LongScore { get; set; }

	public int Rank { get; set; }
}

public class GK_Leaderboard
{
	public GK_Score currentPlayerScore;

	public GK_Score GetCurrentPlayerScore (GK_TimeSpan timeSpan, GK_CollectionType collection) => currentPlayerScore;
}

public class GK_LeaderboardResult : SA.Common.Models.Result
{
	public GK_Leaderboard Leaderboard { get; set; }
}

public class GK_Player
{
	public string Id { get; set; }

	public string Alias { get; set; }
}

public static class GameCenterManager
{
	public static GK_Player Player { get; set; }

	/// <summary>
	/// Does nothing in this stub, so no leaderboard result ever comes back; the iOS plugin requests
	/// the leaderboard's data from Game Center.
	/// </summary>
	public static void LoadLeaderboardInfo (string leaderboardId)
	{
	}
}

public static class IOSNativePopUpManager
{
	/// <summary>
	/// Prints a line here instead of showing the native iOS alert that the plugin opens.
	/// </summary>
	public static void showMessage (string title, string message)
	{
		Console.WriteLine ("popup: " + title + ": " + message);
	}
}

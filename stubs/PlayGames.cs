// Stand-in for Android Native's Google Play Games services: sign-in, leaderboards (the best score
// submitted is kept per board) and achievements (kept until reset); results arrive on a later frame.
// Scores and achievements count only while signed in, and are kept from one start to the next, as
// with the real service.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

public enum GPBoardTimeSpan { ALL_TIME }
public enum GPCollectionType { FRIENDS }

public class GooglePlayConnectionResult
{
	public bool IsSuccess { get; internal set; }
	public string code { get; internal set; }
}

public class GooglePlayResult
{
	public bool IsSucceeded { get; internal set; }
	public string Message { get; internal set; }
}

public class GooglePlayConnection
{
	internal static bool connected;
	public static GooglePlayConnection Instance { get; } = new GooglePlayConnection();
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	internal static void Reset()
	{
		connected = false;
		ActionConnectionResultReceived = null;
	}

	public static bool CheckState() { return connected; }

	public void Connect()
	{
		// Sign-in always succeeds here, one frame later. The real service can also report failure
		// or cancellation.
		Host.Later(() =>
		{
			connected = true;
			Console.WriteLine("[games] signed in");
			if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = true, code = "SUCCESS" });
		});
	}

	public void Disconnect()
	{
		connected = false;
		Console.WriteLine("[games] signed out");
	}
}

public class GPAchievement
{
	public string Id { get; internal set; }
	public string Name { get { return Id; } }
	public string Description { get { return ""; } }
	public string Type { get { return "STANDARD"; } }
	/// <summary>
	/// Every achievement here reads as an unlocked standard one named by its id, with no
	/// description or steps. The real service reports each achievement's own name, state and steps.
	/// </summary>
	public string State { get { return "UNLOCKED"; } }
	public int CurrentSteps { get { return 0; } }
	public int TotalSteps { get { return 0; } }
}

public class GPScore
{
	public long LongScore { get; internal set; }
}

public class GPLeaderBoard
{
	internal long best;
	/// <summary>
	/// The time span and collection are ignored, so this is the player's best ever submitted score
	/// to this board.
	/// </summary>
	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan timeSpan, GPCollectionType collection) { return new GPScore { LongScore = best }; }
}

public class GooglePlayManager
{
	class Kept
	{
		public Dictionary<string, long> Best { get; set; } = new Dictionary<string, long>();
		public List<string> Unlocked { get; set; } = new List<string>();
	}

	readonly Kept kept = Host.Restore<Kept>("games");

	public static GooglePlayManager Instance { get; private set; } = new GooglePlayManager();
	public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;
	public static event Action<GooglePlayResult> ActionAchievementsLoaded;
	public List<GPAchievement> Achievements { get { return kept.Unlocked.Select(id => new GPAchievement { Id = id }).ToList(); } }

	internal static void Reset()
	{
		Instance = new GooglePlayManager();
		ActionLeaderboardsLoaded = ActionAchievementsLoaded = null;
		GooglePlayConnection.Reset();
	}

	public void SubmitScoreById(string leaderboardId, long score)
	{
		if (!GooglePlayConnection.connected) return;
		kept.Best[leaderboardId] = Math.Max(kept.Best.GetValueOrDefault(leaderboardId), score);
		Host.Keep("games", kept);
		Console.WriteLine("[games] score " + score + " submitted to " + leaderboardId);
	}

	public GPLeaderBoard GetLeaderBoard(string leaderboardId) { return kept.Best.TryGetValue(leaderboardId, out long best) ? new GPLeaderBoard { best = best } : null; }

	public void ShowLeaderBoardsUI()
	{
		Console.WriteLine("[games] leaderboards shown");
		Host.Later(() => { if (ActionLeaderboardsLoaded != null) ActionLeaderboardsLoaded(new GooglePlayResult { IsSucceeded = true, Message = "loaded" }); });
	}

	public void UnlockAchievementById(string achievementId)
	{
		if (!GooglePlayConnection.connected || kept.Unlocked.Contains(achievementId)) return;
		kept.Unlocked.Add(achievementId);
		Host.Keep("games", kept);
		Console.WriteLine("[games] achievement unlocked: " + achievementId);
	}

	public void ShowAchievementsUI() { Console.WriteLine("[games] achievements: " + string.Join(", ", kept.Unlocked)); }

	public void ResetAllAchievements()
	{
		kept.Unlocked.Clear();
		Host.Keep("games", kept);
		Console.WriteLine("[games] achievements reset");
	}
}

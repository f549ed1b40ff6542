// Stand-in for Android Native's Google Play Games services: sign-in, leaderboards (the best score
// submitted is kept per board) and achievements (kept until reset); results arrive on a later frame.
// Scores and achievements count only while signed in, as with the real service.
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
	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan timeSpan, GPCollectionType collection) { return new GPScore { LongScore = best }; }
}

public class GooglePlayManager
{
	readonly Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();

	public static GooglePlayManager Instance { get; private set; } = new GooglePlayManager();
	public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;
	public static event Action<GooglePlayResult> ActionAchievementsLoaded;
	public List<GPAchievement> Achievements { get; } = new List<GPAchievement>();

	internal static void Reset()
	{
		Instance = new GooglePlayManager();
		ActionLeaderboardsLoaded = ActionAchievementsLoaded = null;
		GooglePlayConnection.Reset();
	}

	public void SubmitScoreById(string leaderboardId, long score)
	{
		if (!GooglePlayConnection.connected) return;
		if (!boards.TryGetValue(leaderboardId, out GPLeaderBoard board)) boards[leaderboardId] = board = new GPLeaderBoard();
		board.best = Math.Max(board.best, score);
		Console.WriteLine("[games] score " + score + " submitted to " + leaderboardId);
	}

	public GPLeaderBoard GetLeaderBoard(string leaderboardId) { return boards.TryGetValue(leaderboardId, out GPLeaderBoard board) ? board : null; }

	public void ShowLeaderBoardsUI()
	{
		Console.WriteLine("[games] leaderboards shown");
		Host.Later(() => { if (ActionLeaderboardsLoaded != null) ActionLeaderboardsLoaded(new GooglePlayResult { IsSucceeded = true, Message = "loaded" }); });
	}

	public void UnlockAchievementById(string achievementId)
	{
		if (!GooglePlayConnection.connected || Achievements.Any(a => a.Id == achievementId)) return;
		Achievements.Add(new GPAchievement { Id = achievementId });
		Console.WriteLine("[games] achievement unlocked: " + achievementId);
	}

	public void ShowAchievementsUI() { Console.WriteLine("[games] achievements: " + string.Join(", ", Achievements.Select(a => a.Id))); }

	public void ResetAllAchievements()
	{
		Achievements.Clear();
		Console.WriteLine("[games] achievements reset");
	}
}

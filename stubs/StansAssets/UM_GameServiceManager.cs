// Stand-in for Stan's Assets' game services (UM_GameServiceManager, UM_Achievement, UltimateMobileSettings, GooglePlayManager, GameCenterManager and their player templates): a stand-in player, scores and achievements kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager> {
	public static Action OnPlayerConnected = delegate {};

	public UM_PlayerTemplate player;
	readonly Dictionary<string, long> scores = new Dictionary<string, long>();
	readonly HashSet<string> achievements = new HashSet<string>();

	/// <summary>
	/// This connects at once without any sign-in and calls OnPlayerConnected before returning. The
	/// plug-in connects asynchronously and can fail.
	/// </summary>
	public void Connect() {
		player = new UM_PlayerTemplate();
		Console.WriteLine("Game services: connected as " + player.Name);
		OnPlayerConnected();
	}

	public void SubmitScore(string leaderboardId, long score) {
		Console.WriteLine("Game services: score " + score + " to " + leaderboardId);
		if (score > GetCurrentPlayerScore(leaderboardId)) scores[leaderboardId ?? ""] = score;
	}

	public long GetCurrentPlayerScore(string leaderboardId) {
		long score;
		return scores.TryGetValue(leaderboardId ?? "", out score) ? score : 0;
	}

	// The player's place among the kept scores: only the stand-in player's are kept.
	public int GetCurrentPlayerRank(string leaderboardId) { return scores.ContainsKey(leaderboardId ?? "") ? 1 : 0; }

	/// <summary>
	/// Progress is only ever 0 or 100, because only unlocks are kept. The real services also report
	/// partial progress for incremental achievements.
	/// </summary>
	public float GetAchievementProgress(string id) { return achievements.Contains(id) ? 100f : 0f; }
	public float GetAchievementProgress(UM_Achievement achievement) { return GetAchievementProgress(achievement.id); }

	public void UnlockAchievement(string id) {
		Console.WriteLine("Game services: achievement " + id + " unlocked");
		achievements.Add(id);
	}
	public void UnlockAchievement(UM_Achievement achievement) { UnlockAchievement(achievement.id); }

	public void ShowLeaderBoardUI(string leaderboardId) { Console.WriteLine("Game services: show leaderboard " + leaderboardId); }
	public void ShowAchievementsUI() { Console.WriteLine("Game services: show achievements"); }
}

public class UM_PlayerTemplate {
	public string PlayerId = "standin-player", Name = "Stand-in Player";
}

public class UM_Achievement {
	public string id;
}

public class UltimateMobileSettings {
	public static readonly UltimateMobileSettings Instance = new UltimateMobileSettings();

	public UM_Achievement GetAchievementById(string id) { return new UM_Achievement { id = id }; }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {
	public List<string> deviceGoogleAccountList = new List<string>();

	// Knows only the connected stand-in player.
	public GooglePlayerTemplate GetPlayerById(string id) {
		UM_PlayerTemplate p = UM_GameServiceManager.instance.player;
		return p != null && p.PlayerId == id ? new GooglePlayerTemplate { name = p.Name } : null;
	}
}

public class GooglePlayerTemplate {
	public string name, iconImageUrl = string.Empty, hiResImageUrl = string.Empty;
}

public static class GameCenterManager {
	public static GameCenterPlayerTemplate GetPlayerById(string id) { return null; }
}

public class GameCenterPlayerTemplate {
	public string DisplayName;
	public Texture2D Avatar;
}

/*
 * Submits scores to online leaderboards and keeps a local best score per leaderboard. Local bests
 * persist as JSON in ObscuredPrefs. Initialize loads them, and Save writes them. The player's mana
 * level goes to a leaderboard chosen by the selected celebrity. Other scores go through
 * SubmitScore, which updates the local best and then submits online when connected.
 */
using UnityEngine;
using System.Collections.Generic;
using Welrinor;
using Newtonsoft.Json;
using CodeStage.AntiCheat.ObscuredTypes;

public class ScoreManager : WelrinorSingleton<ScoreManager> {
    public const string THREE_CARD_LEADERBOARD = "ThreeCardFind";

    private Dictionary<string, long> localHighScores = new Dictionary<string, long>();

	public void SubmitLevelScore () {

		// Without a chosen celebrity there is no leaderboard id, so nothing is sent.
		if(AppData.Instance.MyCelebrity == Celebrity.NONE) return;

		if (LoginManager.Instance.IsConnected) {
			UM_GameServiceManager.instance.SubmitScore(GetLeaderboardId(), ManaManager.Instance.Level);
		}	

		if (SPFacebook.instance.CanPost){
			SPFacebook.instance.SubmitScore(ManaManager.Instance.Level);
		}
	}

	public int GetRank () {
		if (LoginManager.Instance.IsConnected) {                        
			int rank = UM_GameServiceManager.instance.GetCurrentPlayerRank(GetLeaderboardId());
			// Non-positive ranks from the service are reported as 0.
			if (rank > 0) {
				return rank;
			}
		}
		return 0;
	}

    private string GetLeaderboardId () {
		switch (AppData.Instance.MyCelebrity) {
		case Celebrity.SALMAN:
			return "SalmanMana";
		case Celebrity.AAMIR:
			return "AamirMana";
		case Celebrity.SHAHRUKH:
			return "ShahrukhMana";
		default:
			// Any other celebrity value has no leaderboard and returns null.
			return null;
		}
    }
    
    public void SubmitScore(string leaderboardId, long score)
    {
        // The comparison uses the better of the local and server scores, so the local entry
        // changes only when the new score beats both.
        if (score > GetHighScore(leaderboardId)) {
            localHighScores[leaderboardId] = score;
        }

        if (LoginManager.Instance.IsConnected) {            
            UM_GameServiceManager.instance.SubmitScore(leaderboardId, score);
        }
    }

    public long GetHighScore(string leaderboardId)
    {
        long localHighScore = 0;
        if (!localHighScores.TryGetValue(leaderboardId, out localHighScore)) {
            localHighScore = 0;
        }

        long serverHighScore = UM_GameServiceManager.instance.GetCurrentPlayerScore(leaderboardId);
        // The result is the higher of the local and server scores; a leaderboard never seen
        // locally counts as 0 on the local side.
        return localHighScore > serverHighScore ? localHighScore : serverHighScore;
    }
	
	private string PP_KEY = "leaderboard";
    public void Initialize () {
        // Starts empty when nothing is saved; stored JSON replaces the dictionary wholesale.
        localHighScores = new Dictionary<string, long>();
        if (ObscuredPrefs.HasKey(PP_KEY)) {
			localHighScores = JsonConvert.DeserializeObject<Dictionary<string, long>>(ObscuredPrefs.GetString(PP_KEY));
        }
    }

    protected override void Save () {

        base.Save();

		ObscuredPrefs.SetString(PP_KEY, JsonConvert.SerializeObject(localHighScores));
	}
}

/*
 * Opens the leaderboard whose id was passed to Initialize, or starts a sign-in through
 * LoginManager when not connected.
 */
using UnityEngine;
using Welrinor;

public class LeaderboardButton : WelrinorButtonBase {

	string leaderBoardId = string.Empty;

	public void Initialize(string leaderboardId){
		this.leaderBoardId = leaderboardId;
	}
	
	override protected void OnClick(){
		base.OnClick();

		// The first click marks the leaderboard training step as done and hides this button's help
		// hint.
		if(!HelpScreenConfig.Instance.UserTraining.GameOverLeaderboard){
			HelpScreenConfig.Instance.CompletedGameOverLeaderboard();
			var a = GetComponent<WelrinorButtonAnimated>();
			if(a != null) a.HideHelp();
		}

		if(LoginManager.Instance.IsConnected)
			SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardUI(leaderBoardId);
		else
			LoginManager.Instance.Connect();
	}
}

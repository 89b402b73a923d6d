using Welrinor;

/// <summary>
/// Opens a team's fame leaderboard, the one ScoreManager submits to (SALMAN: "SalmanMana").
/// </summary>
public class HeroLeaderboardButton : WelrinorButtonBase
{
	string leaderboardId;

	public void Initialize(SelectClanUI.Ranking ranking)
	{
		string name = ranking.Celebrity.ToString();
		leaderboardId = name.Substring(0, 1) + name.Substring(1).ToLower() + "Mana";
	}

	protected override void OnClick()
	{
		base.OnClick();
		if (LoginManager.Instance.IsConnected)
			SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardUI(leaderboardId);
		else
			LoginManager.Instance.Connect();
	}
}

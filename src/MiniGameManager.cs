using CodeStage.AntiCheat.ObscuredTypes;
using Welrinor;

/// <summary>
/// Base of the manager placed in each mini-game scene: the game's texts, price and scoring, and the
/// plays that the bonus timer credits and a start uses up, kept across restarts.
/// </summary>
public abstract class MiniGameManager<T> : WelrinorSingletonScene<T>, IMiniGameManager, IMiniGameOver where T : MiniGameManager<T>
{
	string PlayCountKey
	{
		get { return typeof(T).Name + "PlayCount"; }
	}

	public abstract GameOverUI.Data newGameOverUIData();
	public abstract GameOverUI.Result GetResult(int wins, int lose);
	public abstract string GetLeaderboardId();
	public abstract string GetWaitText();
	public abstract int GetDiamondCost();

	public virtual bool ShowCountDown()
	{
		return true;
	}

	public GameOverUI.Data GetGameOverUIData()
	{
		return newGameOverUIData();
	}

	public int GetCount()
	{
		return ObscuredPrefs.GetInt(PlayCountKey, 0);
	}

	public void Increment()
	{
		ObscuredPrefs.SetInt(PlayCountKey, GetCount() + 1);
	}

	/// <summary>
	/// Uses up one play; false when none is left.
	/// </summary>
	public bool Decrement()
	{
		int count = GetCount();
		if (count <= 0)
			return false;
		ObscuredPrefs.SetInt(PlayCountKey, count - 1);
		return true;
	}
}

/// <summary>
/// What the mini-game screen asks of its manager: the plays left, their price and the texts.
/// </summary>
public interface IMiniGameManager
{
	int GetCount();
	void Increment();
	bool Decrement();
	int GetDiamondCost();
	string GetLeaderboardId();
	string GetWaitText();
	bool ShowCountDown();
}

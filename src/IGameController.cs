/// <summary>
/// A mini-game's play controller, started by MiniGameManagerUI.
/// </summary>
public interface IGameController
{
	void CounterStarted();
	void StartGame(bool countDownOccured);
}

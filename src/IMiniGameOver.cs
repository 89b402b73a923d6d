/// <summary>
/// What the game-over screen takes from a mini-game: its data, and a result from the win and lose
/// counts.
/// </summary>
public interface IMiniGameOver
{
	GameOverUI.Data GetGameOverUIData();
	GameOverUI.Result GetResult(int wins, int lose);
}

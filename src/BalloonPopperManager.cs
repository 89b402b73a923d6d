/*
 * Supplies the balloon game's end-screen settings and scoring to the shared mini-game manager. A
 * run's score is 3 per win minus 2 per loss; it is looked up in the star bands, and the star count
 * picks the mana bonus.
 */
using Welrinor;
using UnityEngine;

public class BalloonPopperManager : MiniGameManager<BalloonPopperManager> {
	private const string LEADERBOARD_ID = "BalloonPopper";

	private WelrinorBetween<int, int>[] scoreStarBand = new WelrinorBetween<int, int>[]{
		new WelrinorBetween<int,int>(1, 21, 40), new WelrinorBetween<int,int>(2, 41, 60), new WelrinorBetween<int,int>(3, 61, int.MaxValue)};

	public override GameOverUI.Data newGameOverUIData() {
		GameOverUI.Data data = new GameOverUI.Data ();
		data.leaderboardId = LEADERBOARD_ID;
		data.winSprites = new Sprite[] { AppData.Instance.GetHeroSprite(Celebrity.NONE, AppData.HeroSpriteType.BALLOON) };
		data.loseSprites = AppData.Instance.GetOpponentSprite(Celebrity.NONE, AppData.HeroSpriteType.BALLOON);
		data.goodScore = 20;
		data.blinkTime = 2f;
		data.showWinLoseCounter = true;
		return data;
	}

	/// <summary>
	/// Example: 10 wins and 3 losses give 30 - 6 = 24.
	/// </summary>
	int GetNetScore (int wins, int lose)
	{
		return 3 * wins - 2 * lose;
	}

	public override GameOverUI.Result GetResult (int wins, int lose)
	{
		GameOverUI.Result result = new GameOverUI.Result ();
		result.score = GetNetScore (wins, lose);
		// Any star count other than 1, 2 or 3, including the 0 passed here, gets the zero-star
		// mana bonus below.
		result.numStars = WelrinorRandom.GetBetween (result.score, scoreStarBand, 0);
		if (result.numStars == 1) {
			result.manaBonus = AppConfig.BalloonPopper.ManaBonus.OneStar;
		} else if (result.numStars == 2) {
			result.manaBonus = AppConfig.BalloonPopper.ManaBonus.TwoStar;
		} else if (result.numStars == 3) {
			result.manaBonus = AppConfig.BalloonPopper.ManaBonus.ThreeStar;
		} else {
			result.manaBonus = AppConfig.BalloonPopper.ManaBonus.ZeroStar;
		}
		if (result.score >= 30) {
			// Integer division pays 100 gold per full 3 points above 30: 30 gives 0, 35 gives 100,
			// 36 gives 200.
			result.goldBonus = 100 * ((result.score - 30) / 3);
		}
		return result;
	}

	public override string GetLeaderboardId() {
		return LEADERBOARD_ID;
	}

	public override string GetWaitText() {
		return AppData.Instance.GetHeroName () + " will come in ";
	}

	public override int GetDiamondCost() {
		return AppConfig.BalloonPopper.BoostCost.PlayNowDiamond;
	}

	public override bool ShowCountDown() {
		return !HelpScreenConfig.Instance.BalloonPopperHelp;
	}
}

/*
 * Supplies the quiz mini-game's scoring rules to the shared MiniGameManager base. These cover the
 * leaderboard id, the sprites and good-score threshold shown on the game-over screen, and the
 * diamond cost to play now. GetResult turns the number of correct answers into a star count from
 * scoreStarBand, a mana bonus for that star count, and a gold bonus above 20 points.
 */
using UnityEngine;
using Welrinor;

public class QuizManager : MiniGameManager<QuizManager> {
	private const string LEADERBOARD_ID = "Quiz";

	public Sprite correctSprite;
	
	public Sprite wrongSprite;

	private WelrinorBetween<int, int>[] scoreStarBand = new WelrinorBetween<int, int>[] {
		new WelrinorBetween<int, int>(1, 10, 18), 
		new WelrinorBetween<int, int>(2, 19, 35), 
		new WelrinorBetween<int, int>(3, 36, int.MaxValue),
	};

	public override GameOverUI.Data newGameOverUIData () {
		return new GameOverUI.Data {
			leaderboardId = LEADERBOARD_ID,
			
			winSprites = new Sprite[] {correctSprite},
			
			loseSprites = new Sprite[] {wrongSprite},
			
			goodScore = 20
		};
	}

	public override string GetLeaderboardId () {
		return LEADERBOARD_ID;
	}

	public override string GetWaitText () {
		return AppData.Instance.GetHeroName(Celebrity.NONE, false, string.Empty) + " is quizzing other fans. Wait for ";
	}
	
	public override int GetDiamondCost () {
		return AppConfig.Quiz.BoostCost.PlayNowDiamond;
	}

	public override GameOverUI.Result GetResult (int wins, int lose) {

		GameOverUI.Result result = new GameOverUI.Result();
		result.score = wins;		
		// The score is looked up in scoreStarBand, with 0 passed as the fallback.
		result.numStars = WelrinorRandom.GetBetween<int, int>(result.score, scoreStarBand, 0);		        
		if (result.numStars == 1) {
			result.manaBonus = AppConfig.Quiz.ManaBonus.OneStar;
		} else if (result.numStars == 2) {
			result.manaBonus = AppConfig.Quiz.ManaBonus.TwoStar;
		} else if (result.numStars == 3) {
			result.manaBonus = AppConfig.Quiz.ManaBonus.ThreeStar;
		} else {
			result.manaBonus = AppConfig.Quiz.ManaBonus.ZeroStar;
		}

		if(result.score >= 20) {
			// Integer division pays 100 gold per two points above 20: a score of 25 gives 100 × 2
			// = 200, while 20 or 21 gives 0.
			result.goldBonus = 100 * ((result.score - 20)/2);
		}

		return result;
	}
}

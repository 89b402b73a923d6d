/*
 * Gives the shared mini-game base the card matcher's scoring and game-over data. Wins are weighted
 * by stage and losses subtracted, and the score then sets the star count, mana bonus and gold
 * bonus.
 */
using UnityEngine;
using Welrinor;

public class CardMatcherManager : MiniGameManager<CardMatcherManager>
{
    const string LEADERBOARD_ID = "CardMatcher";

    /// <summary>
    /// Wins held by each stage: a win in stage i is worth i+1 points, and wins beyond all 32 are
    /// worth 5 each.
    /// </summary>
    int[] levelMatches = new int[5] {5, 5, 7, 7, 8};
    /// <summary>
    /// Score bands for one, two and three stars: 30 to 50, 51 to 80, and 81 upward.
    /// </summary>
    WelrinorBetween<int, int>[] scoreStarBand = new WelrinorBetween<int, int>[3] {new WelrinorBetween<int, int>(1, 30, 50), new WelrinorBetween<int, int>(2, 51, 80), new WelrinorBetween<int, int>(3, 81, int.MaxValue)};

    public Sprite correctSprite, wrongSprite;

    public override GameOverUI.Data newGameOverUIData()
    {
        return new GameOverUI.Data()
        {
            leaderboardId = LEADERBOARD_ID,
            winSprites = new Sprite[]{correctSprite},
            loseSprites = new Sprite[]{wrongSprite},
            goodScore = 20,
            showWinLoseCounter = true
        };
    }

    /// <summary>
    /// Example with 12 wins and 2 losses: stage 1 uses 5 wins for 5 points, leaving 7. Stage 2 uses
    /// 5 for 10, leaving 2. In stage 3, 2 is less than 7, so it adds 3*2 = 6 and breaks, for 21.
    /// Subtracting the losses gives 21 - 2 = 19.
    /// </summary>
    int GetNetScore(int wins, int lose)
    {
        int score = 0;
        for (int i = 0; i < levelMatches.Length; i++)
        {
            if (wins < levelMatches[i])
            {
                score += (i + 1) * wins;
                wins = 0;
                break;
            }
            wins -= levelMatches[i];
            score += (i + 1) * levelMatches[i];
        }
        // After a break, wins is 0 and this adds nothing; only when all 32 stage wins are used do
        // the leftovers score 5 each.
        score += levelMatches.Length * wins;

        return score - lose;
    }

    public override GameOverUI.Result GetResult(int wins, int lose)
    {
        GameOverUI.Result result = new GameOverUI.Result();

        result.score = this.GetNetScore(wins, lose);

        result.numStars = WelrinorRandom.GetBetween<int, int>(result.score, this.scoreStarBand, 0);

        if (result.numStars == 1)
        {
            result.manaBonus = AppConfig.CardMatcher.ManaBonus.OneStar;
        }
        else if (result.numStars == 2)
        {
            result.manaBonus = AppConfig.CardMatcher.ManaBonus.TwoStar;
        }
        else if (result.numStars == 3)
        {
            result.manaBonus = AppConfig.CardMatcher.ManaBonus.ThreeStar;
        }
        else
        {
            result.manaBonus = AppConfig.CardMatcher.ManaBonus.ZeroStar;
        }

        if (result.score >= 30)
        {
            // Integer division pays 100 gold per full 3 points above 30: a score of 38 gives 100 *
            // (8 / 3) = 200.
            result.goldBonus = 100 * ((result.score - 30) / 3);
        }

        return result;
    }

    public override string GetWaitText()
    {
        return AppData.Instance.GetHeroName(Celebrity.NONE, false, string.Empty) + " is playing with other fans. Wait for ";
    }


    public override int GetDiamondCost()
    {
        return AppConfig.CardMatcher.BoostCost.PlayNowDiamond;
    }

    public override string GetLeaderboardId()
    {
        return LEADERBOARD_ID;
    }
}

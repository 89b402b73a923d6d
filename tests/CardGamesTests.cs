/*
 * Tests that play the card-matcher and three-card-find mini-games through the GameTest command
 * helpers. Do sends taps, waits and calls. Show, TextOf and Printed read back the scene and the
 * log. The tests assert on board size, score, gold, fame, saved unlock state and tutorial flags.
 * ClearBoard plays whole card-matcher boards by reading Board() again after every tap. Bet seeds
 * the random draw before a card is revealed, so a win or a loss comes out as asked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CardMatchNewGUI;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;

public class CardGamesTests : GameTest
{
	// The dealt cards as show prints them, each with the face or the back its image shows.
	Dictionary<string, string> Board()
	{
		// Keeps only the show lines whose name is "Card" followed by a digit, such as "Card3",
		// which leaves out buttons like "CardMatcher". The key is the first word of the line and
		// the value is the last, which reads "BACK" while the card is face down.
		return Show("button").Where(l => l.StartsWith("Card") && char.IsDigit(l[4])).ToDictionary(l => l.Split(' ')[0], l => l.Split(' ').Last());
	}

	// Opens two cards at a time with a perfect memory of the faces shown until the board is cleared; returns the misses.
	int ClearBoard()
	{
		// seen maps each opened card to the face it showed, and stays filled across the whole
		// board.
		var seen = new Dictionary<string, string>();
		int misses = 0;
		// The loop walks the card names taken at the start, but it reads Board() again at each
		// step, because each tap changes the faces.
		foreach (string card in Board().Keys)
		{
			// A card that no longer shows its back has already been matched or opened in this
			// pass, so it is skipped.
			if (Board()[card] != "BACK")
				continue;
			Do("tap " + card);
			string face = seen[card] = Board()[card];
			// The partner is a card already seen with the same face, or else the first card never
			// opened. For example, if Card1 shows X and Card4 showed X earlier, Card4 is tapped;
			// otherwise it is the first card not yet in seen.
			string other = seen.Keys.FirstOrDefault(k => k != card && seen[k] == face) ?? Board().Keys.First(k => !seen.ContainsKey(k));
			Do("tap " + other);
			// A pair whose faces differ counts as a miss, and the test waits 0.7 s before it opens
			// the next pair.
			if ((seen[other] = Board()[other]) != face)
			{
				misses++;
				Do("wait 0.7");
			}
		}
		// The last wait lets the next board be dealt before the caller reads Board() again.
		Do("wait 0.7");
		return misses;
	}

	[Fact]
	public void CardMatcherRoundDealsPairsGrowsLevelsAndScoresAtTimeOut()
	{
		ToMap(PastTheTutorial);
		Do("tap CardMatcher", "wait 21");
		Assert.Equal(8, Application.loadedLevel);
		// The first board holds 10 face-down cards, which makes 5 pairs.
		Assert.Equal(Enumerable.Repeat("BACK", 10), Board().Values);
		Do("tap AddTimeBoost");
		// The boost takes 300 gold from the 1500 that EconomyTests shows at the start.
		Assert.Equal(1200, Gold);
		Assert.False(Find<CardMatcherBoost>().addTimeButton.interactable);

		// The board sizes go 10, 10, 14, 14, 16, so each cleared board deals the next one, and its
		// size is checked after each clear.
		int misses = ClearBoard();
		Assert.Equal(10, Board().Count);
		misses += ClearBoard();
		Assert.Equal(14, Board().Count);
		misses += ClearBoard();
		Assert.Equal(14, Board().Count);
		misses += ClearBoard();
		Assert.Equal(16, Board().Count);
		Do("wait 90");
		Assert.Equal("x24", TextOf("winScore"));
		Assert.Equal("x" + misses, TextOf("missScore"));
		// Pairs are worth the board's number: 5×1 + 5×2 + 7×3 + 7×4 = 64, minus one per miss. The
		// 24 pairs in winScore are 5+5+7+7.
		int score = 5 + 5 * 2 + 7 * 3 + 7 * 4 - misses;
		Assert.Equal(score.ToString(), TextOf("netScore"));
		// 30 to 50 is one star, 51 to 80 two; each full 3 points above 30 pay 100 gold.
		Assert.Equal(score > 50 ? Color.white : Color.black, Find<StarManager>().middle.color);
		// The integer division keeps only whole steps of 3. A score of 61 pays 100×(31/3) = 1000,
		// which gives 2200 gold.
		Assert.Equal(1200 + 100 * ((score - 30) / 3), Gold);
	}

	/// <summary>
	/// These mark the four tutorial steps that come before the card matcher as done.
	/// </summary>
	static void StepsBeforeTheCardMatcher()
	{
		var help = HelpScreenConfig.Instance;
		help.CompletedBalloonPopper();
		help.CompletedQuiz();
		help.CompletedThreeCardFind();
		help.CompletedBedroom();
	}

	[Fact]
	public void CardMatcherUnlocksAfterTheGiftStepAndStaysUnlocked()
	{
		ToMap(() =>
		{
			StepsBeforeTheCardMatcher();
			LoginManager.Instance.FbPromptRejected();
		});
		var button = Find<CardMatcherLevelButton>();
		Image image = button.GetComponent<Image>();
		Do("wait 6");
		Assert.Equal(button.lockedPhoto, image.sprite);
		Assert.Contains("Toast: Get more famous to unlock new game", Printed("tap CardMatcher"));
		Assert.Equal(button.lockedPhoto, image.sprite);

		Do("tap PinkGift", "wait 6");
		Assert.Equal("Bangalore - Let's unlock new game", TextOf("SpeechText"));
		Assert.Equal(button.unlockedPhoto, image.sprite);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f), image.color);
		Assert.Contains("Toast: New Game Unlocked", Printed("tap CardMatcher", "wait 1.5"));
		Assert.Equal(1, button.unlocking.transform.childCount);
		Do("wait 8");
		Assert.Equal(8, Application.loadedLevel);
		// The unlock is saved in ObscuredPrefs under the button's name. UNLCOKED is the enum
		// member's own spelling.
		Assert.Equal((int)CardMatcherLevelButton.State.UNLCOKED, ObscuredPrefs.GetInt("CardMatcherLevelButton", 0));

		Do("tap Home", "wait 8");
		button = Find<CardMatcherLevelButton>();
		Assert.Equal(button.unlockedPhoto, button.GetComponent<Image>().sprite);
		Assert.Equal(Color.white, button.GetComponent<Image>().color);
		Assert.Contains("Toast: Get more famous to unlock new game", Printed("tap ComingSoon"));
	}

	// Drops the chips on the third card of a new board and reveals it, the roll (0 to 1) set as asked.
	void Bet(Func<double, bool> roll, params string[] chips)
	{
		Do("wait 4");
		foreach (string chip in chips)
			Do("call Card3:DropGameObj.OnDrop " + chip);
		// The seed is the first one from 0 to 999 whose first System.Random double passes roll. It
		// is given to UnityEngine.Random just before the tap that reveals the card.
		UnityEngine.Random.InitState(Enumerable.Range(0, 1000).First(s => roll(new System.Random(s).NextDouble())));
		Do("tap Card3", "wait 7");
	}

	// The chance lies between 33% and 66%.
	static bool Win(double roll) { return roll < 0.3; }
	/// <summary>
	/// Both thresholds lie outside the 33% to 66% band of the chance, so a Win roll always wins and
	/// a Lose roll always loses.
	/// </summary>
	static bool Lose(double roll) { return roll > 0.7; }

	[Fact]
	public void ThreeCardFindBetsPaysWinsDoubleAndTheHostSendsTheLearnerOn()
	{
		ToMap(() =>
		{
			HelpScreenConfig.Instance.CompletedBalloonPopper();
			HelpScreenConfig.Instance.CompletedQuiz();
		});
		Assert.StartsWith("Goa - Gamble time", TextOf("SpeechText"));
		Do("wait 4", "tap ThreeCardFind", "wait 6");
		Assert.Equal(9, Application.loadedLevel);
		Assert.Equal(new[] { "Chip10", "Chip50", "Chip100" }, Show("drag"));
		Assert.Equal("Place Bets: Drag chips on card", TextOf("Message"));

		Do("call Card3:DropGameObj.OnDrop Chip100");
		// The 100 chip is taken at once: 1500 − 100 = 1400.
		Assert.Equal(1400, Gold);
		Assert.Equal("100", Engine.SceneObjects.Single(go => go.name == "Card3").GetComponent<CardUI>().goldValueText.text);
		Assert.Equal("Tap money card to see", TextOf("Message"));
		Bet(Win, "Chip50");
		// Adding the 50 chip brings the stake to 150 and the balance to 1350. The win pays double
		// the stake, 300.
		Assert.Equal(1350 + 300, Gold);
		Assert.Equal(3, ManaManager.Instance.Mana);
		Assert.Equal("New High Score: 1", TextOf("Message"));

		Bet(Lose, "Chip10");
		// The loss keeps the 10 staked: 1650 − 10 = 1640.
		Assert.Equal(1640, Gold);
		Assert.Equal(4, ManaManager.Instance.Mana);
		Assert.Equal("Score: 1   Best: 1", TextOf("Message"));
		Assert.False(HelpScreenConfig.Instance.UserTraining.Bedroom);

		Bet(Win, "Chip10");
		// The 10 staked comes back as 20, so 1640 − 10 + 20 = 1650. Fame reaches 5, which fills
		// level 1 and gives level 2.
		Assert.Equal(1650, Gold);
		Assert.Equal(2, ManaManager.Instance.Level);
		Assert.Equal(2, ScoreManager.Instance.GetHighScore("ThreeCardFind"));
		Do("wait 5");
		Assert.StartsWith("You can gamble anytime later", TextOf("SpeechText"));
		Assert.True(HelpScreenConfig.Instance.UserTraining.ThreeCardFind);
	}

	[Fact]
	public void CardMatcherStaysLockedBelowLevelFiveAndGetsReadyAtIt()
	{
		ToMap(StepsBeforeTheCardMatcher);
		var button = Find<CardMatcherLevelButton>();
		ManaManager.Instance.Add(5 + 6 + 8 + 9);
		Do("wait 6");
		Assert.Equal(4, ManaManager.Instance.Level);
		Assert.Contains("Toast: Get more famous to unlock new game", Printed("tap CardMatcher"));
		Assert.Equal(button.lockedPhoto, button.GetComponent<Image>().sprite);
		Assert.False(Shown("ComingSoon"));

		ManaManager.Instance.Add(1);
		Assert.Contains("Toast: Get more famous to unlock new game", Printed("wait 1", "tap CardMatcher"));
		Assert.Equal(button.unlockedPhoto, button.GetComponent<Image>().sprite);
		Assert.Equal(1, button.readyToUnlock.transform.childCount);
		Assert.Equal((int)CardMatcherLevelButton.State.READY_TO_UNLOCK, ObscuredPrefs.GetInt("CardMatcherLevelButton", 0));
	}

	[Fact]
	public void CardMatcherAddTimeShortOfGoldOffersGoldAndAddsNoTime()
	{
		ToMap(PastTheTutorial);
		// This leaves 200 gold, below the 300 the add-time boost costs in the first test.
		GoldManager.Instance.Subtract(1300);
		Do("tap CardMatcher", "wait 21");
		Do("tap AddTimeBoost");
		Assert.Contains("gold", TextOf("mainText"), StringComparison.OrdinalIgnoreCase);
		Do("tap Close", "wait 1");
		Assert.Equal(200, Gold);
		Assert.True(Find<CardMatcherBoost>().addTimeButton.interactable);
		// The result is still missing after 58 s and shows 0 within 10 s more, so no time was
		// added.
		Do("wait 58");
		Assert.Null(TextOf("netScore"));
		Do("wait 10");
		Assert.Equal("0", TextOf("netScore"));
	}

	[Fact]
	public void ThreeCardFindShowsChipsByBalanceAndOffersGoldWhenShort()
	{
		ToMap(PastTheTutorial);
		// With 60 gold left, only the chips the balance covers are offered.
		GoldManager.Instance.Subtract(1440);
		Do("tap ThreeCardFind", "wait 6");
		Assert.Equal(new[] { "Chip10", "Chip50" }, Show("drag"));
		// The first 50 drops the balance to 10. The second 50 is refused with the gold offer, and
		// the card keeps the 50 already staked.
		Do("call DropGameObj.OnDrop Chip50", "call DropGameObj.OnDrop Chip50");
		Assert.Equal("Not enough gold", TextOf("titleText"));
		Assert.Equal(10, Gold);
		Assert.Equal("50", TextOf("goldValueText"));
	}
}

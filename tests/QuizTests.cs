using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class QuizTests : GameTest
{
	static string[] Answers()
	{
		return Quiz.answerUIList.Where(a => a.gameObject.activeInHierarchy).Select(a => a.answer.text).ToArray();
	}

	[Fact]
	public void RoundServesQuestionsByLevelAndEndsOnAWrongAnswer()
	{
		OpenQuiz();
		Assert.StartsWith("1. ", TextOf("questionText"));
		Assert.Equal(new[] { Quiz.item.Answer }.Concat(Quiz.item.OtherAnswers).OrderBy(a => a), Answers().OrderBy(a => a));
		// Of 4 questions a level, level 1 rises after 1, level 2 after 2, level 3 after 3.
		for (int level = 1; level <= 3; level++)
			for (int i = 0; i < level; i++)
			{
				Assert.Equal(level, Quiz.item.difficulty);
				AnswerRight();
			}
		Assert.Equal("4 / 5", TextOf("levelText"));
		Assert.Equal(4, Quiz.item.difficulty);
		Assert.StartsWith("7. ", TextOf("questionText"));

		// Not yet trained in the quiz: a wrong answer ends the round, scored 6 with no star.
		Do("tap " + Answer(false), "wait 4");
		Assert.Null(TextOf("cost"));
		Assert.Equal("6", TextOf("netScore"));
		// 6 mana: 5 fill level 1.
		Assert.Equal(2, ManaManager.Instance.Level);
		Assert.Equal(1, ManaManager.Instance.Mana);
		// The round's clock stops with it: running out later scores nothing twice.
		Do("wait " + AppConfig.Quiz.PLAY_TIME);
		Assert.Equal(2, ManaManager.Instance.Level);
	}

	[Fact]
	public void TimeOutEndsTheRoundAndScoresStarsManaAndGold()
	{
		OpenQuiz();
		int gold = Gold;
		for (int i = 0; i < 22; i++)
			AnswerRight();
		Assert.Null(TextOf("netScore"));
		Do("wait " + AppConfig.Quiz.PLAY_TIME, "wait 3");
		Assert.Equal("22", TextOf("netScore"));
		// 19 to 35 wins: two stars, 17 mana; 100 gold for each two wins above 20.
		StarManager stars = Find<GameOverUI>().starManager;
		Assert.NotEqual(Color.black, stars.middle.color);
		Assert.Equal(Color.black, stars.right.color);
		Assert.Equal(gold + 100, Gold);
		Assert.Equal(3, ManaManager.Instance.Level);
		Assert.Equal(6, ManaManager.Instance.Mana);
	}

	[Fact]
	public void OnceTrainedAWrongAnswerOffersPaidContinues()
	{
		OpenQuiz();
		HelpScreenConfig.Instance.CompletedQuiz();
		Do("tap " + Answer(false), "wait 1");
		Assert.Equal("2", TextOf("cost"));
		Do("wait 1", "tap Continue", "wait 6");
		Assert.Equal(3, Diamonds);
		Assert.True(Quiz.answerCanvasGroup.interactable);

		// The second continue costs 4: too few diamonds opens the diamond offer; declining ends the round.
		Do("tap " + Answer(false), "wait 1");
		Assert.Equal("4", TextOf("cost"));
		Do("wait 1", "tap Continue");
		Assert.Contains("diamond", TextOf("mainText"), StringComparison.OrdinalIgnoreCase);
		Assert.Equal(3, Diamonds);
		Do("tap Close", "tap NoThanks", "wait 3");
		Assert.Equal("0", TextOf("netScore"));
	}

	[Fact]
	public void BoostsSpendGoldOrOpenTheGoldOffer()
	{
		OpenQuiz();
		int gold = Gold;
		string question = TextOf("questionText");
		Do("tap FiftyFifty");
		Assert.Equal(2, Answers().Length);
		Assert.Contains(Quiz.item.Answer, Answers());
		Do("tap Hint");
		Assert.Equal(Quiz.item.Hint, TextOf("hintText"));
		Do("tap AskFriend", "wait 1");
		Assert.Equal(question, Find<SharePhotoUI>().input.text);
		Do("tap CloseShare", "tap SkipQuestion", "wait 6");
		Assert.NotEqual(question, TextOf("questionText"));
		Assert.Equal(4, Answers().Length);
		Assert.Null(TextOf("hintText"));
		Assert.Equal(gold - 200 - 250 - 300, Gold);

		// Short of gold (training keeps 250): the skip is not given and the gold offer opens.
		GoldManager.Instance.Subtract(Gold);
		question = TextOf("questionText");
		Do("tap SkipQuestion", "wait 6");
		Assert.Equal(question, TextOf("questionText"));
		Assert.Equal(250, Gold);
		Assert.Contains("gold", TextOf("mainText"), StringComparison.OrdinalIgnoreCase);
	}

	[Fact]
	public void RowsOfAWrongFieldCountAreLeftOut()
	{
		string table = Path.Combine(AppContext.BaseDirectory, "Resources", "Quiz", "Quiz.csv");
		string shipped = File.ReadAllText(table);
		try
		{
			// Both refused rows are of level 1: kept, one of them would be the first question.
			File.WriteAllText(table, "1|||Images/Blank|||Too few?|||A|||B|||C|||hint|||1\n"
				+ "2|||Images/Blank|||Too many?|||A|||B|||C|||D|||hint|||1|||extra\n"
				+ "3|||Images/Blank|||Kept?|||Yes|||No|||Maybe|||Never|||hint|||2\n");
			OpenQuiz();
			Assert.Equal("1. Kept?", TextOf("questionText"));
			AnswerRight();
			Assert.Equal("2. Kept?", TextOf("questionText"));
		}
		finally
		{
			File.WriteAllText(table, shipped);
		}
	}
}

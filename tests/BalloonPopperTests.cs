using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Type = Balloon.BalloonType;

public class BalloonPopperTests : GameTest
{
	// The player's path: guest login, Salman's team, a host, the map, the balloon popper; the first free
	// play (credited by the bonus timer) opens the help screen.
	void ToBalloonPopper()
	{
		UnityEngine.Random.InitState(10);
		Start();
		Do("call Loader.GuestLoginClicked", "wait 2", "tap Salman", "wait 25", "tap Deepika", "wait 1", "tap ConfirmHost",
			"wait 30", "tap Home", "wait 20", "tap BalloonPopper");
		Assert.Equal(6, Application.loadedLevel);
		Until(() => !string.IsNullOrEmpty(TextOf("firstLine")));
	}

	// The first round (in training) ended at once, then the lobby again.
	void ToTrainedLobby()
	{
		ToBalloonPopper();
		Do("tap HelpScreen", "wait 1", "tap Exit", "wait 4", "tap Replay", "wait 1");
	}

	// A balloon of that kind as show lists it among the contacts, its sprite telling the kind.
	string Next(Type type)
	{
		string name = type.ToString(), sprite = type == Type.GOLD || type == Type.BOMB ? name.ToLower() : type == Type.NONE ? "balloon" : "balloon" + name[0] + name.Substring(1).ToLower();
		string line = null;
		Until(() => (line = Show("contact").FirstOrDefault(l => l.StartsWith("Balloon") && l.EndsWith(" " + sprite))) != null);
		return line.Split(' ')[0];
	}

	// The player taps the play area; the bomb that spawns meets the balloon.
	string Tap(Type type)
	{
		string balloon = Next(type);
		Do("call BalloonPopperGameScreen.Tapped 640,360", "call Bomb.OnTriggerEnter2D " + balloon);
		return balloon;
	}
	void ToTop(Type type) { Do("call UpperWall.OnCollisionEnter2D " + Next(type)); }

	static bool Playing { get { return Find<BalloonGameController>().isGameActive; } }
	static int Mana { get { return Enumerable.Range(1, ManaManager.Instance.Level - 1).Sum(l => LevelMana.GetNum(l)) + ManaManager.Instance.Mana; } }

	[Fact]
	public void LobbyNamesTheHeroAndItsTimerCreditsAFreePlay()
	{
		ToBalloonPopper();
		Assert.Equal("Support Chulbul Dabbang Pandey to reach the top", TextOf("firstLine"));
		Assert.Equal("Pop Mr. Perfectionist and  Baadshah King Khan by tapping them", TextOf("secondLine"));
		Assert.Equal(0, BalloonPopperManager.Instance.GetCount());
		Assert.Equal(5, Diamonds);
		Assert.False(Playing);
		Do("tap HelpScreen");
		Assert.True(Playing);

		Do("tap Exit", "wait 4", "tap Replay", "wait 1");
		Assert.Equal("Chulbul Dabbang Pandey will come in ", TextOf("WaitText"));
		Assert.Matches("04:5[0-9]", TextOf("timerText"));
		Do("wait 10");
		Assert.Matches("04:4[0-9]", TextOf("timerText"));
		Assert.False(Playing);
	}

	[Fact]
	public void PlayNowCostsTheDiamondsAskedOrOpensTheOfferWhenShort()
	{
		ToTrainedLobby();
		Assert.Equal("1", TextOf("PlayNowCost"));
		Do("tap PlayNow", "wait 0.5");
		Assert.Equal(4, Diamonds);
		Assert.Equal("3", Find<Countdown>().text.text);
		Do("wait 3");
		Assert.True(Playing);

		Do("tap Exit", "wait 8", "tap Replay", "wait 1");
		DiamondManager.Instance.Subtract(4);
		Do("tap PlayNow", "wait 4");
		Assert.NotNull(TextOf("titleText"));
		Assert.False(Playing);
	}

	[Fact]
	public void RoundPaysGoldBalloonsSellsTimeAndOffersAContinueOnABomb()
	{
		ToTrainedLobby();
		Do("tap PlayNow", "wait 4");
		int gold = Gold;
		string balloon = Tap(Type.GOLD);
		Assert.Equal(gold + 10, Gold);
		// The bursting balloon's collider is off: a second contact is refused and pays nothing.
		Do("call BalloonPopperGameScreen.Tapped 640,360");
		Commands.Execute("call Bomb.OnTriggerEnter2D " + balloon);
		Assert.Contains("error: no active Collider2D on " + balloon, Output.ToString());
		Assert.Equal(gold + 10, Gold);
		Do("tap addTimeButton");
		Assert.Equal(gold - 290, Gold);

		Tap(Type.BOMB);
		Do("wait 0.5");
		Assert.Equal("Continue", TextOf("text"));
		Assert.Equal("2", TextOf("cost"));
		Do("wait 1.5", "tap Continue");
		Assert.Equal(2, Diamonds);
		Assert.True(Playing);

		// Short of diamonds: the offer opens the shop and runs out after 7 s; the round ends.
		Tap(Type.BOMB);
		Do("wait 1.5", "tap Continue");
		Assert.NotNull(TextOf("titleText"));
		Do("wait 7", "tap Close", "wait 1");
		Assert.Null(Find<ContinueButton>());
		Assert.NotNull(Find<GameOverUI>());
	}

	[Fact]
	public void ContinuesCostMoreEachTimeAtMostThreeAndOnlyOnceTrained()
	{
		ToBalloonPopper();
		Do("tap HelpScreen");
		Tap(Type.BOMB);
		Do("wait 1");
		Assert.Null(Find<ContinueButton>());
		Assert.NotNull(Find<GameOverUI>());

		Do("tap Replay", "wait 1", "tap PlayNow", "wait 4");
		DiamondManager.Instance.Add(8);
		Tap(Type.BOMB);
		Do("wait 1.5", "tap Continue", "wait 45");
		Until(() => Find<ContinueButton>() != null);
		Do("wait 0.5");
		Assert.Equal("Add 15 seconds", TextOf("text"));
		Assert.Equal("4", TextOf("cost"));
		Do("wait 1.5", "tap Continue", "wait 10");
		Assert.True(Playing);
		Tap(Type.BOMB);
		Do("wait 1.5");
		Assert.Equal("6", TextOf("cost"));
		Do("tap Continue");
		Assert.Equal(0, Diamonds);
		Tap(Type.BOMB);
		Do("wait 1");
		Assert.Null(Find<ContinueButton>());
		Assert.NotNull(Find<GameOverUI>());
	}

	[Fact]
	public void TwoBombsAtOnceEndTheRoundOnce()
	{
		ToBalloonPopper();
		Do("tap HelpScreen");
		string[] bombs = null;
		Until(() => (bombs = Show("contact").Where(l => l.EndsWith(" bomb")).Select(l => l.Split(' ')[0]).ToArray()).Length > 1);
		int mana = Mana;
		// One bomb's blast meets both.
		Do("call BalloonPopperGameScreen.Tapped 640,360", "call Bomb.OnTriggerEnter2D " + bombs[0], "call Bomb.OnTriggerEnter2D " + bombs[1], "wait 3");
		Assert.Equal(mana + AppConfig.BalloonPopper.ManaBonus.ZeroStar, Mana);
	}

	[Fact]
	public void SkippedResultsRunFastOnlyWhileTheyShow()
	{
		ToBalloonPopper();
		Do("tap HelpScreen", "wait 1", "tap Exit", "wait 0.5", "call GameOverUI.Skipped", "wait 0.5");
		Assert.Equal("0", TextOf("netScore"));
		Do("wait 1");
		Assert.Equal(1f, Time.timeScale);
		// Left at once, a skip leaves no speed behind either: the next countdown runs at its pace.
		Do("call GameOverUI.Skipped", "tap Replay", "wait 1", "tap PlayNow", "wait 0.5");
		Assert.Equal("3", Find<Countdown>().text.text);
	}

	[Fact]
	public void ResultsScoreStarsBonusesTutorialStepAndLeaderboard()
	{
		ToBalloonPopper();
		Do("tap HelpScreen");
		// The hero's balloons count, a rival's costs two, a plain one nothing.
		for (int i = 0; i < 12; i++)
			ToTop(Type.SALMAN);
		ToTop(Type.AAMIR);
		ToTop(Type.NONE);
		int gold = Gold, mana = Mana;
		Do("tap Exit", "wait 4");
		Assert.Equal("x12", TextOf("winScore"));
		Assert.Equal("x1", TextOf("missScore"));
		Assert.Equal("34", TextOf("netScore"));
		Assert.Equal("34", TextOf("bestScore"));
		Assert.Equal(Color.white, Find<StarManager>().left.color);
		Assert.Equal(Color.black, Find<StarManager>().middle.color);
		Assert.Equal(gold + 100, Gold);
		Assert.Equal(mana + 12, Mana);
		Assert.True(HelpScreenConfig.Instance.UserTraining.BalloonPopper);

		Assert.Contains("show leaderboard BalloonPopper", Printed("tap Leaderboard"));
		Do("tap Replay", "wait 1");
		Assert.NotNull(Find<PlayNowUI>());
	}
}

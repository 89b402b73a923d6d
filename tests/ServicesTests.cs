using System;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Parse;
using UnityEngine;
using Welrinor;
using Xunit;

public class ServicesTests : GameTest
{
	static JObject Stored(string className)
	{
		return (JObject)Server()["classes"][className];
	}

	[Fact]
	public void BoardsConnectFirstTakeTheTeamLevelAndEachRoundKeepTheBestAcrossARestartAndALevelUpUnlocksItsAchievement()
	{
		Start();
		GuestLogin();
		// The first tap only connects to game services; the board opens on the second tap and is
		// named for the team with Mana.
		string first = Printed("tap Clan1Leaderboard");
		Assert.Contains("Game services: connected", first);
		Assert.DoesNotContain("show leaderboard", first);
		Assert.Contains("show leaderboard AamirMana", Printed("tap Clan1Leaderboard"));

		HelpScreenConfig.Instance.SetTrainingComplete(true);
		// The whole drive to the map is captured, during which the team level 1 is sent to
		// SalmanMana.
		string map = Printed("tap Salman", "wait 1", "call WelcomeController.SkipClicked", "wait 18");
		Do("wait 5", "tap No", "tap Profile", "wait 1");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Contains("Game services: score 1 to SalmanMana", map);
		Assert.Contains("Game services: show achievements", Printed("tap CloseProfile", "tap Settings", "tap Achievements"));

		// A quiz round of 5 is sent to its board; its 5 mana reach level 2, the Rookie badge.
		Do("tap CloseSettings", "tap Quiz", "wait 15");
		// Five right answers make a round score of 5.
		for (int i = 0; i < 5; i++)
			AnswerRight();
		string round = Printed("tap Exit", "wait 6");
		Assert.Contains("Game services: score 5 to Quiz", round);
		Assert.Contains("Game services: achievement Rookie unlocked", round);

		// After a restart a lower round is sent, and the best kept on the phone still shows.
		Do("quit");
		Restart();
		// The long wait covers the login and the drive to the map; PlayNow starts a round that
		// gets no answers, so it scores 0.
		Do("call Loader.GuestLoginClicked", "wait 20", "tap Quiz", "wait 15", "tap PlayNow", "wait 15");
		Assert.Contains("Game services: score 0 to Quiz", Printed("tap Exit", "wait 6"));
		// The best score shown is still the 5 from before the restart, not the lower round just
		// sent.
		Assert.Equal("5", TextOf("bestScore"));
	}

	[Fact]
	public void SettingsSwitchSoundNotificationsAndEffectsAndAreKept()
	{
		ToMap();
		AudioManager audio = AudioManager.Instance;
		AudioSource fx = audio.fxAudio.GetComponent<AudioSource>();
		// Escape opens the exit dialog and Close shuts it; the close sound is the last clip the
		// effects source played.
		Do("key Escape", "tap Close", "wait 1");
		Assert.Same(audio.popupClose, fx.LastClip);
		// Each switch is turned off once; after the settings close, Escape reopens the exit
		// dialog.
		Do("tap Settings", "tap Sound", "tap Notification", "tap Animation", "tap CloseSettings", "wait 1", "key Escape");
		Assert.Equal("Do you want to exit?", TextOf("mainText"));
		Assert.Same(audio.popupClose, fx.LastClip);
		// With sound off the listener volume is 0, though the close clip is still recorded as
		// played.
		Assert.Equal(0f, AudioListener.volume);

		// After the restart no come-back notifications are scheduled, no EnvironmentEffects is
		// found, and soundOn is saved as false.
		Assert.DoesNotContain("Notification in", Printed(Restart));
		Assert.Null(Find<EnvironmentEffects>());
		Assert.False(WelrinorPlayerPrefs.GetBool("Setting.soundOn", true));
	}

	[Fact]
	public void ShareSendsTheScreenshotWithItsTextToEachChosenTarget()
	{
		OpenQuiz();
		Assert.Empty(Show("input"));
		// The player types the message over the question that the panel offers.
		const string typed = "Who knows this one?";
		// The typed text replaces the offered question, and Post sends it once to each target
		// tapped.
		string asked = Printed("tap AskFriend", "wait 1", "type input " + typed, "tap FacebookTarget", "tap TwitterTarget", "tap Post", "wait 1");
		SharePhotoUI share = SharePhotoUI.Instance;
		Assert.Contains("FB: post image: " + typed, asked);
		Assert.Contains("Twitter: post " + typed + " with image", asked);
		Assert.Contains("Camera: image saved to gallery", asked);
		// Each target's result image shows YES after its post.
		Assert.All(new[] { share.fbResult, share.twitterResult, share.saveResult }, r => Assert.Equal(YesNoImage.YesNoValue.YES, r.value));
		// Done targets are not posted again; the share sheet takes the text.
		Assert.DoesNotContain("post", Printed("tap Post", "wait 1"));
		Assert.Matches("Share: .*: " + Regex.Escape(typed), Printed("tap ShareMore"));

		Do("tap CloseShare", "wait 1", "tap Exit", "wait 6");
		// The game-over panel takes a new screenshot and posts to Facebook again, while the
		// gallery tap leaves nothing saved and its result stays NONE.
		string over = Printed("tap Share", "wait 1", "tap GalleryTarget", "tap Post", "wait 1");
		Assert.Contains("Screenshot taken", over);
		Assert.Contains("FB: post image: ", over);
		Assert.DoesNotContain("gallery", over);
		Assert.Equal(YesNoImage.YesNoValue.NONE, share.saveResult.value);
	}

	[Fact]
	public void ComeBackNotificationsNameTheHeroAndHostAndPushRegistersTheTeam()
	{
		ToMap();
		string start = Printed(Restart);
		Assert.Contains("OneSignal: init app", start);
		// Five come-back notifications are printed in seconds, for example 24 hours as 24 * 3600 =
		// 86400 s.
		foreach (int hours in new[] { 24, 48, 70, 120, 240 })
			Assert.Contains("Notification in " + hours * 3600 + " s: ", start);
		var pending = AndroidNotificationManager.instance.LoadPendingNotifications(true);
		Assert.Equal(5, pending.Count);
		// Every template names the hero (Sallu, Chulbul Dabbang Pandey) or the host (Beboo) or Kat.
		Assert.All(pending, n => Assert.Matches("Sallu|Chulbul|Beboo|Kat", n.title + n.message));
		// Opened from a scheduled notification, the start sends its title; from an id not scheduled, nothing.
		Environment.SetEnvironmentVariable("NOTIFICATION_OPENED", pending[2].id + "");
		// The start reads NOTIFICATION_OPENED: the third pending notification's id sends an
		// analytics event with its title, while 99 matches no pending notification.
		Assert.Contains("GA: event Notifications/" + pending[2].title + " label=", Printed(Restart));
		Environment.SetEnvironmentVariable("NOTIFICATION_OPENED", "99");
		Assert.DoesNotContain("GA: event Notifications/", Printed(Restart));

		// Exactly one installation is stored; its channels hold the player's team and its ACL
		// names the current user.
		JObject installation = (JObject)Stored("_Installation").Properties().Single().Value;
		Assert.Equal(new[] { "SALMAN" }, installation["channels"].Select(c => (string)c));
		Assert.NotNull(installation["ACL"][ParseUser.CurrentUser.ObjectId]);
	}

	[Fact]
	public void BackKeyAsksToExitMoreOpensTheStoreYesQuits()
	{
		ToMap();
		// With settings open, Escape closes the panel instead of asking to exit, so no dialog text
		// shows.
		Do("tap Settings", "key Escape", "wait 1");
		Assert.Null(TextOf("mainText"));
		Do("tap CloseSettings", "wait 1", "key Escape");
		Assert.Equal("Do you want to exit?", TextOf("mainText"));
		// More opens the store search without quitting; only Yes sets HasQuit.
		Assert.Contains("OpenURL: market://search?q=pub:gamestudio.example", Printed("call WelrinorDialogUI.ButtonClicked More", "wait 1"));
		Assert.False(Engine.HasQuit);
		Do("key Escape", "call WelrinorDialogUI.ButtonClicked Yes");
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void RatingAsksTheStoreAndPaysDiamondsOnlyAfterALongEnoughVisit()
	{
		ToMap();
		Do("tap Settings");
		Assert.Equal("5", TextOf("RateDiamonds"));
		int diamonds = Diamonds;
		// The analytics event carries the 5-diamond reward as its value.
		string rate = Printed("tap RateUs");
		Assert.Contains("GA: event Button/Rate Me label= value=5", rate);
		Assert.Contains("UniRate: open the store's rating page", rate);
		// Pause and resume stand for leaving to the store and coming back; a return shorter than
		// RATE_ME_DELAY gets a reminder and no diamonds.
		Assert.Contains("Please give a good review", Printed("pause", "resume", "wait 5"));
		Assert.Equal(diamonds, Diamonds);

		int delay = ConfigDownloader.Config.Setting.RATE_ME_DELAY;
		// With the delay at 0 any return counts, so the 5 diamonds are paid and the rate button
		// goes; the finally restores the shared config for later tests.
		ConfigDownloader.Config.Setting.RATE_ME_DELAY = 0;
		try { Do("tap RateUs", "pause", "resume", "wait 5"); }
		finally { ConfigDownloader.Config.Setting.RATE_ME_DELAY = delay; }
		Assert.Equal(diamonds + 5, Diamonds);
		Assert.Null(Find<RateCoinsButton>());
	}

	[Fact]
	public void SessionCountAndPlayTimeAreKeptAcrossRestartsAndHitsAreSent()
	{
		// The first session prints cd11=0; after the quit and restart it prints cd11=1.
		string map = Printed(() => ToMap());
		Assert.Contains("GA: event Button/GuestLogin", map);
		Assert.Contains("cd11=0", map);
		Assert.Contains("GA: appview screen=MainCanvas", map);
		// Back within five minutes is the same session; the time still counts.
		Do("pause", "resume", "wait 30");
		// Time.time is in seconds while TotalPlayTime is kept in minutes, hence played / 60,
		// compared to two decimals.
		float played = Time.time;
		Do("quit");
		Restart();
		Assert.Contains("cd11=1", Printed("call Loader.GuestLoginClicked", "wait 2"));
		Assert.Equal(played / 60, PlayerPrefs.GetFloat("LocalAnalytics.TotalPlayTime"), 2);
	}

	[Fact]
	public async System.Threading.Tasks.Task AdminToolsRankThePlayersAndTheTeams()
	{
		// Players: (team, level, mana) on a new server, whose team rows have no top fan but Salman's, a former one.
		var players = new[] { (Celebrity.AAMIR, 5, 30), (Celebrity.SALMAN, 9, 10), (Celebrity.SHAHRUKH, 9, 50), (Celebrity.SALMAN, 3, 0) }
			.Select(p => new WelrinorUser { Name = p.Item1 + "", Celebrity = (int)p.Item1, Level = p.Item2, Mana = p.Item3, UserFromCloudData = new UserFromCloudData() }).ToArray();
		await ParseObject.SaveAllAsync(players);
		var teams = new[] { "rank000001", "rank000002", "rank000003" };
		// Pointer builds a Parse pointer to players[3], so the stats run has to replace it with
		// the team's better player.
		EditServer(s => s["classes"]["ParseRanking"][teams[1]]["topFan"] = Pointer(players[3]));

		Engine.LoadScene(Engine.SceneIndex("UpdateStats"));
		Do("wait 5");
		var ranks = Stored("UserFromCloudData");
		// Players rank by level, then mana: the two level 9 players come first with Shahrukh's 50
		// mana ahead of 10, then Aamir's level 5, then the level 3 player.
		Assert.Equal(new[] { 3, 2, 1, 4 }, players.Select(p => (int)ranks[p.UserFromCloudData.ObjectId]["rank"]));
		// Score = fans + fame / 2: Aamir 1 + 2.5, Salman 2 + 6, Shahrukh 1 + 4.5; fans and fame are then doubled.
		var rows = Stored("ParseRanking");
		// Fame sums the team's levels (Salman 9 + 3 = 12) and fans count its players; scores 8,
		// 5.5 and 3.5 rank Salman first, Shahrukh second and Aamir third, and each topFan is the
		// team's best-ranked player.
		Assert.Equal(new[] { "3 2 10 " + players[0].ObjectId, "1 4 24 " + players[1].ObjectId, "2 2 18 " + players[2].ObjectId },
			teams.Select(t => rows[t]).Select(r => r["rank"] + " " + r["fans"] + " " + r["fame"] + " " + r["topFan"]["objectId"]));

		// UpdateRanking rewrites the same three rows, setting rank, fans, fame and days again over
		// what UpdateStats wrote.
		Engine.LoadScene(Engine.SceneIndex("UpdateRanking"));
		Do("wait 3");
		rows = Stored("ParseRanking");
		Assert.Equal(new[] { "2 10 100 11", "1 20 200 22", "3 300 3000 330" }, teams.Select(t => rows[t]).Select(r => r["rank"] + " " + r["fans"] + " " + r["fame"] + " " + r["days"]));
	}

	[Fact]
	public async System.Threading.Tasks.Task AdminStatsGoOnPastAFullPageOfPlayersWithoutCloudData()
	{
		// A hundred players of Aamir's team without cloud data fill the first page; Salman's one player comes after them.
		var players = Enumerable.Range(0, 100).Select(i => new WelrinorUser { Celebrity = (int)Celebrity.AAMIR, Level = 2, Mana = 0 })
			.Append(new WelrinorUser { Celebrity = (int)Celebrity.SALMAN, Level = 1, Mana = 0, UserFromCloudData = new UserFromCloudData() }).ToArray();
		await ParseObject.SaveAllAsync(players);

		// UpdateStats has to page past the first hundred users, none with cloud data, to reach the
		// Salman player.
		Engine.LoadScene(Engine.SceneIndex("UpdateStats"));
		Do("wait 6");
		// Rank 101: all hundred level 2 players rank ahead of the single level 1 player.
		Assert.Equal(101, (int)Stored("UserFromCloudData")[players[100].UserFromCloudData.ObjectId]["rank"]);
		var rows = Stored("ParseRanking");
		// Fans are doubled counts: 100 Aamir players give 200, and the one Salman player gives 2.
		Assert.Equal(new[] { "200", "2" }, new[] { "rank000001", "rank000002" }.Select(t => (string)rows[t]["fans"]));
	}
}

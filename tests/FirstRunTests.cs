using System.IO;
using System.Linq;
using Parse;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FirstRunTests : GameTest
{
	const string Asha = "{\"id\":\"100\",\"name\":\"Asha\",\"friends\":[],\"invitable\":[],\"requests\":[]}";

	[Fact]
	public void GuestGoesOnToTheSceneTheSavedChoicesCallFor()
	{
		Start();
		GuestLogin();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("\"gold\": 1500", File.ReadAllText(ParseLocalServer.FilePath));
		Do("tap Salman", "wait 1");
		Assert.Equal(2, Application.loadedLevel);

		// Logged out, the guest logs in again with the saved credentials; team chosen, no host: straight to the host pick.
		string id = ParseUser.CurrentUser.ObjectId;
		// Logging out makes the next GuestLogin log in with the saved credentials instead of
		// keeping a session; the equal ObjectId below shows the same account came back.
		ParseUser.LogOut();
		Restart();
		GuestLogin();
		Assert.Equal(id, ParseUser.CurrentUser.ObjectId);
		Assert.Equal(2, Application.loadedLevel);
		// The wait lets the welcome scene reach the host pick before the taps; ConfirmHost stores
		// the host, so the next restart lands in scene 3.
		Do("wait 4", "tap Katrina", "tap ConfirmHost");

		Restart();
		GuestLogin();
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(Host.KATRINA, AppData.Instance.MyHost);

		// Logged out on a new server, which refuses the saved credentials: the toast tells so and the game goes on.
		ParseUser.LogOut();
		File.Delete(ParseLocalServer.FilePath);
		Restart();
		Assert.Contains("Error logging in : Faulted", Printed(GuestLogin));
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void FacebookLoginPutsNameAndIdOnTheParseUser()
	{
		Facebook(Asha);
		Start();
		Do("tap FacebookLogin", "wait 2");
		Assert.Equal(1, Application.loadedLevel);
		var user = (WelrinorUser)ParseUser.CurrentUser;
		Assert.True(ParseFacebookUtils.IsLinked(user));
		Assert.Equal("100", user.FacebookId);
		Assert.Equal("Asha", user.Name);
		Assert.Contains("\"facebookId\": \"100\"", File.ReadAllText(ParseLocalServer.FilePath));

		// Signed in again at the next start, after the balances are read: the cloud keeps them.
		Do("quit");
		Restart();
		Assert.Equal(user.ObjectId, ParseUser.CurrentUser.ObjectId);
		var saved = Server()["classes"]["_User"][user.ObjectId];
		Assert.Equal((1500, 5), ((int)saved["gold"], (int)saved["diamond"]));
	}

	[Fact]
	public void GuestLinksFacebookLaterAndKeepsTheAccount()
	{
		// PastTheTutorial runs before the login, so ToMap reaches scene 4 with neither the trainer
		// nor the Facebook prompt in the way.
		ToMap(PastTheTutorial);
		string id = ParseUser.CurrentUser.ObjectId;
		Do("tap Settings", "tap FacebookConnect", "wait 1");
		Assert.Equal(id, ParseUser.CurrentUser.ObjectId);
		Assert.True(ParseFacebookUtils.IsLinked(ParseUser.CurrentUser));
		Assert.False(string.IsNullOrEmpty(((WelrinorUser)ParseUser.CurrentUser).FacebookId));
	}

	[Fact]
	public void FacebookAlreadyOnAnotherUserReplacesTheGuest()
	{
		Facebook(Asha);
		Start();
		Do("tap FacebookLogin", "wait 2");
		string facebookUser = ParseUser.CurrentUser.ObjectId;
		// OnPhone keeps the same Parse file but a data folder of its own, so the second phone has
		// no saved credentials and makes a new guest.
		OnPhone("second");
		Start();
		GuestLogin();
		Assert.NotEqual(facebookUser, ParseUser.CurrentUser.ObjectId);
		// Connecting the Facebook player that is already linked on the first phone switches this
		// phone to that user, replacing the guest's ObjectId.
		Do("tap Aamir", "wait 3", "call WelcomeController.SkipClicked", "wait 17", "tap Settings", "tap FacebookConnect", "wait 2");
		Assert.Equal(facebookUser, ParseUser.CurrentUser.ObjectId);
	}

	[Fact]
	public void TeamPickShowsTheNewServersTeamsAndStoresThePick()
	{
		Start();
		GuestLogin();
		// A new server's three teams, downloaded: no fans yet.
		Assert.Equal(new[] { "ACE", "SALLU", "KING" }, Engine.SceneObjects.Where(go => go.name == "clanNameText").Select(go => go.GetComponent<Text>().text));
		Assert.Equal("0", TextOf("fanText"));
		// Clan1Select picks the first team shown; after the restart the saved data reads it back
		// as AAMIR.
		Do("tap Clan1Select", "wait 1");
		Assert.Equal(2, Application.loadedLevel);
		Restart();
		Assert.Equal(Celebrity.AAMIR, AppData.Instance.MyCelebrity);
	}

	[Fact]
	public void ChangingTeamCostsDiamondsAndTooFewOpensTheOffer()
	{
		// The server's team ranking: Aamir first, then Salman, then Shahrukh.
		ToMap(PastTheTutorial);
		Do("tap Clan", "tap Clan1Select");
		Assert.Contains("using 1 Diamond", TextOf("mainText"));
		// The dialog fades out for a quarter second; its buttons take no second tap.
		Do("tap Yes");
		// Commands.Execute bypasses Do's error check, so the ignored second tap is not asserted
		// on; the team and diamond count after it show it had no effect.
		Commands.Execute("tap Yes");
		Do("wait 1");
		Assert.Equal(Celebrity.AAMIR, AppData.Instance.MyCelebrity);
		// One diamond was spent for the change, and the second Yes charged nothing.
		Assert.Equal(4, Diamonds);

		// With no diamonds left the next change cannot be paid: the team stays AAMIR and a
		// purchase offer's title shows.
		DiamondManager.Instance.Subtract(4);
		Do("tap Clan", "tap Clan3Select", "tap Yes", "wait 1");
		Assert.Equal(Celebrity.AAMIR, AppData.Instance.MyCelebrity);
		Assert.Equal(0, Diamonds);
		Assert.Contains(TextOf("titleText"), new[] { "Ship", "Diamond" });
	}

	[Fact]
	public void TheTeamNowWhereTheOwnTeamStoodCanBeChosen()
	{
		// The phone cached the new server's ranking (ACE, SALLU, KING); the server's now reads SALLU, KING, ACE.
		ToMap(PastTheTutorial);
		EditServer(s =>
		{
			int rank = 0;
			foreach (string row in new[] { "rank000002", "rank000003", "rank000001" })
				s["classes"]["ParseRanking"][row]["rank"] = ++rank;
		});
		Restart();
		// After the restart the team list follows the server's new order, so the second slot,
		// which held the player's own team in the cached order, now holds SHAHRUKH and can be
		// picked.
		Do("call Loader.GuestLoginClicked", "wait 16", "tap Clan", "tap Clan2Select", "tap Yes", "wait 1");
		Assert.Equal(Celebrity.SHAHRUKH, AppData.Instance.MyCelebrity);
	}

	[Fact]
	public void WelcomeTourPicksTheHostAndDrivesOnToTheIntro()
	{
		Start();
		GuestLogin();
		Do("tap Shahrukh", "wait 1");
		Assert.Equal(2, Application.loadedLevel);
		// The long wait lets the host's typed speech run up to the host question.
		Do("wait 30");
		Assert.Equal("Meet my friends - Deepu, Beboo and BabyDoll. Whom do you like?", TextOf("SpeechText"));
		Do("tap Deepika", "tap ConfirmHost");
		Assert.Equal(Host.DEEPIKA, AppData.Instance.MyHost);
		// Confirming a host also adds it to the inventory's unlocked hosts.
		Assert.Contains((int)Host.DEEPIKA, InventoryManager.Instance.unlockedHost);
		Do("wait 20");
		Assert.EndsWith(", tap vehicle button on top right.", TextOf("SpeechText"));
		Do("tap Home", "wait 5");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void SkippingTheWelcomeSetsTheDefaultHost()
	{
		Start();
		GuestLogin();
		// Skipping the tour still sets the default host and vehicle on the way to scene 3.
		Do("tap Aamir", "wait 3", "call WelcomeController.SkipClicked", "wait 5");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(Celebrity.AAMIR, AppData.Instance.MyCelebrity);
		Assert.Equal(Host.KAREENA, AppData.Instance.MyHost);
		Assert.Equal(Vehicle.RED_SPORTS_CAR, AppData.Instance.MyVehicle);
	}

	[Fact]
	public void ADevBuildDrivesStraightOnFromTheWelcomeWithoutTheTour()
	{
		Start();
		GuestLogin();
		// DEV is set after login but before the team tap; NewProcess sets it back to false for the
		// next run.
		AppConfig.DEV = true;
		Do("tap Aamir", "wait 1.5");
		// Still driving away from the welcome: the defaults are set and no greeting or fireworks come up.
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(Host.KAREENA, AppData.Instance.MyHost);
		Assert.False(Shown("WelcomeText"));
		Assert.False(Shown("firework"));
	}

	[Fact]
	public void IntroEndsInTheMapWhereTheTutorialWalksItsSteps()
	{
		Start();
		GuestLogin();
		Do("tap Salman", "wait 3", "call WelcomeController.SkipClicked", "wait 5");
		Assert.Equal(3, Application.loadedLevel);
		Do("wait 12");
		// The intro scene goes on to scene 4 by itself after enough frames.
		Assert.Equal(4, Application.loadedLevel);
		var trainer = Find<MenuTrainer>();
		Assert.StartsWith("Delhi - Let's Race", TextOf("SpeechText"));
		Assert.True(trainer.balloonPopper.IsInteractable);
		Assert.False(trainer.quiz.IsInteractable);

		// The three games are played elsewhere; then the trainer checks again.
		Do("call HelpScreenConfig.CompletedBalloonPopper", "call MenuTrainer.Check", "wait 3");
		Assert.StartsWith("Mumbai - Quiz time", TextOf("SpeechText"));
		// The trainer moves on to the bedroom step only once both the quiz and the three-card find
		// are marked done.
		Do("call HelpScreenConfig.CompletedQuiz", "call HelpScreenConfig.CompletedThreeCardFind", "call MenuTrainer.Check", "wait 3");
		Assert.StartsWith("Home - Bedroom Time", TextOf("SpeechText"));
		Do("tap Bedroom", "wait 1");
		Assert.Equal("Come later for more fame", TextOf("BedroomText"));
		Do("tap Home", "wait 5");
		Assert.Equal(4, Application.loadedLevel);
		Do("wait 3");
		Assert.StartsWith("Here is my gift for you", TextOf("SpeechText"));
		Do("tap PinkGift", "wait 6");
		// Tapping the gift sets LocalGift in the training state, and the tutorial goes on to ask
		// for a name.
		Assert.True(HelpScreenConfig.Instance.UserTraining.LocalGift);
		Assert.StartsWith("How should I call you?", TextOf("SpeechText"));
	}

	[Fact]
	public void ATutorialLineStartedWhileAnotherTypesIsTheOneLeftShowing()
	{
		Start();
		GuestLogin();
		Do("tap Salman", "wait 3", "call WelcomeController.SkipClicked", "wait 5");
		// Until polls in quarter-second waits, so the next step fires as soon as scene 4 loads.
		Until(() => Application.loadedLevel == 4);
		// The next step comes while the host still types the longer Delhi line.
		Do("call HelpScreenConfig.CompletedBalloonPopper", "call MenuTrainer.Check", "wait 3");
		Assert.StartsWith("Mumbai - Quiz time", TextOf("SpeechText"));
	}

	[Fact]
	public void LevelButtonDrivesTheCarBeforeItsGameLoads()
	{
		ToMap(PastTheTutorial);
		// The level tap keeps scene 4 while the car drives; its game, scene 9, loads a few seconds
		// later.
		Do("tap ThreeCardFind", "wait 1");
		Assert.Equal(4, Application.loadedLevel);
		Do("wait 4");
		Assert.Equal(9, Application.loadedLevel);
	}
}

/*
 * End-to-end xUnit tests that drive the game with scripted taps, waits and calls, then check
 * gifts, Facebook requests, the profile, team ranking, cloud save and server config. Most tests
 * begin with BackOnTheMap, which plays a first run and restarts so that the next run lands on the
 * map. On-screen values are read through Count and Texts, and server state is read or changed
 * through Server, EditServer and Stored. Each call to Facebook comes before the Start or Restart
 * it applies to.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json.Linq;
using Parse;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SocialTests : GameTest
{
	/// <summary>
	/// Item ids used both in Asha's incoming requests and in the object ids asserted on outgoing
	/// requests.
	/// </summary>
	const string GoldItem = "652499051549276", DiamondItem = "771103246291987";
	/// <summary>
	/// Ravi's own Facebook data, with id 200, used when he signs in on his device in the profile
	/// test.
	/// </summary>
	const string Ravi = "{\"id\":\"200\",\"name\":\"Ravi\",\"friends\":[{\"id\":\"100\",\"name\":\"Asha\"}]}";
	// Asha: two friends; Ravi sent gold twice, Zoya sent diamonds and asks for gold.
	const string Asha = "{\"id\":\"100\",\"name\":\"Asha\",\"friends\":[{\"id\":\"200\",\"name\":\"Ravi\"},{\"id\":\"300\",\"name\":\"Zoya\"}],"
		+ "\"invitable\":[{\"id\":\"tok1\",\"name\":\"Mira\"}],\"requests\":["
		+ "{\"id\":\"r1\",\"fromId\":\"200\",\"fromName\":\"Ravi\",\"actionType\":\"SendTo\",\"object\":{\"id\":\"" + GoldItem + "\"}},"
		+ "{\"id\":\"r2\",\"fromId\":\"200\",\"fromName\":\"Ravi\",\"actionType\":\"SendTo\",\"object\":{\"id\":\"" + GoldItem + "\"}},"
		+ "{\"id\":\"r3\",\"fromId\":\"300\",\"fromName\":\"Zoya\",\"actionType\":\"SendTo\",\"object\":{\"id\":\"" + DiamondItem + "\"}},"
		+ "{\"id\":\"r4\",\"fromId\":\"300\",\"fromName\":\"Zoya\",\"actionType\":\"AskFor\",\"object\":{\"id\":\"" + GoldItem + "\"}}]}";

	// A player of team Salman with host Deepika, past the tutorial, back on the map; with a Facebook player, the map's
	// Facebook prompt is answered yes.
	void BackOnTheMap(string facebook = null)
	{
		// With no Facebook data the player stays a guest.
		if (facebook != null)
			Facebook(facebook);
		Restart();
		// The first run picks team and host, then marks training complete, so the run after the
		// restart skips the tutorial.
		Do("call Loader.GuestLoginClicked", "wait 2", "tap Salman", "wait 40", "tap Deepika", "tap ConfirmHost", "wait 20", "tap Home", "wait 15",
			"call HelpScreenConfig.SetTrainingComplete true");
		Restart();
		Login();
		Do(facebook != null ? "tap Yes" : "tap No", "wait 3");
	}

	void Login()
	{
		Do("call Loader.GuestLoginClicked", "wait 16");
		// Login counts as successful only if the scene at build index 4 is loaded after the wait.
		Assert.Equal(4, Application.loadedLevel);
	}

	/// <summary>
	/// Parses on-screen numbers with thousands separators, e.g. "1,500" gives 1500; text that is
	/// not a number throws FormatException.
	/// </summary>
	static int Count(string name) { return int.Parse(TextOf(name), NumberStyles.AllowThousands, CultureInfo.InvariantCulture); }

	static string[] Texts(string name, string under = null)
	{
		// Results follow the order of Engine.SceneObjects, and the sequence assertions depend on
		// that order; under filters by the immediate parent's name only.
		return Engine.SceneObjects.Where(go => go.name == name && go.activeInHierarchy && (under == null || go.transform.parent.name == under))
			.Select(go => go.GetComponent<Text>().text).ToArray();
	}

	/// <summary>
	/// Unity's GetComponentsInChildren without an argument skips inactive components, so hidden
	/// texts under the object are not returned.
	/// </summary>
	static string[] Texts(string name, GameObject under) { return under.GetComponentsInChildren<Text>().Where(t => t.name == name).Select(t => t.text).ToArray(); }

	/// <summary>
	/// Throws InvalidOperationException when no active object has the name.
	/// </summary>
	static GameObject Object(string name) { return Engine.SceneObjects.First(go => go.name == name && go.activeInHierarchy); }

	/// <summary>
	/// Indexes the server JSON as classes, then class name, then object id, and returns that node
	/// itself, so edits inside EditServer change the stored data.
	/// </summary>
	static JObject Stored(JObject server, string className, string id) { return (JObject)server["classes"][className][id]; }

	[Fact]
	public void TimedGiftShowsWhenDuePaysAndStartsAgain()
	{
		BackOnTheMap();
		Assert.False(Shown("PinkGift"));
		Do("wait 90");
		// After 90 seconds on the map the gift timer reads Ready.
		Assert.Equal("Ready", TextOf("GiftTime"));
		int gold = Count("GoldCount"), diamonds = Count("DiamondCount");
		Do("tap PinkGift", "wait 8");
		// Gold 50, 100 or 200 at 95 %, else 2 or 3 diamonds.
		Assert.Contains((Count("GoldCount") - gold, Count("DiamondCount") - diamonds), new[] { (50, 0), (100, 0), (200, 0), (0, 2), (0, 3) });
		// Collecting the gift starts the timer again.
		Assert.StartsWith("04:", TextOf("GiftTime"));
	}

	[Fact]
	public void LevelUpThanksGivesDiamondsOncePerMilestone()
	{
		BackOnTheMap();
		Assert.False(Shown("RedGift"));
		// Six mana takes the player to level 3, but the thanks gift appears only after a restart.
		Do("call ManaManager.Add 6", "wait 3");
		Assert.Equal("3", TextOf("levelValue"));
		Restart();
		Login();
		Do("wait 5");
		Assert.True(Shown("RedGift"));
		int diamonds = Count("DiamondCount");
		Do("tap RedGift", "wait 8");
		Assert.Contains(Count("DiamondCount") - diamonds, new[] { 5, 7 });
		Restart();
		Login();
		Do("wait 5");
		// After the second restart the gift stays hidden, because this milestone has already paid.
		Assert.False(Shown("RedGift"));
	}

	[Fact]
	public void FacebookGiftsAreListedOnceCreditedAnsweredAndKeptTenHours()
	{
		// From level 1 a send-all or ask-all names the friends itself.
		File.WriteAllText(ParseLocalServer.FilePath, "{\"config\":{\"fbAutoSelect\":1}}");
		BackOnTheMap(Asha);
		Do("tap FbGift");
		// Ravi's two gold sends r1 and r2 make one row, while Zoya's send and ask make two rows.
		Assert.Equal(new[] { "Ravi", "Zoya", "Zoya" }, Texts("PlayerName"));
		int gold = Count("GoldCount"), diamonds = Count("DiamondCount");
		Do("tap AcceptAll", "wait 8");
		// Accepting all credits 100 gold and 1 diamond in total.
		Assert.Equal((gold + 100, diamonds + 1), (Count("GoldCount"), Count("DiamondCount")));
		// Only Zoya's ask is left, since accepting does not answer an ask.
		Assert.Equal(new[] { "Zoya" }, Texts("PlayerName"));
		Do("tap Action", "tap GiveAll", "tap AskAllDiamond", "wait 1");
		var sent = SPFacebook.instance.StandInSentRequests;
		// Giving answers Zoya's ask with gold sent to her alone.
		Assert.Contains(sent, r => r.ActionType == FBAppRequestActionType.SendTo && r.Object.Id == GoldItem && r.To.SequenceEqual(new[] { "300" }));
		// Give-all sends one request addressed to both friends.
		Assert.Contains(sent, r => r.ActionType == FBAppRequestActionType.SendTo && r.To.Length > 1 && r.To.Contains("200") && r.To.Contains("300"));
		Assert.Contains(sent, r => r.ActionType == FBAppRequestActionType.AskFor && r.Object.Id == DiamondItem && r.To.Contains("200"));

		// After a restart, signed in with Facebook at once, Ravi's gold comes in a new request: within 10 hours it is not listed.
		Do("quit");
		// The new id r5 turns Ravi's gold into a request not seen before, yet it must still stay
		// off the list.
		Facebook(Asha.Replace("\"r1\"", "\"r5\""));
		Restart();
		Do("wait 16");
		Assert.Equal(4, Application.loadedLevel);
		Do("tap FbGift");
		Assert.Empty(Texts("PlayerName"));
	}

	[Fact]
	public void GiftListRebuiltBeforeTheFriendsListComesTakesItsNames()
	{
		// Zoya's requests carry the sender name Z, which differs from her friends-list name.
		BackOnTheMap(Asha.Replace("\"fromName\":\"Zoya\"", "\"fromName\":\"Z\""));
		// On a phone the friends list can come after the requests: not here yet, the rows show the senders' names.
		SPFacebook.instance.friends.Clear();
		Do("tap FbGift", "tap AcceptAll", "wait 8");
		Assert.Equal(new[] { "Z" }, Texts("PlayerName"));
		// Once the friends list loads, the remaining row takes the friend's name.
		Do("call SPFacebook.LoadFrientdsInfo 20");
		Assert.Equal(new[] { "Zoya" }, Texts("PlayerName"));
	}

	[Fact]
	public void ProfileShowsThePlayerAndFriendsWhoPlay()
	{
		// Ravi plays on his phone first: his Parse user carries his Facebook id. Asha plays on hers, on the same server.
		Facebook(Ravi);
		Start();
		// Ravi's Facebook login creates his Parse user with his Facebook id, and OnPhone then
		// moves to Asha's device on the same server.
		Do("call Loader.FbClicked", "wait 3");
		OnPhone("asha");
		BackOnTheMap(Asha);
		Do("tap Profile", "wait 1");
		GameObject player = Object("PlayerProfile");
		Assert.Equal(new[] { "Asha" }, Texts("playerNameText", player));
		// Values for a team Salman player at level 2 with 1,500 gold and 5 diamonds.
		Assert.Equal(new[] { "CHULBUL DABBANG PANDEY", "2", "Rookie", "1,500", "5" },
			new[] { "clanText", "levelText", "playerBadgeText", "goldText", "diamondText" }.Select(n => Texts(n, player).Single()));
		// Only Ravi has played, so the other two friend slots are empty and show "...".
		Assert.Equal(new[] { "Ravi", "...", "..." }, Texts("playerNameText", "FriendIcon(Clone)"));

		// Ravi's new-friend gift once; an empty slot's gift invites.
		Do("tap FriendGift", "wait 5");
		// The new-friend gift takes diamonds from 5 to 8.
		Assert.Equal(8, Count("DiamondCount"));
		Do("tap CloseProfile", "tap Profile", "tap FriendGift");
		// A second tap adds nothing, and the tap sends an invite whose action type is None.
		Assert.Equal(8, Count("DiamondCount"));
		Assert.Contains(SPFacebook.instance.StandInSentRequests, r => r.ActionType == FBAppRequestActionType.None);

		// Ravi's profile: ask him for gold, poke him.
		Do("tap FriendIcon(Clone)");
		Assert.Equal("Ravi", Texts("playerNameText", Object("FriendProfile")).Single());
		// Printed captures log output, and the poke posts to Ravi's id.
		Assert.Contains("FB: post to 200", Printed(() => Do("tap AskGold", "tap Poke")));
		Assert.Contains(SPFacebook.instance.StandInSentRequests, r => r.ActionType == FBAppRequestActionType.AskFor && r.To.SequenceEqual(new[] { "200" }));
	}

	[Fact]
	public async Task TeamRankingIsDownloadedCachedAndShownInRankOrder()
	{
		// Signing up and then logging out leaves a user with Facebook id 200 on the server while
		// the game starts as a guest.
		var fan = new WelrinorUser { Username = "ravi", Password = "pw", Name = "Ravi", FacebookId = "200" };
		await fan.SignUpAsync();
		ParseUser.LogOut();
		// The server's rows of Shahrukh, Aamir and Salman get ranks 1 to 3; Ravi is Shahrukh's top fan, whose
		// Facebook photo this machine cannot download: his name stays.
		EditServer(s =>
		{
			int rank = 0;
			foreach (string row in new[] { "rank000003", "rank000001", "rank000002" })
				((JObject)s["classes"]["ParseRanking"][row]).Merge(JObject.FromObject(new { rank = ++rank, fans = 100 * (4 - rank), fame = 1000 * (4 - rank), days = 9 }));
			s["classes"]["ParseRanking"]["rank000003"]["topFan"] = Pointer(fan);
		});
		Start();
		// A garbled cached list gives way to the server's.
		ObscuredPrefs.SetString("CelebRanking", "[{\"Rank\":1,\"Fans\":89x");
		Do("call Loader.GuestLoginClicked", "wait 2");
		Action shown = () =>
		{
			Assert.Equal(new[] { "KING", "ACE", "SALLU" }, new[] { "Clan1", "Clan2", "Clan3" }.Select(c => Texts("clanNameText", Object(c)).Single()));
			Assert.Equal(new[] { "1", "300", "3,000", "Ravi" }, new[] { "rankText", "fanText", "fameText", "TopFanName" }.Select(n => Texts(n, Object("Clan1")).Single()));
		};
		shown();

		// The server has no ranking now: the cached one shows.
		EditServer(s => ((JObject)s["classes"]).Remove("ParseRanking"));
		Restart();
		Do("call Loader.GuestLoginClicked", "wait 2");
		shown();
	}

	[Fact]
	public void CloudSaveKeepsTheUserAndAnAdminOverrideComesBack()
	{
		BackOnTheMap();
		// Buying Gold100 and waiting 90 seconds lets the cloud save reach the server.
		Do("tap Gold", "tap Gold100", "wait 90");
		string id = ParseUser.CurrentUser.ObjectId;
		JObject user = Stored(Server(), "_User", id);
		Assert.Equal((1600, 4, (int)Celebrity.SALMAN, (int)Host.DEEPIKA, 2),
			((int)user["gold"], (int)user["diamond"], (int)user["celebrity"], (int)user["host"], (int)user["level"]));

		EditServer(s =>
		{
			Stored(s, "_User", id)["gold"] = 5000;
			// The override flag tells the client to take the server's copy, here 5000 gold.
			Stored(s, "UserFromCloudData", (string)Stored(s, "_User", id)["userFromCloudData"]["objectId"])["overrideClientData"] = true;
		});
		Restart();
		Login();
		Assert.Equal(5000, Count("GoldCount"));
		// The client clears the flag after applying it, so the override happens only once.
		Assert.False((bool)Stored(Server(), "UserFromCloudData", (string)user["userFromCloudData"]["objectId"])["overrideClientData"]);
	}

	[Fact]
	public void NewerCloudCopyComesBackAndALocalLevelFarAboveIsReverted()
	{
		BackOnTheMap();
		string id = ParseUser.CurrentUser.ObjectId;
		// Another device saved later.
		EditServer(s => { Stored(s, "_User", id)["diamond"] = 40; Stored(s, "_User", id)["unlockedHost"] = new JArray(1, 3); Stored(s, "_User", id)["updatedAt"] = DateTime.UtcNow.AddMinutes(1).ToString("o"); });
		Restart();
		Login();
		Assert.Equal(40, Count("DiamondCount"));
		// Its unlocks stay after a later start that saves the local copy.
		Do("call ManaManager.Add 1", "wait 1");
		Restart();
		Login();
		Assert.Contains((int)Host.KATRINA, InventoryManager.Instance.unlockedHost);

		// 21 levels above the cloud's 2: reverted.
		Do("call ManaManager.Add 100000", "wait 3");
		// A level above 23 is more than 21 levels above the cloud's 2, which triggers the revert.
		Assert.True(Count("levelValue") > 23);
		Restart();
		Assert.Contains("Reverting to last saved state.", Printed(Login));
		Assert.Equal("2", TextOf("levelValue"));
		// Kept as reverted, and rising at that level's own threshold.
		Assert.Equal(2, PlayerPrefs.GetInt("levelK"));
		Do("call ManaManager.Add " + LevelMana.GetNum(2), "wait 3");
		Assert.Equal("3", TextOf("levelValue"));
	}

	[Fact]
	public void AdminMessageAnnouncementAndMessageShowOnceEach()
	{
		BackOnTheMap();
		string id = ParseUser.CurrentUser.ObjectId;
		EditServer(s =>
		{
			// The announcement and message come from server config, and the admin message from the
			// user's cloud data.
			s["config"] = JObject.Parse("{\"announcement\":\"Diwali week!\",\"message\":\"Double gold today\"}");
			Stored(s, "UserFromCloudData", (string)Stored(s, "_User", id)["userFromCloudData"]["objectId"])["adminMessage"] = "Sorry for the outage";
		});
		Restart();
		string printed = Printed(Login);
		Assert.Contains("Admin Message: Sorry for the outage", printed);
		Assert.Contains("Double gold today", printed);
		Assert.Equal("Diwali week!", TextOf("mainText"));
		Do("tap Close");

		// After one showing, a restart prints neither message and shows no announcement.
		Restart();
		printed = Printed(Login);
		Assert.DoesNotContain("Sorry for the outage", printed);
		Assert.DoesNotContain("Double gold today", printed);
		Assert.Null(TextOf("mainText"));
	}

	[Fact]
	public void ACachedConfigCutShortIsLoadedAgainFromTheServer()
	{
		File.WriteAllText(ParseLocalServer.FilePath, "{\"config\":{\"announcement\":\"Diwali week!\"}}");
		// A cached config that is cut short cannot be parsed, so Start fetches the config from the
		// server again.
		PlayerPrefs.SetString("Config", "{\"Version\":0,\"Announcement\":\"Hol");
		Start();
		Assert.Contains("Diwali week!", PlayerPrefs.GetString("Config"));
	}
}

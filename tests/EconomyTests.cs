/*
 * Tests of the shared economy and of the map's side screens: gold, diamonds, fame levels, the
 * store, purchases, ads and interstitials. ToMapWithoutATeam makes a guest who is past the
 * tutorial, and Drive takes that guest from login to the map (level 4) by the home button. The
 * tests drive the game through GameTest's Do, TextOf, Shown and Printed. Restart checks what
 * survives a new start. Offer, Scale and Purchases read scene objects and stored purchases
 * directly. Pick walks the store's carousel.
 */
using System.Linq;
using Parse;
using UnityEngine;
using Welrinor;
using Xunit;

public class EconomyTests : GameTest
{
	// A guest past the tutorial who declined Facebook, driven from the team pick to the map by the home button, with no team.
	void ToMapWithoutATeam()
	{
		Start();
		PastTheTutorial();
		Drive();
	}

	void Drive()
	{
		// Home from the team pick leads to scene 4, the map, after the wait.
		Do("call Loader.GuestLoginClicked", "wait 2", "tap Home", "wait 6");
		Assert.Equal(4, Application.loadedLevel);
	}

	/// <summary>
	/// This finds the first scene object whose IAPShopItem has that product id. First throws if no
	/// such offer is shown.
	/// </summary>
	static IAPShopItem Offer(string id) { return Engine.SceneObjects.Select(go => go.GetComponent<IAPShopItem>()).First(i => i != null && i.productId == id); }
	static float Scale(string name) { return Engine.SceneObjects.First(go => go.name == name).transform.localScale.x; }
	/// <summary>
	/// All ParsePurchase records are read by blocking on the query's task.
	/// </summary>
	static ParsePurchase[] Purchases() { return new ParseQuery<ParsePurchase>().FindAsync().Result.ToArray(); }

	// Steps through the store's items until the one described shows.
	void Pick(string next, string description)
	{
		// At most four taps. The assertion that follows fails the test if the description never
		// showed.
		for (int i = 0; i < 4 && TextOf("description") != description; i++)
			Do("tap " + next);
		Assert.Equal(description, TextOf("description"));
	}

	[Fact]
	public void BalancesStartAtDefaultsChangeShowInTheBarAndAreKept()
	{
		ToMapWithoutATeam();
		Assert.Equal("1500", TextOf("GoldCount"));
		Assert.Equal("5", TextOf("DiamondCount"));
		// Gold100 trades 1 diamond for 100 gold: 1500 → 1600 and 5 → 4.
		Do("tap Gold", "tap Gold100", "wait 1.5");
		Assert.Equal("1600", TextOf("GoldCount"));
		Assert.Equal("4", TextOf("DiamondCount"));
		// Three diamonds are added (4 → 7) while gold stays as it was.
		Do("call GlobalCoinsUI.AddCoinsDefault DIAMOND 3 0 0 false", "wait 4");
		Assert.Equal("7", TextOf("DiamondCount"));
		Assert.Equal(1600, Gold);

		// After a restart the bar shows the kept balances.
		Restart();
		Assert.Equal("1600", TextOf("GoldCount"));
		Assert.Equal("7", TextOf("DiamondCount"));
	}

	/// <summary>
	/// Only objective items that have a parent are counted.
	/// </summary>
	static int Objectives { get { return Engine.SceneObjects.Count(go => go.GetComponent<ObjectiveItem>() != null && go.transform.parent != null); } }

	[Fact]
	public void FameFillsCarriesIntoLevelUpsMovesTheBadgeAndIsKept()
	{
		ToMapWithoutATeam();
		Do("tap Mana");
		Assert.Equal(2, Objectives);
		Assert.Equal("Rookie", TextOf("badge"));
		Assert.Equal("Follower", TextOf("objective"));
		Assert.Equal("Reach Level 4", TextOf("required"));
		// Level 1 holds 5, level 2 holds 6: 12 fame is level 3 with 1 over.
		Do("tap CloseMana", "call ManaManager.Add 12", "wait 3");
		Assert.Equal("3", TextOf("levelValue"));
		Assert.Equal("1", TextOf("progressValue"));
		// Levels 3 and 4 hold 8 and 10: 21 is level 5 with 3 over.
		Do("call ManaManager.Add 20", "wait 3");
		Assert.Equal("5", TextOf("levelValue"));
		Assert.Equal("3", TextOf("progressValue"));
		// Each opening shows the two objectives afresh.
		Do("tap Mana");
		Assert.Equal(2, Objectives);
		Assert.Equal("Fan", TextOf("objective"));

		// A restart starts at login again, so Drive is repeated to reach the map. Level 5 and its
		// badge, objective and next goal must come back.
		Restart();
		Drive();
		Assert.Equal("5", TextOf("levelValue"));
		Do("tap Mana");
		Assert.Equal("Fame: 5", TextOf("level"));
		Assert.Equal("Follower", TextOf("badge"));
		Assert.Equal("Fan", TextOf("objective"));
		Assert.Equal("Reach Level 10", TextOf("required"));
	}

	[Fact]
	public void HeadingButtonsOpenTheirScreensOrSendBackToTheMap()
	{
		Start();
		PastTheTutorial();
		GuestLogin();
		// Before the map (scene 1), the Mana and Profile buttons only toast.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("Toast: Go back to", Printed("tap Mana"));
		Assert.Contains("Toast: Go back to", Printed("tap Profile"));
		Assert.False(Shown("Vehicles"));
		Do("tap Home");
		// Home shows the vehicle screen at once, and the map loads 6 s later.
		Assert.True(Shown("Vehicles"));
		Do("wait 6");
		Assert.Equal(4, Application.loadedLevel);

		Do("tap Mana");
		Assert.True(Shown("ManaCanvas"));
		Do("tap CloseMana", "tap Profile");
		Assert.True(Shown("ProfilePanel"));
		Do("tap CloseProfile", "tap Gold");
		Assert.True(Shown("GoldContent"));
		Do("tap Diamond");
		Assert.True(Shown("DiamondContent") && !Shown("GoldContent"));
		Do("tap Host");
		Assert.True(Shown("HostContent"));
		Do("tap Home");
		Assert.True(Shown("VehicleContent"));
		Do("tap CloseStore", "tap Clan");
		Assert.False(Shown("StorePanel"));
		Assert.True(Shown("ClanPanel"));
		Do("tap CloseClan", "tap FbGift");
		Assert.Equal("Play with friends by connecting with facebook.", TextOf("mainText"));
	}

	[Fact]
	public void StoreSellsVehiclesAndHostsForDiamondsSelectsOwnedOnesAndThemes()
	{
		ToMapWithoutATeam();
		Do("tap Home");
		Pick("NextVehicle", "Kat's favourite <b>Sports Car</b>");
		Do("tap BuyVehicle");
		// The sports car takes all 5 diamonds.
		Assert.Equal(0, Diamonds);
		Assert.Equal(Vehicle.RED_SPORTS_CAR, AppData.Instance.MyVehicle);
		Assert.False(Shown("BuyVehicle") || Shown("SelectVehicle"));
		Pick("NextVehicle", "Public Transport");
		// The second vehicle is bought with no diamonds left.
		Do("wait 1", "tap BuyVehicle");
		Assert.Equal(Vehicle.AUTO, AppData.Instance.MyVehicle);
		Pick("PrevVehicle", "Kat's favourite <b>Sports Car</b>");
		// An owned vehicle offers Select rather than Buy, and selecting it does not remove the
		// other from the unlocked list.
		Do("tap SelectVehicle");
		Assert.Equal(Vehicle.RED_SPORTS_CAR, AppData.Instance.MyVehicle);
		Assert.Contains((int)Vehicle.AUTO, InventoryManager.Instance.unlockedVehicles);

		// The 10 diamonds are used up by the host.
		DiamondManager.Instance.Add(10);
		Do("tap HostTab");
		Pick("NextHost", "Break free with adorable Deepu !!!");
		Do("tap BuyHost");
		Assert.Equal(0, Diamonds);
		Assert.Equal(Host.DEEPIKA, AppData.Instance.MyHost);
		Assert.Contains((int)Host.DEEPIKA, InventoryManager.Instance.unlockedHost);

		Do("tap ThemeTab", "tap GreenLeaves");
		Assert.Equal(Theme.GREEN_LEAVES, AppData.Instance.MyTheme);
		// The selected theme's button is scaled to 1.2, and the other stays at 1.
		Assert.Equal(new[] { 1f, 1.2f }, new[] { Scale("RedSweet"), Scale("GreenLeaves") });
	}

	[Fact]
	public void TooFewDiamondsRefuseTheTradeAndOpenTheDiamondOffer()
	{
		ToMapWithoutATeam();
		Do("tap Gold", "tap Gold1000");
		// Gold1000 is refused with 5 diamonds, so both balances stay as they were.
		Assert.Equal(1500, Gold);
		Assert.Equal(5, Diamonds);
		Assert.Contains("diamond", TextOf("mainText").ToLower());
		Do("tap Close", "wait 1", "tap Home");
		Pick("NextVehicle", "Dh00m Super <b>Bike</b>");
		Do("tap BuyVehicle");
		Assert.Equal("Need more Diamonds", TextOf("titleText"));
		Assert.Contains("Billing: purchase ", Printed("tap DialogButton(Clone)", "wait 3"));
		Assert.Equal(5, Diamonds);
		Assert.NotEqual(Vehicle.BIKE, AppData.Instance.MyVehicle);
	}

	[Fact]
	public void OffersShowPricesAndAPaidPurchaseStillNeedsAValidReceipt()
	{
		ToMapWithoutATeam();
		Do("tap Gold");
		Assert.Equal("13,000", Offer(BillingManager.Ids.GOLD_CHEST).newQuantity.text);
		Assert.False(Shown("RestorePurchases"));
		Assert.Contains("failed: unpaid", Printed("tap goldchest", "wait 3"));
		Assert.Empty(Purchases());
		try
		{
			// The flag is static, so the finally block resets it for the tests that follow.
			UM_InAppPurchaseManager.StandInAnswerPaid = true;
			Do("tap goldchest", "wait 3");
		}
		finally { UM_InAppPurchaseManager.StandInAnswerPaid = false; }
		ParsePurchase purchase = Assert.Single(Purchases());
		// A paid answer is stored with its receipt marked INVALID and grants no gold.
		Assert.Equal(BillingManager.Ids.GOLD_CHEST + " " + ParsePurchase.VERIFY.INVALID, purchase.ProductId + " " + purchase.Verify);
		Assert.Equal(1500, Gold);
	}

	[Fact]
	public void RewardedVideoPaysItsGoldAndTheMoreAppsButtonsShowAds()
	{
		ToMapWithoutATeam();
		Do("tap Gold");
		// The reward is read from the screen rather than assumed.
		int offered = int.Parse(TextOf("coinsText"));
		Assert.Contains("rewarded video shown", Printed("tap FreeGold", "wait 3"));
		Assert.Equal(1500 + offered, Gold);
		string shown = Printed("tap CloseStore", "tap MoreGames", "wait 1");
		Assert.Contains("UnityAds: ad shown", shown);
		Assert.Contains("Chartboost: more apps shown", shown);
		shown = Printed("tap MoreApps", "wait 6");
		Assert.Contains("Toast: New Game Unlocked", shown);
		Assert.Contains("Chartboost: more apps shown", shown);
	}

	[Fact]
	public void SessionStartInterstitialComesFromTheThirdStart()
	{
		Start();
		PastTheTutorial();
		// Two sessions end (the player leaves the app).
		Do("pause");
		Restart();
		Do("pause");
		Restart();
		// Over 10 s into the session when the map decides; the draws make the ad the popup.
		Do("call Loader.GuestLoginClicked", "wait 4", "tap Home");
		// This polls up to 100 × 0.1 s, at most 10 s, for the map to load.
		for (int i = 0; i < 100 && Application.loadedLevel != 4; i++)
			Do("wait 0.1");
		// Seeding right after the map loads fixes the draws made in the next 2 s.
		UnityEngine.Random.InitState(2786);
		Assert.Contains("Chartboost: interstitial shown", Printed("wait 2"));
	}
}

// The scenes' stand-in: per scene of Constants.Levels the objects, prefab templates and inspector values a scene
// file would hold; serialized fields left empty get blank objects (Fill). No game logic here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CardMatchNewGUI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Welrinor;
using Object = UnityEngine.Object;
using Tag = Welrinor.WelrinorShop.Tag;

/// <summary>
/// Creates a scene's objects when Engine asks for a build index. Each scene method wires
/// components, buttons and prefab templates, and Build then fills every serialized field the scene
/// left empty, reusing an existing component where the choice is unambiguous.
/// </summary>
public static class SceneTable
{
	/// <summary>
	/// The two arrays are parallel and indexed by build index. Map reads names at Constants.Levels
	/// indices, and Build compares against Constants.Levels.THREE_CARD_FIND, so the order must
	/// match those constants.
	/// </summary>
	static readonly string[] names = { "Loader", "PickCelebrity", "Welcome", "Intro", "Map", "Bedroom", "BalloonPopper", "Quiz", "CardMatcher", "ThreeCardFind", "UpdateStats", "UpdateRanking" };
	static readonly Action[] scenes = { Loader, PickCelebrity, Welcome, Intro, Map, Bedroom, BalloonPopper, Quiz, CardMatcher, ThreeCardFind, UpdateStats, UpdateRanking };
	/// <summary>
	/// Holds the prefab templates made during the current Build; Fill walks them after the scene
	/// objects, and Filled adds to the list while that walk runs.
	/// </summary>
	static readonly List<GameObject> prefabs = new List<GameObject>();

	public static void Install()
	{
		// An unknown name gives -1, which Build ignores, so nothing is built, not even the camera.
		Engine.SceneIndex = name => Array.IndexOf(names, name);
		Engine.SceneName = i => i >= 0 && i < names.Length ? names[i] : null;
		Engine.BuildScene = Build;
	}

	static void Build(int index)
	{
		if (index < 0 || index >= scenes.Length)
			return;
		// Objects kept from earlier scenes are recorded first, so only objects made by this build
		// get filled and kept ones are not filled a second time.
		var before = new HashSet<GameObject>(Engine.SceneObjects);
		prefabs.Clear();
		Obj("Main Camera", null, typeof(Camera), typeof(AudioListener));
		// Scenes 1 up to THREE_CARD_FIND get a DummyLoader; scene 0 and the admin scenes after
		// that range do not.
		if (index > 0 && index <= Constants.Levels.THREE_CARD_FIND)
			Obj("DummyLoader", null, typeof(DummyLoader));
		scenes[index]();
		// The pool spans old and new objects, so an empty field can be pointed at a component
		// carried over from the loader scene.
		List<Component> pool = Engine.SceneObjects.SelectMany(go => go.GetComponents<Component>()).ToList();
		// Filling adds child objects to the scene, so the new objects are copied to a list first
		// and the enumeration is not changed while it runs.
		foreach (GameObject go in Engine.SceneObjects.Where(go => !before.Contains(go)).ToList())
			FillObject(go, pool, 0);
		// This is also a copy: Filled registers new templates during this loop and fills them
		// itself, so they are not walked twice.
		foreach (GameObject p in prefabs.ToList())
			FillPrefab(p, 0);
	}

	// Builder

	static GameObject Obj(string name, GameObject parent, params Type[] types)
	{
		var go = new GameObject(name, types);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		return go;
	}

	static T Add<T>(string name, GameObject parent, params Type[] more) where T : Component
	{
		// T is added after the extra types and fetched back, so Add<Text>("X", p, typeof(Canvas))
		// returns the Text on a new child of p that holds a Canvas and a Text.
		return Obj(name, parent, more.Append(typeof(T)).ToArray()).GetComponent<T>();
	}

	// A tappable object: Image, Button, the extra types, then T; onClick is the scene's persistent call.
	static T Btn<T>(string name, GameObject parent, UnityAction onClick = null, params Type[] more) where T : Component
	{
		// Image and Button come first; when T is one of them, as with Btn<Image>, the existing
		// component is returned instead of adding a second one.
		GameObject go = Obj(name, parent, new[] { typeof(Image), typeof(Button) }.Concat(more).ToArray());
		T c = go.GetComponent<T>() ?? go.AddComponent<T>();
		if (onClick != null)
			On(c, onClick);
		return c;
	}

	/// <summary>
	/// The object must carry a Button, as every object made by Btn does; otherwise GetComponent
	/// returns null and this throws.
	/// </summary>
	static void On(Component c, UnityAction onClick) { c.GetComponent<Button>().onClick.AddListener(onClick); }

	static GameObject Prefab(string name, params Type[] types)
	{
		// Each template is recorded so that Build can fill its empty fields after the scene method
		// returns.
		GameObject p = Engine.NewPrefab(name);
		foreach (Type t in types)
			p.AddComponent(t);
		prefabs.Add(p);
		return p;
	}

	static string Title(object value)
	{
		// "GOLD" becomes "Gold" and "RED_SPORTS_CAR" becomes "Red_sports_car"; only the first
		// character keeps its case, and an empty string throws on s[0].
		string s = value.ToString();
		return s[0] + s.Substring(1).ToLower();
	}

	static RectTransform Rt(GameObject go) { return (RectTransform)go.transform; }

	// A private [SerializeField] the scene sets.
	static void SetField(object target, string name, object value)
	{
		// Only non-public instance fields of the runtime type itself are found; a wrong name makes
		// GetField return null, and SetValue then throws.
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	// Unity's persistent call with a string argument; kept by the copies of a prefab (the target is re-pointed).
	public class PersistentCall : MonoBehaviour
	{
		public Component target;
		public string method, argument;
		/// <summary>
		/// SendMessage hands the single string argument to the named method on the target's object.
		/// </summary>
		public void Send() { target.SendMessage(method, argument); }
	}

	static Button CallBtn(string name, GameObject parent, Component target, string method, string argument)
	{
		// The dialogs use this so that each button reports its own word, such as "close", "yes" or
		// "no", to ButtonClicked.
		var call = Btn<PersistentCall>(name, parent);
		call.target = target;
		call.method = method;
		call.argument = argument;
		On(call, call.Send);
		return call.GetComponent<Button>();
	}

	// 0: the loader; it also holds what lives across scenes.

	static void Loader()
	{
		// First, so the Parse subclasses are registered before anything reads a user.
		Obj("ParseDataInitializer", null, typeof(ParseDataInitializer));
		Add<AppData>("AppData", null);
		// Stacks the screens: only the top one is active (the exit prompt asks only on the map itself).
		Obj("BlockableCanvasManager", null, typeof(WelrinorBlockableCanvasManager));
		var audio = Add<AudioManager>("AudioManager", null);
		// Only the lengths are set here: Fill later gives each empty slot a blank clip named after
		// the field and the index, such as "correct0" and "correct1".
		audio.correct = new AudioClip[2];
		audio.wrong = new AudioClip[2];
		Add<AdvManager>("AdvManager", null).chartboost = Obj("Chartboost", null, typeof(ChartboostState));
		Obj("UnityAds", null, typeof(UnityAdsState));
		Obj("IAd", null, typeof(IAdState));
		Add<BuyDialog>("BuyDialog", null);
		Obj("WelrinorToast", null, typeof(Canvas), typeof(WelrinorToast));
		Add<ParticleEffects>("ParticleEffects", null);
		// Every enum value except the first one in GetValues order gets one effect, and all
		// effects have the same weight of 1.
		Add<EnvironmentEffects>("EnvironmentEffects", null).effects = Enum.GetValues(typeof(EnvironmentEffects.EffectName))
			.Cast<EnvironmentEffects.EffectName>().Skip(1).Select(n => new EnvironmentEffects.Effect { name = n, weightage = 1 }).ToArray();

		GameObject dialogs = Obj("DialogCanvas", null, typeof(DoNotDestroy), typeof(DialogCanvasUI));
		var dialog = Add<WelrinorDialog>("WelrinorDialog", dialogs);
		// Both templates get the Close button; only the yes/no template also gets Yes and No
		// buttons under its Buttons parent.
		dialog.dialogUIPrefab = DialogPrefab("Dialog", false);
		dialog.dialogUIPrefabYesNo = DialogPrefab("DialogYesNo", true);

		Heading();

		var host = Add<HostCanvas>("HostCanvas", null, typeof(DoNotDestroy));
		host.hero = Add<Animator>("Hero", host.gameObject);
		host.host = Add<Animator>("Host", host.gameObject);
		host.left = Obj("Left", host.gameObject).transform;
		host.right = Obj("Right", host.gameObject).transform;
		// Both animators start switched off, so neither figure shows until the game turns it on.
		host.hero.gameObject.SetActive(false);
		host.host.gameObject.SetActive(false);
		host.dialog = Add<WelrinorSpeechDialog>("Speech", host.gameObject);
		// The speech bubble starts fully transparent.
		host.dialog.GetComponent<CanvasGroup>().alpha = 0;
		host.dialog.textUI = Add<Text>("SpeechText", host.dialog.gameObject);

		var cars = Add<VehicleCanvas>("VehicleCanvas", null, typeof(DoNotDestroy));
		var manager = cars.manager = Add<VehicleManager>("Vehicles", cars.gameObject);
		cars.panel = manager.gameObject;
		manager.movingCarObject = Obj("Car", manager.gameObject);
		manager.startPosition = new[] { Rt(Obj("StartLeft", manager.gameObject)), Rt(Obj("StartRight", manager.gameObject)) };
		// Makes one PlayerVehicle per vehicle, each a child of the moving car object and named
		// after its enum value.
		manager.playerVehicles = new[] { Vehicle.AUTO, Vehicle.RED_SPORTS_CAR, Vehicle.BIKE }.Select(v =>
		{
			var pv = Add<PlayerVehicle>(v.ToString(), manager.movingCarObject);
			pv.vehicle = v;
			return pv;
		}).ToArray();

		var share = Add<SharePhotoUI>("SharePhoto", null, typeof(Canvas));
		share.tweener = Add<PlaneTweener>("SharePanel", share.gameObject);
		GameObject panel = share.tweener.gameObject;
		// The three targets are ticked by tapping them; each shows its result beside it.
		share.fbToggle = Btn<WelrinorToggle>("FacebookTarget", panel);
		share.twitterToggle = Btn<WelrinorToggle>("TwitterTarget", panel);
		share.saveButtonToggle = Btn<WelrinorToggle>("GalleryTarget", panel);
		// Tapping one of the three targets calls that target's own Toggle method.
		foreach (WelrinorToggle target in new[] { share.fbToggle, share.twitterToggle, share.saveButtonToggle })
			On(target, target.Toggle);
		share.fbResult = Add<YesNoImage>("FacebookResult", panel);
		share.twitterResult = Add<YesNoImage>("TwitterResult", panel);
		share.saveResult = Add<YesNoImage>("GalleryResult", panel);
		share.input = Add<InputField>("input", panel);
		Btn<Button>("Post", panel, share.PostClicked);
		Btn<Button>("ShareMore", panel, share.ShareClicked);
		Btn<Button>("CloseShare", panel, share.Close);
		// The share panel starts hidden.
		panel.SetActive(false);

		GameObject login = Obj("LoginCanvas", null, typeof(Canvas), typeof(CanvasGroup));
		var loader = Add<Loader>("Loader", null);
		// LoginButtonUI sits on the login canvas itself, while Loader is a separate root object
		// that holds a reference to it.
		var buttons = loader.loginButtonUI = login.AddComponent<LoginButtonUI>();
		buttons.guestLogin = Btn<Button>("GuestLogin", login, loader.GuestLoginClicked).gameObject;
		buttons.facebookButton = Btn<Button>("FacebookLogin", login, loader.FbClicked).gameObject;
		buttons.progressObj = Obj("LoggingIn", login);
	}

	static GameObject DialogPrefab(string name, bool yesNo)
	{
		var ui = Prefab(name, typeof(WelrinorDialogUI)).GetComponent<WelrinorDialogUI>();
		GameObject buttons = Obj("Buttons", ui.gameObject);
		ui.buttonParent = buttons.transform;
		// The button template is a prefab of its own with a Label text child, and it is recorded
		// for filling like the dialog.
		ui.buttonPrefab = Prefab("DialogButton", typeof(Image), typeof(Button));
		Obj("Label", ui.buttonPrefab, typeof(Text));
		ui.closeButton = CallBtn("Close", ui.gameObject, ui, "ButtonClicked", "close");
		if (yesNo)
		{
			CallBtn("Yes", buttons, ui, "ButtonClicked", "yes");
			CallBtn("No", buttons, ui, "ButtonClicked", "no");
		}
		return ui.gameObject;
	}

	// The top bar: kept across scenes; screens of later scenes register with it.
	static void Heading()
	{
		var heading = Add<HeadingCanvas>("HeadingCanvas", null, typeof(Canvas), typeof(CanvasGroup));
		GameObject h = heading.gameObject;
		heading.userPhoto = Btn<WelrinorButtonAnimated>("Profile", h, heading.UserPhotoButtonClicked);
		heading.mana = Btn<WelrinorButtonAnimated>("Mana", h, heading.ManaButtonClicked);
		heading.gold = Btn<WelrinorButtonAnimated>("Gold", h, heading.GoldButtonClicked);
		heading.diamond = Btn<WelrinorButtonAnimated>("Diamond", h, heading.DiamondButtonClicked);
		heading.clan = Btn<WelrinorButtonAnimated>("Clan", h, heading.ClanHeaderButtonClicked);
		heading.host = Btn<WelrinorButtonAnimated>("Host", h, heading.HostButtonClicked);
		heading.home = Btn<WelrinorButtonAnimated>("Home", h, heading.HomeButtonClicked);
		heading.fbGift = Btn<WelrinorButtonAnimated>("FbGift", h, heading.FbGiftsButtonClicked);
		// allChilds holds the eight buttons' objects in the order they were made above.
		heading.allChilds = new[] { heading.userPhoto, heading.mana, heading.gold, heading.diamond, heading.clan, heading.host, heading.home, heading.fbGift }
			.Select(b => b.gameObject).ToArray();
		heading.goldLeftAlternate = Obj("GoldLeft", h);
		foreach (var type in new[] { UpdateCoinsUI.Type.GOLD, UpdateCoinsUI.Type.DIAMOND })
		{
			// Makes GoldCount under the Gold button and DiamondCount under the Diamond button;
			// each Text is its own uiText.
			var count = Add<UpdateCoinsUI>(Title(type) + "Count", type == UpdateCoinsUI.Type.GOLD ? heading.gold.gameObject : heading.diamond.gameObject, typeof(Text));
			count.myType = type;
			count.uiText = count.GetComponent<Text>();
		}
		Add<ManaUI>("Fame", heading.mana.gameObject);
		var coins = heading.globalCoinsUI = Add<GlobalCoinsUI>("GlobalCoins", h);
		coins.goldUIPrefab = CoinPrefab("GoldCoins");
		coins.diamondUIPrefab = CoinPrefab("DiamondCoins");
		coins.finalPositionGold = heading.gold.transform;
		coins.finalPositionDiamond = heading.diamond.transform;
		coins.finalBackupPosition = heading.goldLeftAlternate.transform;
		var gift = heading.localGiftManager = Btn<LocalGiftManager>("LocalGift", h);
		On(gift, gift.ButtonClicked);
		gift.sizeTweener = Add<TweenSize>("GiftTimer", gift.gameObject);
		gift.sizeTweener.final = 300;
		gift.sizeTweener.time = 0.5f;
		// The gift's timer: when it is due the gift is ready.
		var due = gift.gameObject.AddComponent<PlayEventUI>();
		due.eventType = PlayEventManager.Event.LocalGiftBonus;
		due.timerText = Add<Text>("GiftTime", gift.sizeTweener.gameObject);
		due.onCompletion = new UnityEvent();
		due.onCompletion.AddListener(gift.GiftIsReady);
	}

	static CoinsUI CoinPrefab(string name)
	{
		var coins = Prefab(name, typeof(CanvasGroup), typeof(CoinsUI)).GetComponent<CoinsUI>();
		Obj("Value", coins.gameObject, typeof(Text));
		return coins;
	}

	// 1: the team pick.

	static void PickCelebrity()
	{
		// In pick mode the clan screen stays up and offers one pick button per celebrity; the map
		// builds the same screen with pick false and a close button instead.
		SelectClan(true);
		FriendProfile();
	}

	static void SelectClan(bool pick)
	{
		var ui = Add<SelectClanUI>("SelectClanCanvas", null);
		ui.keepActive = pick;
		GameObject panel = ui.panel = Obj("ClanPanel", ui.gameObject);
		ui.first = Clan("Clan1", panel);
		ui.second = Clan("Clan2", panel);
		ui.third = Clan("Clan3", panel);
		if (pick)
			foreach (Celebrity celeb in new[] { Celebrity.AAMIR, Celebrity.SALMAN, Celebrity.SHAHRUKH })
				Btn<SelectClanButton>(Title(celeb), panel).celeb = celeb;
		else
			Btn<Button>("CloseClan", panel, ui.Hide);
	}

	static CelebrityClan Clan(string name, GameObject parent)
	{
		var clan = Add<CelebrityClan>(name, parent);
		// Each clan gets one select button, a leaderboard button and a top-fan button wired to
		// TopFanClicked.
		clan.selectButtons = new[] { Btn<Button>(name + "Select", clan.gameObject) };
		clan.leaderboardButton = Btn<HeroLeaderboardButton>(name + "Leaderboard", clan.gameObject);
		var fan = clan.topFanProfile = Btn<TopFanProfile>(name + "TopFan", clan.gameObject);
		On(fan, fan.TopFanClicked);
		// TopFanProfile toggles the photo's grandparent and the name's parent.
		fan.topFanPhoto = Add<Image>("Photo", Obj("Mask", Obj("PhotoFrame", fan.gameObject)));
		fan.topFanName = Add<Text>("TopFanName", Obj("NameFrame", fan.gameObject));
		return clan;
	}

	static void FriendProfile()
	{
		var ui = Add<FriendProfileUI>("FriendProfileCanvas", null);
		GameObject panel = ui.panel = Obj("FriendPanel", ui.gameObject);
		ui.playerToShow = Add<PlayerProfileUI>("FriendProfile", panel);
		GameObject beg = ui.fbBegButtons = Obj("FbBeg", panel);
		Btn<Button>("AskGold", beg, ui.AskGold);
		Btn<Button>("AskDiamond", beg, ui.AskDiamond);
		Btn<Button>("Poke", beg, ui.Poke);
		Btn<Button>("CloseFriend", panel, ui.Hide);
	}

	// 2: the welcome and the host pick.

	static void Welcome()
	{
		GameObject canvas = Obj("WelcomeCanvas", null, typeof(Canvas), typeof(WelcomeCanvas));
		var welcome = canvas.AddComponent<WelcomeController>();
		welcome.textParent = Obj("WelcomeText", canvas);
		// The welcome text and the stage animation both start switched off.
		welcome.textParent.SetActive(false);
		welcome.anim = Add<Animator>("Stage", canvas);
		welcome.anim.enabled = false;
		var pick = Add<HostPick>("HostPick", canvas);
		welcome.hostPickButtons = pick.gameObject;
		foreach (Host host in new[] { Host.DEEPIKA, Host.KAREENA, Host.KATRINA })
		{
			// Each host button knows its host and the pick object it reports to; the confirm
			// button made below starts hidden.
			var b = Btn<SetHostButtonImage>(Title(host), pick.gameObject);
			b.hostToSet = host;
			b.hostPick = pick;
		}
		var confirm = pick.confirmButton = Btn<BuyHostButton>("ConfirmHost", pick.gameObject);
		confirm.controller = welcome;
		confirm.gameObject.SetActive(false);
		Btn<SkipButton>("Skip", canvas);
	}

	// 3: lights, camera, action.

	static void Intro()
	{
		var intro = Add<LightCameraActionCanvas>("LightCameraAction", null, typeof(Canvas));
		// The curtain tweens its height to 720 over a time of 1.
		var curtain = intro.curtain = Add<TweenSize>("Curtain", intro.gameObject);
		curtain.toTween = TweenSize.ToTween.Height;
		curtain.final = 720;
		curtain.time = 1;
		Obj("ParsePush", null, typeof(ParsePushRegistration));
	}

	// 4: the map.

	static void Map()
	{
		var main = Add<MainCanvas>("MainCanvas", null, typeof(MenuController), typeof(AnalyticsMono));
		main.keepActive = true;
		GameObject m = main.gameObject;
		// QuitGame sits under the main canvas and keeps a reference back to it.
		Add<QuitGame>("QuitGame", m).main = main;
		var menu = main.GetComponent<MenuController>();
		var trainer = Add<MenuTrainer>("MenuTrainer", m);
		trainer.mainCanvas = main;
		trainer.bedroom = Btn<WelrinorButtonAnimated>("Bedroom", m, menu.Bedroom);
		trainer.balloonPopper = Btn<WelrinorButtonAnimated>("BalloonPopper", m, menu.BalloonPopper);
		trainer.quiz = Btn<WelrinorButtonAnimated>("Quiz", m, menu.Quiz);
		// The card matcher button carries both a level button and WelrinorButtonAnimated. Its
		// level name is read from names at the Constants index, so it matches what
		// Engine.SceneIndex looks up.
		var cardMatcher = trainer.cardMatcherButton = Btn<CardMatcherLevelButton>("CardMatcher", m, null, typeof(WelrinorButtonAnimated));
		cardMatcher.levelName = names[Constants.Levels.CARD_MATCHER];
		trainer.cardMatcher = cardMatcher.GetComponent<WelrinorButtonAnimated>();
		var threeCard = Btn<LevelButton>("ThreeCardFind", m, null, typeof(WelrinorButtonAnimated));
		threeCard.levelName = names[Constants.Levels.THREE_CARD_FIND];
		trainer.threeCardFind = threeCard.GetComponent<WelrinorButtonAnimated>();
		trainer.moreAppAdButton = Btn<MoreAppsLevelButton>("MoreApps", m);
		Btn<MoreAppsAdButton>("MoreGames", m);
		// The coming-soon button keeps a reference to the card matcher button.
		Btn<UnknownLevelButton>("ComingSoon", m).cardMatcher = cardMatcher;

		var gifts = trainer.giftUI = Add<GiftUI>("Gifts", m);
		gifts.mainCanvas = main;
		// Btn<Animator> puts an Animator on an Image and Button object; both gifts call BurstGift.
		gifts.redGift = Btn<Animator>("RedGift", gifts.gameObject, gifts.BurstGift);
		gifts.pinkGift = Btn<Animator>("PinkGift", gifts.gameObject, gifts.BurstGift);
		var giftParent = gifts.giftParent = Add<GiftParent>("GiftParent", gifts.gameObject);
		// Each gift kind is a template holding only an Animator.
		giftParent.auto = Prefab("AutoGift", typeof(Animator));
		giftParent.gold = Prefab("GoldGift", typeof(Animator));
		giftParent.diamond = Prefab("DiamondGift", typeof(Animator));
		var thanks = Add<LevelUpThanks>("LevelUpThanks", m);
		thanks.giftUI = gifts;
		thanks.mainCanvas = main;
		Add<ShowAdPopup>("AdPopup", m).levelUpThanks = thanks;
		Add<AdminMessageUI>("AdminMessage", m);
		var skip = Add<SkipVisibility>("SkipVisibility", m);
		skip.menuTrainer = trainer;
		skip.skipButton = Btn<SkipButton>("Skip", m, trainer.Skipped).gameObject;

		var settings = Add<SettingUI>("SettingCanvas", null);
		settings.panel = Obj("SettingPanel", settings.gameObject);
		// The three toggles are named Sound, Notification and Animation through Title.
		foreach (var type in new[] { SettingToggle.ToggleType.SOUND, SettingToggle.ToggleType.NOTIFICATION, SettingToggle.ToggleType.ANIMATION })
			Add<SettingToggle>(Title(type), settings.panel).toggleType = type;
		Btn<FbLoginButton>("FacebookConnect", settings.panel);
		Btn<AchievementsButton>("Achievements", settings.panel);
		var rate = Btn<RateCoinsButton>("RateUs", settings.panel);
		rate.coins = new[] { 5 };
		rate.coinsText = Add<Text>("RateDiamonds", rate.gameObject);
		Btn<Button>("CloseSettings", settings.panel, settings.Hide);
		Btn<SettingButton>("Settings", m, settings.Show);

		// These screens are reached from the map; FriendProfile repeats scene 1's screen, and the
		// clan screen comes in its non-pick form.
		Store();
		Profile();
		FbGifts();
		FriendProfile();
		SelectClan(false);
		var mana = Add<ManaCanvasUI>("ManaCanvas", null);
		// The screen is its own panel: it fills its objectives each time it is switched on.
		mana.panel = mana.gameObject;
		mana.gridParent = Obj("Objectives", mana.panel).transform;
		Btn<Button>("CloseMana", mana.panel, mana.Hide);
	}

	static void Store()
	{
		var store = Add<StoreUI>("StoreCanvas", null);
		GameObject panel = store.panel = Obj("StorePanel", store.gameObject);
		var tabs = Add<ToggleGroup>("Tabs", panel);
		// Makes one tab per store category, all in the same ToggleGroup, named for example
		// GoldTab.
		store.toggleList = new[] { Tag.GOLD, Tag.DIAMOND, Tag.VEHICLE, Tag.HOST, Tag.THEME }.Select(tag =>
		{
			var tab = Add<HeaderToggle>(Title(tag) + "Tab", tabs.gameObject);
			tab.storeUI = store;
			tab.buggyGroup = tabs;
			tab.tagCategory = tag;
			return tab;
		}).ToArray();

		GameObject gold = store.goldContent = Obj("GoldContent", panel);
		foreach (int amount in new[] { 100, 1000 })
		{
			var item = Btn<GoldFromDiamondItem>("Gold" + amount, gold);
			item.gold = amount;
			// 100 gold costs 1 diamond and 1000 gold costs 10.
			item.diamond = amount / 100;
		}
		GameObject diamond = store.diamondContent = Obj("DiamondContent", panel);
		// Each offer with its base quantity (as much as it gives, so no discount shows).
		var offers = new Dictionary<string, int> { { BillingManager.Ids.GOLD_PILE, 1050 }, { BillingManager.Ids.GOLD_BAG, 4400 }, { BillingManager.Ids.GOLD_CHEST, 13000 },
			{ BillingManager.Ids.DIAMOND_PILE, 11 }, { BillingManager.Ids.DIAMOND_BAG, 42 }, { BillingManager.Ids.DIAMOND_CHEST, 135 }, { BillingManager.Ids.GOLD_DIAMOND_SHIP, 0 } };
		foreach (string id in offers.Keys)
		{
			// The id's second and third dot-separated parts name the button, so an id needs at
			// least three parts. Ids containing ".gold." go to the gold content and all others to
			// the diamond content.
			string[] words = id.Split('.');
			var product = Btn<BuyProductButton>(Title(words[1]) + Title(words[2]), id.Contains(".gold.") ? gold : diamond, null, typeof(IAPShopItem));
			product.productId = id;
			var face = product.GetComponent<IAPShopItem>();
			face.productId = id;
			face.priceButton = product.GetComponent<Button>();
			face.baseValue = offers[id];
			// Only the combined offer is marked dualCombo.
			face.dualCombo = id == BillingManager.Ids.GOLD_DIAMOND_SHIP;
		}
		var video = Btn<VideoAdButton>("FreeGold", gold);
		video.coins = new[] { 50, 100 };
		Btn<RestorePurchaseButton>("RestorePurchases", panel);

		var cars = Add<VehicleStoreManager>("VehicleContent", panel);
		store.vehicleContent = cars.gameObject;
		cars.items = new[] { Vehicle.AUTO, Vehicle.RED_SPORTS_CAR, Vehicle.BIKE }.Select(v =>
		{
			var item = Add<VehicleItem>(v.ToString(), cars.gameObject, typeof(Animator));
			item.vehicle = v;
			return item;
		}).ToArray();
		cars.buyButton = Btn<WelrinorButtonAnimated>("BuyVehicle", cars.gameObject, cars.Buy);
		cars.selectButton = Btn<WelrinorButtonAnimated>("SelectVehicle", cars.gameObject, cars.Select);
		Btn<Button>("NextVehicle", cars.gameObject, cars.Next);
		Btn<Button>("PrevVehicle", cars.gameObject, cars.Prev);

		var hosts = Add<HostStoreManager>("HostContent", panel);
		store.hostContent = hosts.gameObject;
		hosts.items = new[] { Host.DEEPIKA, Host.KAREENA, Host.KATRINA, Host.SUNNY }.Select(h =>
		{
			var item = Add<HostPrefab>(h.ToString(), hosts.gameObject, typeof(Animator));
			item.host = h;
			item.hostAnimator = item.GetComponent<Animator>();
			return item;
		}).ToArray();
		hosts.buyButton = Btn<WelrinorButtonAnimated>("BuyHost", hosts.gameObject, hosts.Buy);
		hosts.selectButton = Btn<WelrinorButtonAnimated>("SelectHost", hosts.gameObject, hosts.Select);
		Btn<Button>("NextHost", hosts.gameObject, hosts.Next);
		Btn<Button>("PrevHost", hosts.gameObject, hosts.Prev);

		GameObject themes = store.themeContent = Obj("ThemeContent", panel);
		foreach (Theme theme in new[] { Theme.RED_SWEET, Theme.GREEN_LEAVES })
			Btn<ThemeIconButton>(theme == Theme.RED_SWEET ? "RedSweet" : "GreenLeaves", themes).theme = theme;

		Btn<Button>("CloseStore", panel, store.Hide);
		// Only the gold content starts visible; the other four pages start hidden.
		foreach (GameObject content in new[] { store.diamondContent, store.vehicleContent, store.hostContent, store.themeContent })
			content.SetActive(false);
	}

	static void Profile()
	{
		var ui = Add<ProfileUI>("ProfileCanvas", null);
		GameObject panel = ui.panel = Obj("ProfilePanel", ui.gameObject);
		ui.playerToShow = Add<PlayerProfileUI>("PlayerProfile", panel);
		ui.leaderBoardParent = Obj("Friends", panel).transform;
		// The friend icon template answers taps with IconClicked and carries its own gift button.
		var icon = ui.leaderBoardPrefab = Prefab("FriendIcon", typeof(Image), typeof(Button), typeof(FriendIcon)).GetComponent<FriendIcon>();
		On(icon, icon.IconClicked);
		icon.newFriendGift = Btn<WelrinorButtonAnimated>("FriendGift", icon.gameObject, icon.FriendGiftClicked);
		Btn<Button>("InviteFriends", panel, ui.FriendInviteClick);
		Btn<Button>("CloseProfile", panel, ui.Hide);
	}

	static void FbGifts()
	{
		var ui = Add<FbGiftsUI>("FbGiftsCanvas", null);
		GameObject panel = ui.panel = Obj("FbGiftsPanel", ui.gameObject);
		ui.acceptParent = Obj("Accept", panel).transform;
		ui.sendParent = Obj("Send", panel).transform;
		var item = ui.giftItemPrefab = Prefab("FbGiftItem", typeof(FbGiftItem)).GetComponent<FbGiftItem>();
		item.playerName = Add<Text>("PlayerName", item.gameObject, typeof(TruncateName));
		// Btn<Image> returns the Image that Btn already made, so actionImage is the tappable image
		// itself.
		item.actionImage = Btn<Image>("Action", item.gameObject, item.ButtonClicked);
		Btn<Button>("AcceptAll", panel, ui.AcceptAll);
		Btn<Button>("GiveAll", panel, ui.GiveAll);
		Btn<AskFacebookGiftButton>("AskAllGold", panel).itemToAsk = FbAppRequestManager.Item.GOLD;
		Btn<AskFacebookGiftButton>("AskAllDiamond", panel).itemToAsk = FbAppRequestManager.Item.DIAMOND;
		Btn<Button>("CloseFbGifts", panel, ui.Hide);
	}

	// 5: the bedroom.

	static void Bedroom()
	{
		Add<SetBedroomText>("BedroomText", Obj("BedroomCanvas", null, typeof(Canvas), typeof(InActivityHomeHelp)));
	}

	// 6-8: the mini-games share the play-now layover, timer, continue and game over.

	static GameObject MiniGame<TManager>(string name, params Type[] controllers) where TManager : Component
	{
		// The game's manager is a separate root object named after its type, such as
		// "QuizManager".
		Add<TManager>(typeof(TManager).Name, null);
		// Every mini-game canvas gets Canvas, CanvasGroup and InActivityHomeHelp, followed by the
		// game's own controllers.
		GameObject game = Obj(name, null, new[] { typeof(Canvas), typeof(CanvasGroup), typeof(InActivityHomeHelp) }.Concat(controllers).ToArray());
		var ui = Add<MiniGameManagerUI>("MiniGameUI", null, typeof(Canvas), typeof(PlayEventUI));
		// The mini-game UI is its own root object and reaches the game through the game's
		// CanvasGroup.
		ui.gameCanvasGroup = game.GetComponent<CanvasGroup>();
		ui.hideHeadingCanvas = true;
		ui.showHomeButton = true;
		var layover = ui.layover = Add<ShowAnimation>("Layover", ui.gameObject);
		layover.closeComplete = new UnityEvent();
		// The layover switches itself off once its close animation reports completion.
		layover.closeComplete.AddListener(() => layover.gameObject.SetActive(false));
		ui.playNowUI = Btn<PlayNowUI>("PlayNow", layover.gameObject);
		// The price shows with its diamond, only when no free play is left.
		ui.playNowUI.diamondCount = Add<Text>("PlayNowCost", ui.playNowUI.diamondObj = Obj("PlayNowPrice", ui.playNowUI.gameObject));
		ui.waitText = Add<Text>("WaitText", layover.gameObject);
		ui.leaderBoardButton = Btn<LeaderboardButton>("Leaderboards", layover.gameObject);
		ui.countdownUI = Add<Countdown>("Countdown", ui.gameObject);
		// The countdown starts switched off.
		ui.countdownUI.gameObject.SetActive(false);
		var bonus = ui.GetComponent<PlayEventUI>();
		bonus.onCompletion = new UnityEvent();
		// When the UI's own PlayEventUI completes, StartGameFromEvent is called.
		bonus.onCompletion.AddListener(ui.StartGameFromEvent);
		return game;
	}

	static ProgressTimer Timer(string name, GameObject parent)
	{
		var timer = Add<ProgressTimer>(name, parent, typeof(Image));
		// The timer shows its progress on its own Image.
		timer.progressImage = timer.GetComponent<Image>();
		return timer;
	}

	static GameOverUI GameOver(GameObject parent)
	{
		var over = Add<GameOverUI>("GameOver", parent);
		GameObject o = over.gameObject;
		// Each game-over button carries an animated button plus the component that does its work.
		over.shareButtonUI = Btn<WelrinorButtonAnimated>("Share", o, null, typeof(ShareScreenshotButton));
		over.reloadButtonUI = Btn<WelrinorButtonAnimated>("Replay", o, null, typeof(ReloadButton));
		over.leaderboardButtonUI = Btn<WelrinorButtonAnimated>("Leaderboard", o, null, typeof(LeaderboardButton));
		over.leaderboardButton = over.leaderboardButtonUI.GetComponent<LeaderboardButton>();
		return over;
	}

	static ContinueButton Continue(GameObject parent)
	{
		var c = Add<ContinueButton>("ContinuePanel", parent);
		c.timer = Timer("ContinueTimer", c.gameObject);
		// Tapping Continue calls ContinueClicked, and NoThanks closes the panel.
		c.backgroundButton = Btn<Button>("Continue", c.gameObject, c.ContinueClicked);
		Btn<Button>("NoThanks", c.gameObject, c.Close);
		return c;
	}

	static void BalloonPopper()
	{
		GameObject game = MiniGame<BalloonPopperManager>("BalloonGame", typeof(BalloonGameController));
		var controller = game.GetComponent<BalloonGameController>();
		controller.timer = Timer("Timer", game);
		controller.gameOverUI = GameOver(game);
		controller.continueButton = Continue(game);
		controller.exitButton = Btn<Button>("Exit", game, controller.GameOver);
		// The exit button starts hidden.
		controller.exitButton.gameObject.SetActive(false);
		var help = controller.helpScreen = Btn<BalloonPopperHelpScreen>("HelpScreen", game);
		On(help, help.Clicked);

		var spawner = controller.ballonSpawner = Add<BalloonSpawner>("Balloons", game);
		spawner.spawnTransform = Rt(spawner.gameObject);
		// The spawn area is 1280 by 720.
		spawner.spawnTransform.sizeDelta = new Vector2(1280, 720);
		GameObject balloon = spawner.balloonPrefab = Prefab("Balloon", typeof(Image), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Balloon));
		// The balloon template is tagged "Balloon".
		balloon.tag = "Balloon";
		balloon.GetComponent<Balloon>().balloonImage = balloon.GetComponent<Image>();
		balloon.GetComponent<Image>().sprite = new Sprite("balloon");

		var screen = Add<BalloonPopperGameScreen>("PlayArea", game);
		screen.bombParent = screen.transform;
		// It covers the screen: a tap's X,Y are pixels from the lower left corner.
		Rt(screen.gameObject).sizeDelta = new Vector2(Screen.width, Screen.height);
		screen.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f);
		// The bomb template has a trigger collider, and its SelfDestroy life is set to 0.5.
		GameObject bomb = screen.bombPrefab = Prefab("Bomb", typeof(CircleCollider2D), typeof(Bomb), typeof(SelfDestroy));
		bomb.GetComponent<CircleCollider2D>().isTrigger = true;
		bomb.GetComponent<SelfDestroy>().life = 0.5f;
		// UpperWall gets a BoxCollider2D of its own.
		Add<UpperWall>("UpperWall", game, typeof(BoxCollider2D));
	}

	static void Quiz()
	{
		GameObject game = MiniGame<QuizManager>("QuizGame", typeof(QuizCsvParser), typeof(QuizUI));
		var quiz = game.GetComponent<QuizUI>();
		quiz.timer = Timer("Timer", game);
		quiz.gameOver = GameOver(game);
		quiz.continueButton = Continue(game);
		quiz.exitButton = Btn<Button>("Exit", game, quiz.GameOver);
		quiz.exitButton.gameObject.SetActive(false);
		quiz.questionUI = Add<QuestionUI>("Question", game, typeof(TweenMe));
		GameObject answers = Obj("Answers", game, typeof(CanvasGroup), typeof(TweenMe));
		quiz.answerCanvasGroup = answers.GetComponent<CanvasGroup>();
		// The question and the answer group each have a tweener.
		quiz.tweeners = new[] { quiz.questionUI.GetComponent<TweenMe>(), answers.GetComponent<TweenMe>() };
		// Makes four answer buttons, Answer1 to Answer4; each reports through AmPressed and is
		// tinted through its own Image.
		quiz.answerUIList = Enumerable.Range(1, 4).Select(i =>
		{
			var answer = Btn<AnswerUI>("Answer" + i, answers);
			On(answer, answer.AmPressed);
			answer.answer = Add<Text>("Answer" + i + "Text", answer.gameObject);
			answer.tintImage = answer.GetComponent<Image>();
			return answer;
		}).ToArray();
		var boost = Add<BoostUI>("Boosts", game);
		boost.fiftyFiftyButton = Btn<Button>("FiftyFifty", boost.gameObject);
		boost.skipButton = Btn<Button>("SkipQuestion", boost.gameObject);
		boost.hintButton = Btn<Button>("Hint", boost.gameObject);
		boost.askFriendButton = Btn<Button>("AskFriend", boost.gameObject);
		// One Text serves both BoostUI and QuestionUI's private questionText, so both change the
		// same label.
		boost.questionText = Add<Text>("questionText", quiz.questionUI.gameObject);
		SetField(quiz.questionUI, "questionText", boost.questionText);
		boost.hintUI = Obj("HintPanel", boost.gameObject);
		boost.hintText = Add<Text>("hintText", boost.hintUI);
	}

	static void CardMatcher()
	{
		GameObject game = MiniGame<CardMatcherManager>("CardMatcherGame", typeof(CardMatcherGameManager), typeof(CardMatcherBoost));
		var matcher = game.GetComponent<CardMatcherGameManager>();
		matcher.timer = Timer("Timer", game);
		matcher.gameOverUI = GameOver(game);
		matcher.cardParent = Obj("Cards", game).transform;
		matcher.cardPrefab = Prefab("Card", typeof(Image), typeof(Button)).GetComponent<Button>();
		// CardMatcherBoost sits on the game object itself and gets its own add-time button.
		game.GetComponent<CardMatcherBoost>().addTimeButton = Btn<Button>("AddTimeBoost", game);
	}

	// 9: the three-card find.

	static void ThreeCardFind()
	{
		GameObject canvas = Obj("CardCanvas", null, typeof(Canvas), typeof(InActivityHomeHelp));
		var win = Add<WinPanelUI>("WinPanel", canvas);
		win.coinsUIPrefab = CoinPrefab("GoldCoins");
		win.bottomText = Add<BottomText>("BottomText", canvas);
		win.bottomText.text = Add<Text>("Message", win.bottomText.gameObject);
		win.headingTweener = Add<TweenMe>("Heading", canvas);
		var chips = Add<Chips>("Chips", canvas, typeof(TweenMe));
		win.chipTweener = chips.GetComponent<TweenMe>();
		// Makes chips of 10, 50 and 100 gold; each chip's value is also its minimum threshold, and
		// each chip can be dragged.
		win.chips = chips.chips = new[] { 10, 50, 100 }.Select(value =>
		{
			var chip = Add<Chip>("Chip" + value, chips.gameObject, typeof(Image), typeof(DragGameObj));
			chip.currency = Currency.GOLD;
			chip.value = chip.minThreshold = value;
			chip.dragGameObj = chip.GetComponent<DragGameObj>();
			return chip;
		}).ToArray();
		// Each card is its own drop target.
		win.cards = Enumerable.Range(1, 3).Select(i =>
		{
			// Makes three cards, Card1 to Card3, each both a button and a drop target.
			var card = Btn<CardUI>("Card" + i, canvas, null, typeof(DropGameObj));
			card.dropGameObj = card.GetComponent<DropGameObj>();
			return card;
		}).ToArray();
	}

	// 10-11: the admin tools' scenes, not in the build; the start opens one when named (as the editor plays it).

	static void UpdateStats()
	{
		Obj("ParseDataInitializer", null, typeof(ParseDataInitializer));
		// The admin signs in with Facebook.
		Add<ParseUpdateStats>("ParseUpdateStats", null).loginWithFb = true;
	}

	static void UpdateRanking()
	{
		Obj("ParseDataInitializer", null, typeof(ParseDataInitializer));
		Obj("UpdateParseRanking", null, typeof(UpdateParseRanking));
	}

	// Fill: serialized fields the table left empty get blank objects of their type.

	static void FillObject(GameObject go, List<Component> pool, int depth)
	{
		// Components from UnityEngine namespaces are left alone; only game components get their
		// fields filled.
		foreach (Component c in go.GetComponents<Component>())
			if (!IsEngine(c.GetType()))
			{
				// A screen's parts sit in its panel and hide with it.
				var screen = c as CanvasUI;
				// A screen without a panel gets a child called "panel", and the blank objects for
				// its fields go there instead of onto the screen's own object.
				if (screen != null && screen.panel == null)
					screen.panel = Child(go, "panel");
				FillFields(c, c.GetType(), screen != null ? screen.panel : go, pool, depth);
			}
	}

	static void FillPrefab(GameObject prefab, int depth)
	{
		// A template's pool holds only its own components, inactive ones included, so its fields
		// are never pointed at scene objects.
		List<Component> pool = prefab.GetComponentsInChildren<Component>(true).ToList();
		// Every object in the template's hierarchy, children included, is filled.
		foreach (Transform t in prefab.GetComponentsInChildren<Transform>(true))
			FillObject(t.gameObject, pool, depth);
	}

	/// <summary>
	/// A type without a namespace yields "" and counts as game code.
	/// </summary>
	static bool IsEngine(Type t) { return (t.Namespace ?? "").StartsWith("UnityEngine"); }

	static void FillFields(object target, Type type, GameObject owner, List<Component> pool, int depth)
	{
		// Walks from the runtime type up through its bases until a UnityEngine type or object,
		// taking each level's declared fields once. A field is filled only if it is not readonly,
		// not NonSerialized, public or SerializeField, and not HideInInspector.
		for (Type t = type; t != null && t != typeof(object) && !IsEngine(t); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(HideInInspector), false))
					f.SetValue(target, Blank(f.FieldType, f.Name, f.GetValue(target), owner, pool, depth));
	}

	static object Blank(Type type, string name, object value, GameObject owner, List<Component> pool, int depth)
	{
		// Field names containing "prefab" in any case, such as dialogUIPrefab or balloonPrefab,
		// get templates instead of scene children.
		bool prefab = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
		// A null string becomes empty.
		if (type == typeof(string))
			return value ?? "";
		if (type.IsArray)
		{
			// A prefab list a spawner picks from holds one.
			var array = (Array)value ?? Array.CreateInstance(type.GetElementType(), prefab ? 1 : 0);
			for (int i = 0; i < array.Length; i++)
				array.SetValue(Blank(type.GetElementType(), name + i, array.GetValue(i), owner, pool, depth), i);
			return array;
		}
		// A missing List becomes a new empty one.
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			return value ?? Activator.CreateInstance(type);
		if (typeof(Object).IsAssignableFrom(type))
			return value as Object != null || depth > 3 ? value : New(type, name, prefab, owner, pool, depth);
		// Plain class values are created and filled only for Serializable or UnityEvent types from
		// the engine's assembly; other class fields are returned unchanged.
		if (type.IsClass && !type.IsAbstract && !typeof(Delegate).IsAssignableFrom(type) && type.Assembly == typeof(GameObject).Assembly
			&& (type.IsDefined(typeof(SerializableAttribute), false) || IsEvent(type)))
		{
			value = value ?? Activator.CreateInstance(type);
			FillFields(value, type, owner, pool, depth);
		}
		return value;
	}

	/// <summary>
	/// Searches the whole base chain, so a game's own subclass of a UnityEvent type counts as an
	/// event.
	/// </summary>
	static bool IsEvent(Type t) { return t != null && (t.Namespace == "UnityEngine.Events" || IsEvent(t.BaseType)); }

	static Object New(Type type, string name, bool prefab, GameObject owner, List<Component> pool, int depth)
	{
		// A GameObject field gets a fresh template when it is prefab-named, and otherwise a child
		// of the owner named after the field.
		if (type == typeof(GameObject))
			return prefab ? Filled(name, null, depth) : Child(owner, name);
		if (!typeof(Component).IsAssignableFrom(type))
		{
			// Assets that are not components are made with their default constructor and named
			// after the field; abstract ones stay null.
			if (type.IsAbstract)
				return null;
			var asset = (Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}
		// A Transform field gets the transform of a new child object.
		if (typeof(Transform).IsAssignableFrom(type))
			return Child(owner, name).transform;
		// Abstract and general base types give no concrete type to add, so these fields stay null.
		if (type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour))
			return null;
		Component same = Reuse(type, pool);
		// Singletons and scene-level screens are never created blank: if the scene has none, the
		// field stays null.
		if (same != null || SceneLevel(type))
			return same;
		// A prefab-named component field gets a new template holding that component, filled one
		// level deeper.
		if (prefab)
			return Filled(name, type, depth).GetComponent(type);
		GameObject go = Child(owner, name);
		go.AddComponent(type);
		// The new child's own fields are filled at depth+1. Blank stops creating at depth 4, so
		// blank children nest at most four levels below an object built by the scene.
		FillObject(go, pool, depth + 1);
		return go.GetComponent(type);
	}

	static GameObject Child(GameObject owner, string name) { return Obj(name, owner); }

	static GameObject Filled(string name, Type type, int depth)
	{
		// The template is registered like any other and filled right here, because Build's walk
		// runs over a copy taken earlier.
		GameObject p = type == null ? Prefab(name) : Prefab(name, type);
		FillPrefab(p, depth + 1);
		return p;
	}

	// The scene's one of a singleton or scene-level type, else the only explicit one of a non-widget type.
	static Component Reuse(Type type, List<Component> pool)
	{
		// Only exact type matches count; subclasses are not considered.
		Component[] same = pool.Where(c => c != null && c.GetType() == type).ToArray();
		if (SceneLevel(type))
			return same.FirstOrDefault();
		// Buttons, tweens, spawners and progress timers are never shared, so each such field gets
		// its own.
		bool widget = typeof(WelrinorButtonBase).IsAssignableFrom(type) || typeof(TweenMe).IsAssignableFrom(type)
			|| type == typeof(PrefabSpawner) || type == typeof(ProgressTimer);
		// Any other type is reused only when exactly one exists; with none or with several, the
		// field gets a blank one.
		return !widget && same.Length == 1 ? same[0] : null;
	}

	// Never made blank: singletons (their Instance is used anyway) and what one scene holds once.
	static bool SceneLevel(Type type)
	{
		// A type counts when any of its bases is built from one of the three generic singleton
		// definitions, whatever the type argument.
		for (Type t = type; t != null; t = t.BaseType)
			if (t.IsGenericType && new[] { typeof(WelrinorSingleton<>), typeof(WelrinorSingletonScene<>), typeof(CanvasUISingletonSafe<>) }.Contains(t.GetGenericTypeDefinition()))
				return true;
		return typeof(CanvasUI).IsAssignableFrom(type) || type == typeof(MenuTrainer) || type == typeof(GiftUI) || type == typeof(LevelUpThanks);
	}
}

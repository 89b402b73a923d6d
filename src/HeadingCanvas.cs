/*
 * Runs the header bar of buttons (profile, mana, gold, diamond, clan, host, home, Facebook gifts)
 * that opens the matching panels. Every click handler first calls AnyButtonClicked to clear help
 * hints and particle effects. It then opens its panel if that reference is assigned, and otherwise
 * usually shows a "go back" toast. Hide and Show switch all header children together, and ShowTemp
 * reveals them for a while and returns the action that restores the earlier hidden layout. The
 * home button either opens the vehicle store or drives a vehicle before loading another level.
 */
using System;
using Welrinor;
using WelrinorShop = Welrinor.WelrinorShop;
using UnityEngine;
using UnityEngine.UI;

public class HeadingCanvas : WelrinorSingletonSafe<HeadingCanvas>
{
    public SelectClanUI selectClanUI;
    public ManaCanvasUI manaCanvasUI;
    public ProfileUI profileUI;
    public GiftUI giftUI;
    public StoreUI storeUI;
    public MenuTrainer menuTrainer;
    public FbGiftsUI fbGiftUI;
    public GameObject fbGiftButtonAnimations;
    public GameObject clanText;
    public Transform homeCarDestination;
    public GlobalCoinsUI globalCoinsUI;
    public LocalGiftManager localGiftManager;

    /// <summary>
    /// Filled in Awake; Interactable depends on it.
    /// </summary>
    private CanvasGroup myCanvasGroup;

    public WelrinorButtonAnimated userPhoto;
    public WelrinorButtonAnimated mana;
    public WelrinorButtonAnimated gold;
    public WelrinorButtonAnimated diamond;
    public WelrinorButtonAnimated clan;
    public WelrinorButtonAnimated host;
    public WelrinorButtonAnimated home;
    public WelrinorButtonAnimated fbGift;
    /// <summary>
    /// The group that Hide and Show switch together; ShowTemp checks it for any hidden member.
    /// </summary>
    public GameObject[] allChilds;
    /// <summary>
    /// Made active only by Hide(showGold: true); Start and Show turn it off.
    /// </summary>
    public GameObject goldLeftAlternate;

    /// <summary>
    /// Stops a second Facebook prompt from opening until the current one closes.
    /// </summary>
    private bool canShowfbDialog = true;

    /// <summary>
    /// Reads this object's own active flag, not the children that Hide and Show switch.
    /// </summary>
    public bool VisibilityStatus {
        get {
            return gameObject.activeSelf;
        }
    }

    void Awake() {
        // This Awake hides the base one, so the explicit call is what keeps the base setup
        // running.
        base.Awake();
        myCanvasGroup = GetComponent<CanvasGroup>();
    }

    void Start() {
        // Unity does not send OnLevelWasLoaded for the scene already open at startup, so it is
        // called by hand here to clear hints.
        OnLevelWasLoaded(Application.loadedLevel);
        goldLeftAlternate.SetActive(false);
        Show(false);
    }

    /// <summary>
    /// All children are turned off first, so the optional gold and home elements switched on
    /// afterwards stay visible.
    /// </summary>
    public void Hide(bool showGold = false, bool showHome = false) {
        foreach (var child in allChilds)
            child.SetActive(false);

        if (showGold)
            goldLeftAlternate.SetActive(true);

        if (showHome)
            home.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns null when no child is inactive in the hierarchy, so callers must null-check.
    /// Example: after Hide(true, false), this shows everything and returns an action that calls
    /// Hide(true, false) again.
    /// </summary>
    public Action ShowTemp() {
        var found = false;
        var showGold = false;
        var showHome = false;

        foreach (var child in allChilds) {
            if (!child.activeInHierarchy) {
                found = true;
                break;
            }
        }

        if (found) {
            // The state is captured before Show, because Show turns goldLeftAlternate off.
            showGold = goldLeftAlternate.activeSelf;
            showHome = home.gameObject.activeSelf;
            Show(false);
            return () => Hide(showGold, showHome);
        }
        else
            return null;
    }

    public void Show(bool animate = false) {
        foreach (var child in allChilds)
            child.SetActive(true);

        goldLeftAlternate.SetActive(false);
    }

    public void FbGiftsAvailable(bool result) {
        if (result) {
            fbGiftButtonAnimations.gameObject.SetActive(true);
        }
        else {
            fbGiftButtonAnimations.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The common handler pattern: if the panel is assigned it opens and sends an analytics hit;
    /// otherwise the toast appears.
    /// </summary>
    public void ManaButtonClicked() {
        AnyButtonClicked();
        if (manaCanvasUI != null) {
            manaCanvasUI.Show();
            GoogleAnalytics.Client.SendEventHit("Button", "Mana");
        }
        else {
            HomeToast();
        }
    }

    public void UserPhotoButtonClicked() {
        AnyButtonClicked();
        if (profileUI != null) {
            profileUI.Show();
            GoogleAnalytics.Client.SendEventHit("Button", "Profile");
        }
        else {
            HomeToast();
        }

        // The profile help step is marked complete, and the trainer check scheduled, even when the
        // toast was shown instead.
        HelpScreenConfig.Instance.CompletedHeadingProfile();
        if (menuTrainer != null) {
            menuTrainer.ScheduleMenuTrainerCheck();
        }

    }

    /// <summary>
    /// Gold and diamond open the same store on different tabs. With no store assigned nothing
    /// happens and no toast is shown.
    /// </summary>
    public void GoldButtonClicked() {
        AnyButtonClicked();
        if (storeUI != null) {
            storeUI.Show(WelrinorShop.Tag.GOLD);
            GoogleAnalytics.Client.SendEventHit("Button", "Gold");
            HelpScreenConfig.Instance.CompletedHeadingStore();
            if (menuTrainer != null) {
                menuTrainer.ScheduleMenuTrainerCheck();
            }
        }
    }

    public void DiamondButtonClicked() {
        AnyButtonClicked();
        if (storeUI != null) {
            storeUI.Show(WelrinorShop.Tag.DIAMOND);
            GoogleAnalytics.Client.SendEventHit("Button", "Diamond");
            HelpScreenConfig.Instance.CompletedHeadingStore();
            if (menuTrainer != null) {
                menuTrainer.ScheduleMenuTrainerCheck();
            }
        }
    }

    public void ClanHeaderButtonClicked() {
        AnyButtonClicked();
        if (selectClanUI != null) {
            selectClanUI.Show();
            HelpScreenConfig.Instance.CompletedHeadingClan();
            GoogleAnalytics.Client.SendEventHit("Button", "Hero");
            if (menuTrainer != null) {
                menuTrainer.ScheduleMenuTrainerCheck();
            }
        }
        else {
            HomeToast();
        }
    }

    /// <summary>
    /// Unlike gold and diamond, this marks no help step and schedules no trainer check.
    /// </summary>
    public void HostButtonClicked() {
        AnyButtonClicked();
        if (storeUI != null) {
            storeUI.Show(WelrinorShop.Tag.HOST);
            GoogleAnalytics.Client.SendEventHit("Button","Host");
        }
    }

    public void FbGiftsButtonClicked() {
        AnyButtonClicked();
        // Users who are logged out get the prompt. Its close callback frees the flag whatever the
        // answer, and it starts login only for "yes". Users who are logged in go straight to the
        // gift panel.
        if (!FB.IsLoggedIn && canShowfbDialog) {
            canShowfbDialog = false;
            WelrinorDialog.Instance.ShowYesNo("Play with friends by connecting with facebook.", "Facebook", null, true, null)
                .Closed += buttonText => {
                    canShowfbDialog = true;
                    if (buttonText == "yes") {
                        FacebookManager.Instance.Login();
                    }
                };
        }
        else if (fbGiftUI != null) {
            fbGiftUI.Show();
            HelpScreenConfig.Instance.CompletedHeadingFbGift();
            GoogleAnalytics.Client.SendEventHit("Button", "FbGift");
        }
        else {
            HomeToast();
        }
    }

    public void HomeButtonClicked() {
        AnyButtonClicked();
        // Three cases: on WELCOME the level loads asynchronously after the drive, on BOLLYWOOD the
        // vehicle store tab opens, and on any other level BOLLYWOOD loads after the drive.
        if (Application.loadedLevel == Constants.Levels.WELCOME) {
            MovingToHome();
            // The load is passed to Move as its callback instead of being started here.
            VehicleCanvas.Instance.Move(homeCarDestination.position, () => Application.LoadLevelAsync(Constants.Levels.PRE_BOLLYWOOD));
        }
        else if (Application.loadedLevel == Constants.Levels.BOLLYWOOD) {
            if (storeUI != null) {
                storeUI.Show(WelrinorShop.Tag.VEHICLE);
            }
        }
        else {
            MovingToHome();
            VehicleCanvas.Instance.Move(homeCarDestination.position , () => Application.LoadLevel(Constants.Levels.BOLLYWOOD));
        }
    }

    private void HomeToast() {
        WelrinorToast.Instance.Show("Go back to Bollywood");
    }

    /// <summary>
    /// Setting all the things back to default
    /// </summary>
    private void MovingToHome() {

        if (fbGiftUI != null) {
            fbGiftUI.Hide();
        }

        if (storeUI != null) {
            storeUI.Hide();
        }

        if (selectClanUI != null) {
            selectClanUI.Hide();
        }

        if (profileUI != null) {
            profileUI.Hide();
        }

        if (manaCanvasUI != null) {
            manaCanvasUI.Hide();
        }
    }

    /// <summary>
    /// Turns clicks on or off while the buttons stay visible.
    /// </summary>
    public void Interactable(bool value) {
        myCanvasGroup.interactable = value;
    }

    void OnLevelWasLoaded(int level) {
        AnyButtonClicked();
    }

    /// <summary>
    /// Hides the help hints on the listed buttons. It checks HasInstance first, so particle effects
    /// are only closed when an instance already exists.
    /// </summary>
    private void AnyButtonClicked() {
        userPhoto.HideHelp();
        mana.HideHelp();
        gold.HideHelp();
        diamond.HideHelp();
        clan.HideHelp();
        host.HideHelp();
        home.HideHelp();

        //close the particle effects
        if (ParticleEffects.HasInstance)
            ParticleEffects.Instance.Close();
    }
}

/*
 * Shows at most one promotional popup shortly after the scene starts. After 0.8 seconds, nothing
 * is offered if the level-up thanks check returns true. Otherwise ShowPopup runs only from the
 * second app session on and outside active training. ShowPopup tries, in order, a Facebook gift
 * popup, an interstitial ad, the gold dialog, the diamond dialog and a shop window, each gated by
 * a random roll and by its own conditions. The gift popup is limited by a last-shown time kept in
 * player prefs.
 */
using Welrinor;
using UnityEngine;

public class ShowAdPopup : MonoBehaviour
{
    private const int FB_POPUP_HOURS_GAP = 20;
    private const string FB_POPUP_PP_KEY = "FbGiftsUI";

    public LevelUpThanks levelUpThanks;
    System.DateTime lastFbGiftPopupShown = System.DateTime.MinValue;

    void Start()
    {
        // MinValue as the default makes the hour-gap check pass the first time.
        lastFbGiftPopupShown = WelrinorPlayerPrefs.GetDate(FB_POPUP_PP_KEY, System.DateTime.MinValue);
        LeanTween.delayedCall(0.8f, delegate
        {
            // When this check returns true, no other popup is offered in this scene start.
            if (levelUpThanks.Check())
            {
            }
            else if (LocalAnalytics.Instance.GetAppSessionCount() >= 2 && // DO from second session
                !HelpScreenConfig.Instance.IsTrainingActive()) // DONT during active training
            {
                ShowPopup();
            }
            else
            {
                WelrinorLog.Warn(gameObject.name + " cannot show popup-pending training for new user");
            }
        });
    }

    void ShowPopup()
    {
        // The gap must be strictly over 20 hours. For example, a gift popup shown 19.5 hours ago
        // sends control to the next branch.
        if (FB.IsLoggedIn &&
            !FbGiftsUI.Instance.SendGiftDialogShown &&
            WelrinorRandom.getRandomWeightageBool(70) &&
            System.DateTime.UtcNow.Subtract(lastFbGiftPopupShown).TotalHours > FB_POPUP_HOURS_GAP)
        {
            // The time is saved before showing, so the gap holds even if the app closes while the
            // popup is open.
            WelrinorPlayerPrefs.SetDate(FB_POPUP_PP_KEY, System.DateTime.UtcNow);
            FbGiftsUI.Instance.ShowFbGiftsPopup(null);
        }
        else if (WelrinorRandom.getRandomWeightageBool(65) &&
            !AdvManager.Instance.IsPremiumUser() &&
            LocalAnalytics.Instance.GetSessionPlayTimeInSeconds() > 10) //10sec to anyhow make people play a few seconds and session corrupted if someone crashes at main menu.
        {
            AdvManager.Instance.ShowInterstitial(false);
        }
        else if (WelrinorRandom.getRandomWeightageBool(33))
        {
            BuyDialog.Instance.AddGoldDialog(false, null, null, false, false);
        }
        else if (WelrinorRandom.getRandomWeightageBool(50))
        {
            BuyDialog.Instance.AddDiamondDialog(false, null, null, false, false);
        }
        else if (WelrinorRandom.getRandomWeightageBool(50))
        {
            // open shopping window given no other dialog appeared
            if (InventoryManager.Instance.unlockedHost.Count < System.Enum.GetValues(typeof(Host)).Length - 1)
            {
                HeadingCanvas.Instance.host.FireClick();
            }
            else if (InventoryManager.Instance.unlockedVehicles.Count < System.Enum.GetValues(typeof(Vehicle)).Length - 1)
            {
                HeadingCanvas.Instance.home.FireClick();
            }
        }
    }

}

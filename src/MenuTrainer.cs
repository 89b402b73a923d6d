/*
 * Runs the main-menu tutorial. Check walks the UserTraining flags of HelpScreenConfig in a fixed
 * order and acts on the first unfinished step; for the game steps it locks every menu button but
 * one, shows that button's help and makes the host speak. Speak returns how long a line takes, and
 * the coroutines and delayed calls use that as their wait. isSpeaking lets Skipped speed time up
 * fivefold until the line has been typed, after which ResetTime restores normal time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class MenuTrainer : MonoBehaviour {
  public WelrinorButtonAnimated bedroom;
  public WelrinorButtonAnimated balloonPopper;
  public WelrinorButtonAnimated quiz;
  public WelrinorButtonAnimated cardMatcher;
  public WelrinorButtonAnimated threeCardFind;
  public GiftUI giftUI;
  public CardMatcherLevelButton cardMatcherButton;
  public MoreAppsLevelButton moreAppAdButton;

  public bool isSpeaking;

  public MainCanvas mainCanvas;

  void Awake () {
    HeadingCanvas.Instance.menuTrainer = this;
  }

  void Start () {
    ScoreManager.Instance.SubmitLevelScore ();
    // While the tutorial can run and the local-gift step is unfinished, the gift manager stays
    // hidden until the LocalGift step turns it on.
    if (HelpScreenConfig.Instance.CanShowTraining 
      && !HelpScreenConfig.Instance.UserTraining.LocalGift) {
      //Close local gift if training is not completed
      HeadingCanvas.Instance.localGiftManager.gameObject.SetActive (false);
    }
    Check ();
  }

  void OnDestroy () {
    // Cancelling the delayed calls tied to this object, re-enabling the buttons and restoring the
    // time scale keep a half-finished step from leaving the menu locked or sped up.
    LeanTween.cancel (gameObject);
    ActivateAllButton ();
    ResetTime ();
  }

  public void Skipped () {
    Debug.Log ("Setting time to 5");
    // This only has an effect mid-speech; the delayed call in Speak sets time back to 1.
    if (isSpeaking) {
      Time.timeScale = 5;
    }
  }

  public void Check () {
    // Unity's null check makes late callbacks on a destroyed trainer do nothing.
    if (this != null && HelpScreenConfig.Instance.CanShowTraining) {
      if (!HelpScreenConfig.Instance.UserTraining.BalloonPopper) {
        Activate (balloonPopper);
        Speak ("Delhi - Let's Race for 500 crore. Help " + 
          AppData.Instance.GetHeroName (Celebrity.NONE) + 
          " to reach the 500 crore mark.");
      } else if (!HelpScreenConfig.Instance.UserTraining.Quiz) {
        OneSignalPushNotifications.Instance.InitNow();
        Activate (quiz);
        Speak ("Mumbai - Quiz time. Let's see how much you know about Bollywood?");
      } else if (!HelpScreenConfig.Instance.UserTraining.ThreeCardFind) {
        Activate (threeCardFind);
        Speak ("Goa - Gamble time. Casino is open 24x7, double your money anytime.");
      } else if (!HelpScreenConfig.Instance.UserTraining.Bedroom) {
        Activate (bedroom);
        Speak ("Home - Bedroom Time. Let's get more famous by decorating your home.", HostPosition.RIGHT);
      } else if (!HelpScreenConfig.Instance.UserTraining.LocalGift) {
        StartCoroutine (LocalGift ());
      } else if (!FB.IsLoggedIn && LoginManager.Instance.CanPromptForFBLogin () && WelrinorDialog.HasInstance) {

        // Facebook prompt: after the spoken line's full duration a yes/no dialog appears. Yes
        // starts the login and re-runs Check once auth completes, calling FbPromptRejected if the
        // user is still logged out. No calls FbPromptRejected and re-runs Check at once.
        DisableAllButton ();
        LeanTween.delayedCall (gameObject, Speak ("How should I call you? Let's connect with facebook"), () => {
          WelrinorDialog.Instance.ShowYesNo ("Play with friends by connecting with facebook.", "Facebook", null, true).Closed += (buttonText) => {
            ActivateAllButton ();
            if (buttonText == "yes") {
              FacebookManager.Instance.Login ();
              SPFacebook.instance.OnAuthCompleteAction += (obj) => {
                //Incase login is failed
                if (!FB.IsLoggedIn)
                  LoginManager.Instance.FbPromptRejected ();
                Check ();
              };
            } else {
              LoginManager.Instance.FbPromptRejected ();
              Check ();
            }
            HostCanvas.Instance.Hide ();
          };
        });
      } else if (!HelpScreenConfig.Instance.UserTraining.CardMatcher) {
        cardMatcherButton.Refresh ();
        // If the card matcher is not ready to unlock, this step does nothing and no later step
        // runs in this Check.
        if (cardMatcherButton.state == CardMatcherLevelButton.State.READY_TO_UNLOCK) {
          Activate (cardMatcher);
          Speak ("Bangalore - Let's unlock new game", HostPosition.RIGHT);
        }
      } else if (!HelpScreenConfig.Instance.UserTraining.FinalBye) {
        StartCoroutine (FinalBye ());
      } else if (!HelpScreenConfig.Instance.UserTraining.HeadingClan) {
        HeadingCanvas.Instance.clan.ShowHelp (false);
      } else if (!HelpScreenConfig.Instance.UserTraining.HeadingProfile) {
        HeadingCanvas.Instance.userPhoto.ShowHelp (false);
      } else if (!HelpScreenConfig.Instance.UserTraining.HeadingStore) {
        HeadingCanvas.Instance.gold.ShowHelp (false);
      } else {
        WelrinorLog.Info ("------Training is completed-----", null);
        // Once every flag is set, the trainer deactivates itself.
        gameObject.SetActive (false);
      }
    }
  }

  /// <summary>
  /// Shows and readies the local gift, waits for the host's line plus 2 seconds, then hides the
  /// host and unlocks the menu; it does not re-run Check itself.
  /// </summary>
  IEnumerator LocalGift () {
    DisableAllButton ();
    HeadingCanvas.Instance.localGiftManager.gameObject.SetActive (true);
    HeadingCanvas.Instance.localGiftManager.GiftIsReady ();

    yield return StartCoroutine (Wait (Speak ("Here is my gift for you. Next gift in "
    + PlayEventManager.Instance[PlayEventManager.Event.LocalGiftBonus].totalPlayTimeSec
    + " seconds", HostPosition.RIGHT)));
    yield return StartCoroutine (Wait (2));
    HostCanvas.Instance.Hide ();
    ActivateAllButton ();
  }

  /// <summary>
  /// Plays four closing lines, each awaited for its full spoken time, then a named farewell that
  /// uses the user's name or My Hero.
  /// </summary>
  IEnumerator FinalBye () {
    DisableAllButton ();
    yield return StartCoroutine (Wait (Speak ("Awesome. I've to go now, but we'll meet soon.")));
    yield return StartCoroutine (Wait (Speak ("Goal is to earn more and more fame.")));
    yield return StartCoroutine (Wait (Speak ("More famous you become, More famous "
    + AppData.Instance.GetHeroName (Celebrity.NONE) + " become.")));
    yield return StartCoroutine (Wait (Speak ("Team "
    + AppData.Instance.GetHeroName (Celebrity.NONE) + " will win with your support.")));

    string name = "My Hero";
    if (ParseManager.Instance.HasUser && !string.IsNullOrEmpty (ParseManager.Instance.User.Name))
      name = ParseManager.Instance.User.Name;

    yield return StartCoroutine(Wait(Speak(name + ", Here is my final gift for you. Good luck !!!", HostPosition.LEFT)));

    // The gift's callback unlocks and equips the AUTO vehicle.
    giftUI.Show (GiftUI.GiftType.RED, GiftValue.AUTO, () => {
      InventoryManager.Instance.UnlockVehicle(Vehicle.AUTO);
      AppData.Instance.SetMyVehicle(Vehicle.AUTO);
    }, null);

    yield return StartCoroutine (Wait (3));
    HostCanvas.Instance.Hide ();
    // After the step is marked done, a check five seconds later moves on to the heading help
    // steps.
    HelpScreenConfig.Instance.CompletedFinalBye ();
    LeanTween.delayedCall (gameObject, 2.0f, () => {
      if (moreAppAdButton != null)
        moreAppAdButton.Check ();
    });
    ScheduleMenuTrainerCheck ();
    ActivateAllButton ();
  }

  private float Speak (string text, HostPosition pos = HostPosition.LEFT) {

    isSpeaking = true;
    HostCanvas.Instance.ShowAnim (HostTriggerNames.Talk, pos, AnimCharacter.HOST);
    // Both times scale with text length; if TYPE_SPEED were 0.05 and READ_SPEED 0.03, a
    // 40-character line would type for 2 s and callers would wait 3.2 s in total. TestDialog sets
    // each to 0.5 s.
    float duration = AppConfig.Dialog.TYPE_SPEED * text.Length;
    float stopDuration = AppConfig.Dialog.READ_SPEED * text.Length;
    if (AppData.Instance.TestDialog) {
      duration = 0.5f;
      stopDuration = 0.5f;
    }
    HostCanvas.Instance.Talk (text, pos, AnimCharacter.HOST, duration);

    // After typing, the host stops talking and time resets, but the host stays shown until a
    // caller hides it.
    LeanTween.delayedCall (gameObject, duration, () => {
      HostCanvas.Instance.Stop ();
      isSpeaking = false;
      ResetTime ();
    });

    return duration + stopDuration;
  }

  private void Activate (WelrinorButtonAnimated helpButton) {
    DisableAllButton ();
    helpButton.IsInteractable = true;
    helpButton.ShowHelp (true);
    ResetTime ();

    // Spawners under the highlighted button are turned back on, since DisableAllButton may hide
    // them through mainCanvas.HidePrefab.
    PrefabSpawner[] subButtons = helpButton.GetComponentsInChildren<PrefabSpawner> (true);
    if (subButtons != null) {      
      foreach (PrefabSpawner button in subButtons) {
        if (button != null && button.gameObject != null) {
          button.gameObject.SetActive (true);
        }
      }
    }
  }

  private void DisableAllButton () {
    // The heading canvas is touched only if an instance exists.
    if (HeadingCanvas.HasInstance)
      HeadingCanvas.Instance.Interactable (false);
    balloonPopper.IsInteractable = false;
    bedroom.IsInteractable = false;
    quiz.IsInteractable = false;
    cardMatcher.IsInteractable = false;
    threeCardFind.IsInteractable = false;

    balloonPopper.HideHelp ();
    bedroom.HideHelp ();
    quiz.HideHelp ();
    cardMatcher.HideHelp ();
    threeCardFind.HideHelp ();

    if (mainCanvas != null)
      mainCanvas.HidePrefab ();
  }

  private void ActivateAllButton () {
    if (HeadingCanvas.HasInstance)
      HeadingCanvas.Instance.Interactable (true);
    balloonPopper.IsInteractable = true;
    bedroom.IsInteractable = true;
    quiz.IsInteractable = true;
    cardMatcher.IsInteractable = true;
    threeCardFind.IsInteractable = true;

    if (mainCanvas != null)
      mainCanvas.ShowPrefab ();
  }

  /// <summary>
  /// WaitForSeconds uses scaled time, so the speed-up from Skipped also shortens these waits.
  /// </summary>
  private IEnumerator Wait (float time) {
    yield return new WaitForSeconds (time);
  }

  private void ResetTime () {
    Time.timeScale = 1;
  }

  public void ScheduleMenuTrainerCheck () {
    if (this != null) {
      // The delay is tied to this object, so the cancel in OnDestroy drops it; the inner check
      // guards against a late call.
      LeanTween.delayedCall (gameObject, 5, () => {
        if (this != null && gameObject != null) {
          Check ();
        }
      });
    }
  }
}

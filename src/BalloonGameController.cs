/*
 * Runs one balloon round: StartGameNow either opens the help screen or starts play, the spawner
 * and the timer. Balloons report reaching the top, where the player's own hero is counted against
 * the opponents, and taps, which burst them, pay gold for gold balloons or stop the round for a
 * bomb. A bomb and timer expiry both go through Continue, which freezes time and offers a paid
 * continue up to three times. Declining, passing the limit or a false training flag ends in
 * GameOver, which shows the two counts.
 */
using UnityEngine;
using Welrinor;
using UnityEngine.UI;

public class BalloonGameController : WelrinorSingletonScene<BalloonGameController>, IGameController
{
    const int MAX_CONTINUE = 3;

    public BalloonSpawner ballonSpawner;
    public bool isGameActive;
    public GameOverUI gameOverUI;
    public BalloonPopperHelpScreen helpScreen;
    public ProgressTimer timer;
    public Button exitButton;
    public GameObject heroAnimationParent;
    Animator[] heroAnimators;
    int winner;
    int opponents;

    public ContinueButton continueButton;
    int continueCount;

    /// <summary>
    /// Hero animations start one second into a countdown; StartGame then skips them when a
    /// countdown occurred, so they are triggered once.
    /// </summary>
    void IGameController.CounterStarted()
    {
        LeanTween.delayedCall(gameObject, 1, () =>
        {
            StartAnimations();
        });
    }

    void IGameController.StartGame(bool countDownOccured)
    {
        if (!countDownOccured)
            StartAnimations();
        StartGameNow();
    }

    // Use this for initialization
    void Start()
    {
        // Inactive children are collected too, but StartAnimations triggers only those active and
        // enabled at that moment.
        heroAnimators = heroAnimationParent.GetComponentsInChildren<Animator>(true);
        gameOverUI.gameObject.SetActive(false);
        helpScreen.gameObject.SetActive(false);
        continueButton.gameObject.SetActive(false);
        continueCount = 0;
        timer.TimerExpired += HandleTimerExpired;
    }

    /// <summary>
    /// Calls the base first, then cancels every LeanTween queued on this object so delayed calls,
    /// such as GameOver's, do not run after destruction.
    /// </summary>
    new void OnDestroy()
    {
        base.OnDestroy();
        LeanTween.cancel(gameObject);
    }

    void StartAnimations()
    {
        foreach (var anim in heroAnimators)
        {
            if (anim && anim.isActiveAndEnabled)
                anim.SetTrigger("Start");
        }
    }

    public void StartGameNow(bool checkHelpScreen = true)
    {
        gameOverUI.gameObject.SetActive(false);
        // With checkHelpScreen true and the help flag set, only the help screen opens and the
        // round does not start; passing false skips this check.
        if (checkHelpScreen && HelpScreenConfig.Instance.BalloonPopperHelp)
        {
            helpScreen.Activate();
            return;
        }
        isGameActive = true;
        ballonSpawner.StartSpawning();
        timer.Initialize(AppConfig.BalloonPopper.PLAY_TIME);
        timer.ActivateAddTimeButton(AppConfig.BalloonPopper.BoostCost.AddTimeGold, AppConfig.BalloonPopper.ADD_TIME);
        AudioManager.Instance.BalloonPopperStart();
        exitButton.gameObject.SetActive(true);
    }

    void HandleTimerExpired()
    {
        AudioManager.Instance.BalloonTimeout();
        // Expiry while play is paused or over is ignored because isGameActive is already false.
        if (isGameActive)
        {
            Continue(false);
        }
    }

    public void ReachedUpperWall(Balloon balloon)
    {
        // Compares the integer values of two different enums, so a balloon counts for the player
        // when its BalloonType number equals MyCelebrity's; other hero balloons count for
        // opponents, and non-hero types never do.
        if ((int)balloon.myType == (int)AppData.Instance.MyCelebrity)
            winner += 1;
        else if (balloon.myType == Balloon.BalloonType.AAMIR ||
                 balloon.myType == Balloon.BalloonType.SALMAN ||
                 balloon.myType == Balloon.BalloonType.SHAHRUKH)
            opponents += 1;
    }

    public void BalloonTapped(Balloon balloon)
    {
        // Taps while play is inactive, such as during a continue offer, are ignored entirely.
        if (isGameActive)
        {
            balloon.Burst();
            if (balloon.myType == Balloon.BalloonType.BOMB)
            {
                AudioManager.Instance.BlackBalloonBursted();
                // The 0.3 second delay lets the burst tween finish before time stops; another bomb's
                // call is dropped while the round is over or stopped for an offer.
                LeanTween.delayedCall(gameObject, 0.3f, () => { if (isGameActive) Continue(true); });
            }
            else if (balloon.myType == Balloon.BalloonType.GOLD)
            {
                GoldManager.Instance.Add(AppConfig.BalloonPopper.BALLOON_GOLD_POP);
                if(AudioManager.HasInstance)
                    AudioManager.Instance.GiftBalloonBursted();
            }
            else
            {
                if(AudioManager.HasInstance)
                    AudioManager.Instance.BalloonBursted();
            }
        }
    }

    void Continue(bool continueLife = false)
    {
        // The count rises before the check, so the fourth request ends the game, and it scales the
        // price: the second offer costs twice the base diamond cost.
        continueCount++;
        if (continueCount > MAX_CONTINUE || !HelpScreenConfig.Instance.UserTraining.BalloonPopper)
        {
            GameOver();
            return;
        }
        isGameActive = false;
        timer.Pause();
        TimeScalor.Instance.StopTime();
        if (continueLife)
        {
            // Each result handler removes itself when it first runs, so a later offer does not
            // also trigger an earlier handler.
            continueButton.Result += ContinueResultLife;
            continueButton.Show("Continue", continueCount * AppConfig.BalloonPopper.BoostCost.ContinueDiamond);
        }
        else
        {
            continueButton.Result += ContinueResultAddTime;
            continueButton.Show("Add " + AppConfig.BalloonPopper.ADD_TIME + " seconds", continueCount * AppConfig.BalloonPopper.BoostCost.AddTimeDiamond);
        }
    }

    void ContinueResultLife(bool value)
    {
        continueButton.Result -= ContinueResultLife;
        // Time restarts whether or not the player paid; only acceptance reactivates play.
        TimeScalor.Instance.StartTime();
        if (value)
        {
            isGameActive = true;
            timer.Resume();
        }
        else
        {
            GameOver();
        }
    }

    void ContinueResultAddTime(bool value)
    {
        continueButton.Result -= ContinueResultAddTime;
        TimeScalor.Instance.StartTime();
        if (value)
        {
            isGameActive = true;
            // Unlike the life continue, this path also extends the timer by ADD_TIME before
            // resuming.
            timer.AddTime(AppConfig.BalloonPopper.ADD_TIME);
            timer.Resume();
        }
        else
        {
            GameOver();
        }
    }

    public void GameOver()
    {
        isGameActive = false;
        exitButton.gameObject.SetActive(false);
        timer.Stop();
        ballonSpawner.StopSpawning();
        // Results appear a quarter second later, after play, the timer and spawning have already
        // stopped.
        LeanTween.delayedCall(gameObject, 0.25f, () =>
        {
            HeadingCanvas.Instance.Show(false);
            gameOverUI.Show(winner, opponents);
            AudioManager.Instance.BalloonGameOver();
        });
    }
}

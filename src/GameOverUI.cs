/*
 * Runs the results screen shown after a bonus mini-game. Awake works out which mini-game ran from
 * the loaded scene and asks that game's manager for sprites, the leaderboard id and the counter
 * layout. Show clears the texts, starts ShowCoroutine, and records completion plus an analytics
 * event. The coroutine counts up wins and misses and shows stars. It then submits the score,
 * displays the best score and pays out mana and gold, before ShowHelp plays at most one training
 * hint. Skipped speeds game time up while the reveal plays, and OnDisable restores both speed and
 * button interactivity.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Welrinor;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameOverUI : MonoBehaviour
{
    /// <summary>
    /// Outcome the mini-game manager computes from the win and loss counts; ShowCoroutine displays
    /// numStars and score and adds manaBonus and goldBonus to the player's balances.
    /// </summary>
    public class Result
    {
        public int numStars;
        public int score;
        public int manaBonus;
        public int goldBonus;
        public Result()
        {
            numStars = 0;
            score = 0;
            manaBonus = 0;
            goldBonus = 0;
        }
    }
    /// <summary>
    /// Per-mini-game presentation settings, read once in Awake; the constructor's defaults apply to
    /// any field a caller does not set.
    /// </summary>
    public class Data
    {
        public string leaderboardId;
        public Sprite[] winSprites;
        public Sprite[] loseSprites;
        public int goodScore;
        public float blinkTime;
        public bool showWinLoseCounter;
        public Data()
        {
            leaderboardId = null;
            winSprites = null;
            loseSprites = null;
            goodScore = 50;
            blinkTime = 2f;
            showWinLoseCounter = false;
        }
    }
    /// <summary>
    /// Chosen from the loaded scene by SetEventTypeFromLevel. Awake uses it to select the manager,
    /// and Show uses it for the completion flag, the analytics event and the play event reset.
    /// </summary>
    PlayEventManager.Event eventType;
    
    public Text winScore;
    public Text missScore;
    public StarManager starManager;
    public Text netScore;
    public Text bestScore;
    public BlinkingImagesUI winImages;
    public BlinkingImagesUI opponentImages;
    public LeaderboardButton leaderboardButton;
    public WelrinorButtonAnimated shareButtonUI;
    public WelrinorButtonAnimated reloadButtonUI;
    public WelrinorButtonAnimated leaderboardButtonUI;
    private string leaderBoardId;
    private IMiniGameOver miniGameOverData;
    public GameObject winLose;
    public GameObject winLoseAlternate;

    /// <summary>
    /// Length of each reveal step in scaled seconds. When both counters animate, the reveal totals
    /// four steps (2 s), which is also the span Skipped waits.
    /// </summary>
    private float SCORE_ANIM_TIME = 0.5f;
    /// <summary>
    /// Seconds of speech per character of hint text; a 50-character line talks for 1.0 s.
    /// </summary>
    private const float TIME_TO_SPEAK = 0.02f;
    /// <summary>
    /// Extra seconds per character, after the speech, before ShowHelp re-enables the buttons; a
    /// 50-character line adds 1.5 s.
    /// </summary>
    private const float TIME_TO_HIDE_SPEACH = 0.03f;
    // Use this for initialization
    void Awake ()
    {
        // Must run before the switch, which reads eventType; a scene other than the three
        // mini-games leaves it None, and no case matches.
        SetEventTypeFromLevel();
        switch (eventType)
        {
            case PlayEventManager.Event.BalloonPopperBonus:
                miniGameOverData = BalloonPopperManager.Instance;
                break;
            case PlayEventManager.Event.QuizBonus:
                miniGameOverData = QuizManager.Instance;
                break;
            case PlayEventManager.Event.CardMatcherBonus:
                miniGameOverData = CardMatcherManager.Instance;
                break;
        }
        // All three managers share IMiniGameOver, so the rest of the screen does not depend on
        // which mini-game ran.
        Data data = miniGameOverData.GetGameOverUIData();
        leaderBoardId = data.leaderboardId;
        winImages.spritesToBlink = data.winSprites;
        opponentImages.spritesToBlink = data.loseSprites;
        opponentImages.blinkTime = data.blinkTime;
        leaderboardButton.Initialize(leaderBoardId);
        // Exactly one of the two counter layouts is active at a time.
        winLose.SetActive(data.showWinLoseCounter);
        winLoseAlternate.SetActive(!data.showWinLoseCounter);
    }
    
    public void Show(int wins,int lose)
    {
        // Clears texts left from a previous showing, so the count-up starts from 0.
        Reset();
        gameObject.SetActive(true);        
        // Coroutines only run on an active object, hence the SetActive just before.
        StartCoroutine(ShowCoroutine(wins,lose));
        switch (eventType)
        {
            case PlayEventManager.Event.BalloonPopperBonus:
                HelpScreenConfig.Instance.CompletedBalloonPopper();
                GoogleAnalytics.Client.SendEventHit("Game", "BalloonPopper", string.Empty);
                break;
            case PlayEventManager.Event.QuizBonus:
                HelpScreenConfig.Instance.CompletedQuiz();
                GoogleAnalytics.Client.SendEventHit("Game", "Quiz", string.Empty);
                break;
            case PlayEventManager.Event.CardMatcherBonus:
                HelpScreenConfig.Instance.CompletedCardMatcher();
                GoogleAnalytics.Client.SendEventHit("Game", "CardMatcher", string.Empty);
                break;
        }
        // StartCoroutine runs ShowCoroutine up to its first yield before this line, so GetResult
        // has already been read when the play event is reset.
        PlayEventManager.Instance[eventType].Reset();
    }

    void Reset()
    {
        starManager.gameObject.SetActive(false);
        winScore.text = "0";
        missScore.text = "0";
        netScore.text = string.Empty;
        bestScore.text = string.Empty;
    }

    IEnumerator ShowCoroutine(int wins,int lose)
    {
        // Computed once up front; its values are applied only after the animations.
        Result result = miniGameOverData.GetResult(wins, lose);
        // When either counter is hidden, the count-up is skipped and the reveal takes 1.5 s
        // instead of 2 s.
        if (winScore.isActiveAndEnabled && missScore.isActiveAndEnabled)
        {
            // Tweens from 0 to wins over one step and truncates each value to long, so wins = 12
            // shows x0 rising to x12.
            LeanTween.value(gameObject, (value) =>
             {
                 winScore.text = "x" + WelrinorStringLib.getNumberString((long)value, true);
             },0, wins, SCORE_ANIM_TIME).setEase(LeanTweenType.linear);
            yield return new WaitForSeconds(SCORE_ANIM_TIME);

            LeanTween.value(gameObject, (value) =>
            {
                missScore.text = "x" + WelrinorStringLib.getNumberString((long)value, true);
            }, 0, lose, SCORE_ANIM_TIME).setEase(LeanTweenType.linear);
        }
        // Also gives the miss count-up time to finish before the stars appear.
        yield return new WaitForSeconds(SCORE_ANIM_TIME);
        starManager.Show(result.numStars, true);
        // Two steps give the star animation time to play before the totals appear.
        yield return new WaitForSeconds(2*SCORE_ANIM_TIME);
        netScore.text = result.score.ToString();
        ScoreManager.Instance.SubmitScore(leaderBoardId, result.score);
        // Read after the submit, so the best shown can reflect this run.
        long bestScoreLong = ScoreManager.Instance.GetHighScore(leaderBoardId);
        bestScore.text = bestScoreLong.ToString();
        ManaManager.Instance.Add(result.manaBonus);
        GoldManager.Instance.Add(result.goldBonus);
        // Reached only if the whole reveal completes; a coroutine stopped early by disabling the
        // object skips both the payout and the hint.
        ShowHelp();
    }

    /// <summary>
    /// Plays the first unfinished game-over lesson, in order: return to Bollywood, leaderboard,
    /// then share. Each call plays at most one, and once all three are done it does nothing.
    /// </summary>
    public void ShowHelp()
    {
        if(!HelpScreenConfig.Instance.UserTraining.GameOverBollywood)
        {
            // This hint leaves every button usable and marks itself done at once.
            Speak("Good job. Remember whenever you want to go back to Bollywood, tap vehicle on top right.",HostPosition.RIGHT);
            HelpScreenConfig.Instance.CompletedGameOverBollywood();
        }
        else if(!HelpScreenConfig.Instance.UserTraining.GameOverLeaderboard)
        {
            // Locks all buttons and clears their hints, then unlocks only the leaderboard button
            // so the hint has a single target; the rest come back when the time returned by Speak
            // has elapsed.
            DisableAllButtons();
            leaderboardButtonUI.IsInteractable = true;
            leaderboardButtonUI.ShowHelp(true);
            float time = Speak("Good job, Let's see how's world is doing? Tap on leaderboard button", HostPosition.RIGHT);
            LeanTween.delayedCall(time, () =>
            {
                ActivateAllButtons();
            });
        }
        else if(!HelpScreenConfig.Instance.UserTraining.GameOverShare)
        {
            // Same lock-and-single-target pattern as the leaderboard lesson, aimed at the share
            // button.
            DisableAllButtons();
            shareButtonUI.IsInteractable = true;
            shareButtonUI.ShowHelp(true);
            float time = Speak("Good job, checkout your success screenshot by tapping share button.", HostPosition.RIGHT);
            LeanTween.delayedCall(time, () =>
            {
                ActivateAllButtons();
            });
        }
    }

    /// <summary>
    /// Re-enables the heading canvas, when one exists, and the three buttons; hints shown by
    /// ShowHelp stay visible.
    /// </summary>
    private void ActivateAllButtons()
    {
        if (HeadingCanvas.HasInstance)
        {
            HeadingCanvas.Instance.Interactable(true);
        }
        shareButtonUI.IsInteractable = true;
        reloadButtonUI.IsInteractable = true;
        leaderboardButtonUI.IsInteractable = true;
    }

    /// <summary>
    /// Counterpart of ActivateAllButtons that also hides every button's hint, so a caller re-shows
    /// only the one it wants afterwards.
    /// </summary>
    private void DisableAllButtons()
    {
        if (HeadingCanvas.HasInstance)
        {
            HeadingCanvas.Instance.Interactable(false);
        }
        reloadButtonUI.IsInteractable = false;
        shareButtonUI.IsInteractable = false;
        leaderboardButtonUI.IsInteractable = false;
        reloadButtonUI.HideHelp();
        shareButtonUI.HideHelp();
        leaderboardButtonUI.HideHelp();
    }

    /// <summary>
    /// Restores interactivity if the screen closes while a hint still has the buttons locked, and
    /// normal speed if it closes while a skip still runs.
    /// </summary>
    void OnDisable()
    {
        ActivateAllButtons();
        ResetTime();
    }

    /// <summary>
    /// Starts the host's talk animation and text, stops them after the talk time, and returns talk
    /// time plus hide time; for a 50-character line that is 1.0 s + 1.5 s = 2.5 s.
    /// </summary>
    private float Speak(string text, HostPosition pos = HostPosition.RIGHT)
    {       
        HostCanvas.Instance.ShowAnim(HostTriggerNames.Talk, pos, AnimCharacter.HOST);
        float time = TIME_TO_SPEAK * text.Length;
        float timeToHide = TIME_TO_HIDE_SPEACH * text.Length;
        HostCanvas.Instance.Talk(text, pos, AnimCharacter.HOST, time);
        LeanTween.delayedCall(time, () => {
            HostCanvas.Instance.Stop();
        });
        return time + timeToHide;
    }

    /// <summary>
    /// Runs game time at five times normal speed; ResetTime sets it back to 1 once the results'
    /// reveal has had its time.
    /// </summary>
    public void Skipped()
    {
        Debug.Log("Setting time to 5");
        // WaitForSeconds runs on scaled time, so at 5x the 2 s reveal takes 0.4 s of real time.
        // The Wait below is scaled too and ends at about the same moment.
        Time.timeScale = 5;
        StartCoroutine(Wait(4 * SCORE_ANIM_TIME));
    }

    IEnumerator Wait(float time)
    {
        yield return new WaitForSeconds(time);
        ResetTime();
    }

    void ResetTime()
    {
        Debug.Log("reseting time to 1f");
        Time.timeScale = 1;
    }

    /// <summary>
    /// Maps the build index of the current scene to its mini-game event.
    /// </summary>
    void SetEventTypeFromLevel()
    {
        if (Application.loadedLevel == (int)Welrinor.Level.MiniGame6)
        {
            eventType = PlayEventManager.Event.BalloonPopperBonus;
        }
        else if (Application.loadedLevel == (int)Welrinor.Level.MiniGame7)
        {
            eventType = PlayEventManager.Event.QuizBonus;
        }
        else if (Application.loadedLevel == (int)Welrinor.Level.MiniGame8)
        {
            eventType = PlayEventManager.Event.CardMatcherBonus;
        }
        else
        {
            eventType = PlayEventManager.Event.None;
        }
    }
}

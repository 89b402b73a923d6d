/*
 * Runs a quiz round: it picks random questions, shuffles their answers onto the buttons, counts
 * correct answers and ends the round on timeout or too many wrong answers. Questions are grouped
 * into levels by difficulty. The pending pool holds the current level's unasked questions, and the
 * level rises once enough of the pool has been used. All question changes go through ShowItem,
 * whose delayed calls close the tweened panels and then call ShowItemInternal. Wrong answers go
 * through Continue, which offers a paid continue a limited number of times before GameOver.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class QuizUI : WelrinorSingletonScene<QuizUI>, IGameController {

	private const float QUESTION_DELAY = 0.4f;

    private const int MAX_CONTINUE = 3;

    public QuestionUI questionUI;
	public AnswerUI[] answerUIList;
	public ProgressTimer timer;
    public BoostUI boostUI;
    public GameOverUI gameOver;

	public TweenMe[] tweeners;
	public CanvasGroup answerCanvasGroup;
	public Button exitButton;

    public Text levelText;
    public GameObject levelUpObj;

    [HideInInspector]
	public QuizItem item;
	private System.Collections.Generic.List<QuizItem> pendingInventory;
	private System.Collections.Generic.List<QuizItem> originalInventory;

    private int maxLevel;
    private int levelQuestionCount;
	private int win;

    /// <summary>
    /// Fraction of a level's pool that must still be left to stay on that level, indexed by level
    /// and clamped to the last entry.
    /// </summary>
    private float[] pendingQuestionsRatio = new float[] {0.85f, 0.75f, 0.65f, 0.45f, 0.2f};
    private int level;
    
    public ContinueButton continueButton;
    private int continueCount;

    public static bool TEST_MODE {
        set;
        get;
    }

	void Awake () {
		base.Awake ();
		originalInventory = GetComponent<QuizCsvParser>().LoadAllCsv();

        // maxLevel becomes the highest difficulty in the CSV and is used only to lengthen the
        // final level-up pause.
        foreach(QuizItem item in originalInventory){
            if (item.difficulty > maxLevel)
            {
                maxLevel = item.difficulty;
            }
        }

        gameOver.gameObject.SetActive(false);

        continueCount = 0;
        continueButton.gameObject.SetActive(false);

        levelUpObj.SetActive(false);
	}

    private float GetPendingQuestionsRatio(int level) {
        // Returning 0 in test mode means a level changes only when its pool is empty.
        if (TEST_MODE)
            return 0;
        // Levels start at 1, so the first level uses 0.75. With 20 questions, the level rises once
        // 15 or fewer remain, which is after 5 are shown. Levels 4 and up all use 0.2.
        return pendingQuestionsRatio[Mathf.Min(level, pendingQuestionsRatio.Length - 1)];
    }

    public void CounterStarted()
    {
        
    }

    public void StartGame(bool countDownOccured)
    {
        StartGame();
    }

    public void StartGame () {
        level = 1;
        CloneInventory();
        ShowItem(QUESTION_DELAY);

		timer.Initialize(AppConfig.Quiz.PLAY_TIME,false);
        timer.ActivateAddTimeButton(AppConfig.Quiz.BoostCost.AddTimeGold, AppConfig.Quiz.ADD_TIME);
		timer.TimerExpired += Timeout;

		win = 0;

		exitButton.gameObject.SetActive(true);
		AudioManager.Instance.QuizGameStarted();
	}

	void OnDestroy () {
		base.OnDestroy();
		LeanTween.cancel(gameObject);
		timer.TimerExpired -= Timeout;
	}

	private bool CloneInventory () {
        bool result = true;
        pendingInventory = new System.Collections.Generic.List<QuizItem>();
        foreach (QuizItem item in originalInventory) {
            // The current level selects questions whose difficulty equals it.
            if (item.difficulty == level)
            {
                pendingInventory.Add(item);
            }
        }

        // If no question has this difficulty, the whole table is used and false is returned, which
        // ShowItemInternal marks with the full particle effect.
        if(pendingInventory.Count == 0)
        {
            pendingInventory = new System.Collections.Generic.List<QuizItem>(originalInventory);
            result = false;
        }

        // The starting pool size is the base for the level-up ratio test.
        levelQuestionCount = pendingInventory.Count;

        return result;
	}

    public void ShowItem (float delay = QUESTION_DELAY){
        float closeDelay = QUESTION_DELAY;
        if (TEST_MODE) {
            closeDelay = 0.1f;
            delay = 0.2f;
        }

        // Two chained delays: panels close after closeDelay, and the next question appears delay
        // seconds after the call. With 1.3 the panels close at 0.4 and the question shows at 1.3;
        // with the default both happen at 0.4.
        LeanTween.delayedCall(gameObject, closeDelay, () => {
            // Unity's overloaded == reports a destroyed component as null, so callbacks that fire
            // after the scene unloads stop here.
            if (this == null)
                return;

		    foreach (TweenMe tweener in tweeners) {
			    tweener.Close(null);
		    }

            LeanTween.delayedCall(gameObject, delay - closeDelay, () => {
                if (this == null)
                    return;
                ShowItemInternal();
            });
        });
    }

	void ShowItemInternal () {

        if (this == null)
            return;

        // The level-up check runs before picking, so the question that triggers it comes from the
        // new level's pool.
        if (pendingInventory.Count <= GetPendingQuestionsRatio(level) * levelQuestionCount) {

            level++;
            WelrinorLog.Warn("-------Quiz Level up: " + level);
            bool wholeTableReused = !CloneInventory();
            if (wholeTableReused)
            {
                ParticleEffects.Instance.ShowAll();
            }
            else
            {
                ParticleEffects.Instance.ShowRandom();
            }

            // Shows the new level out of the length of pendingQuestionsRatio.
            levelText.text = level.ToString() + " / " + pendingQuestionsRatio.Length;
            levelUpObj.SetActive(true);

            LeanTween.delayedCall(gameObject,
                level == maxLevel ? 7f : 4f, () => {
                ParticleEffects.Instance.Close();
                levelUpObj.SetActive(false);
                ShowItemInternal();
            }).setUseEstimatedTime(true);
            return;
        }

        // An empty pool is refilled so pickRandom always has something to choose.
        if(pendingInventory.Count == 0)
        {
            WelrinorLog.Error(gameObject.name + "No questions to show at Level:" + level);
            CloneInventory();
        }
		boostUI.ShowingItem ();
		item = WelrinorRandom.pickRandom(pendingInventory);

        if (TEST_MODE)
        {
            // Test mode replaces the random pick with the lowest remaining Id, so questions come
            // in CSV order.
            foreach (QuizItem b in pendingInventory)
            {
                if (b.Id < item.Id)
                {
                    item = b;
                }
            }
        }

		// Removing the question means it is not asked again until its level's pool is rebuilt.
		pendingInventory.Remove(item);

        if (TEST_MODE)
        {
            Debug.Log("--Showitem of diff: " + item.difficulty);
            questionUI.Initialize(item.Id.ToString() + ". " + item.Question, item.photo);
        }
        else
        {
            // The displayed number is correct answers so far plus one, so it does not advance
            // after a wrong answer.
            questionUI.Initialize((win + 1).ToString() + ". " + item.Question, item.photo);
        }

		var pendingAnswers = new System.Collections.Generic.List<string>(item.OtherAnswers);
		pendingAnswers.Add(item.Answer);

		if(pendingAnswers.Count != answerUIList.Length) {
			WelrinorLog.Error(gameObject.name + " Invalid size..");
		}

		// Each button draws a random remaining answer without replacement, which shuffles the
		// three wrong options and the correct one.
		foreach (AnswerUI answerUI in answerUIList) {
			string answer = WelrinorRandom.pickRandom(pendingAnswers);
			pendingAnswers.Remove(answer);

			answerUI.Initialize(answer);
		}

		if(pendingAnswers.Count > 0) {
			WelrinorLog.Error(gameObject.name + " Invalid pendingAnswers remaining size.");
		}

		foreach (TweenMe tweener in tweeners) {
			tweener.Show(null);
		}

		answerCanvasGroup.interactable = true;
		AudioManager.Instance.QuizNewQuestionLoaded();
	}

	public void AnswerSelected (string answer) {
		// Buttons are locked at once so a second tap cannot count while the next question is
		// delayed.
		answerCanvasGroup.interactable = false;

		if (answer == item.Answer) {
			win++;

			AudioManager.Instance.QuizCorrectAnswer();

			ShowItem(1.3f);
		} else {
            LeanTween.delayedCall(gameObject, 0.6f, () => {
                if (this == null)
                    return;
                AudioManager.Instance.QuizWrongAnswer();
                Continue();
            });				
		}
	}

	public void Timeout () {
		// Unsubscribing first keeps a later timer run from calling Timeout again on this round.
		timer.TimerExpired -= Timeout;
		AudioManager.Instance.QuizTimeout();
		GameOver();
	}

	public void GameOver () {
		timer.Stop();
        HeadingCanvas.Instance.Show(false);
        // The score passed to the game-over screen is the count of correct answers.
        gameOver.Show(win, 1);
		exitButton.gameObject.SetActive(false);
        LeanTween.delayedCall(gameObject, 0.5f, () => {
            AudioManager.Instance.QuizGameOver();
        });
	}

    private void Continue()
    {
        continueCount++;
        // The counter increases before the test, so the fourth wrong answer ends the round. A
        // false UserTraining.Quiz flag also ends it on the first wrong answer.
        if (continueCount > MAX_CONTINUE || !HelpScreenConfig.Instance.UserTraining.Quiz) {
            GameOver();
            return;
        }

        TimeScalor.Instance.StopTime();

        // Removing before adding keeps exactly one ContinueResult subscription across repeated
        // continues.
        continueButton.Result -= ContinueResult;
        continueButton.Result += ContinueResult;
        // The price grows with each use: 1×, 2× and then 3× ContinueDiamond.
        continueButton.Show("Continue", continueCount * AppConfig.Quiz.BoostCost.ContinueDiamond);
    }

    private void ContinueResult (bool value)
    {
        // Time stopped in Continue is restarted whichever choice the player makes.
        TimeScalor.Instance.StartTime();
        if (value) {	
            ShowItem(QUESTION_DELAY);
        } else {
            GameOver();
        }
    }
}

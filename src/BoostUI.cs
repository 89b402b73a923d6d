/*
 * Handles the quiz power-ups: fifty-fifty, skip, hint, add time and ask-a-friend. Each boost first
 * tries to subtract its gold cost from GoldManager; if that fails, it opens the add-gold purchase
 * dialog and does nothing else. ShowingItem must be called for each new question to re-enable the
 * buttons, hide the hint and refresh the shown costs. Ask-a-friend captures a screenshot and hands
 * it, with the question text, to the share panel, using isSharing to refuse overlapping requests.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class BoostUI : MonoBehaviour
{
	public QuizUI quizUI;
	public Button fiftyFiftyButton;
	public Button skipButton;
	public Button hintButton;
    public Button askFriendButton;
	public GameObject hintUI;
	public Text questionText;
	public Text hintText;
	public Text fiftyFiftyGold;
	public Text skipGold;
	public Text hintGold;
    public Image photo;

    /// <summary>
    /// Set when an ask-a-friend capture starts; cleared when the share panel reports it is done, or
    /// at once if the capture result can't be used.
    /// </summary>
    bool isSharing;

	void Start()
	{
		fiftyFiftyButton.onClick.AddListener(FiftyFifty);
		skipButton.onClick.AddListener(Skip);
		hintButton.onClick.AddListener(Hint);
        askFriendButton.onClick.AddListener(AskFriend);
	}

	/// <summary>
	/// Called per question: boosts used on the last question become available again and the hint
	/// panel is hidden.
	/// </summary>
	public void ShowingItem()
	{
		fiftyFiftyButton.interactable = true;
		skipButton.interactable = true;
		hintButton.interactable = true;
        askFriendButton.interactable = true;

		hintUI.SetActive(false);

		fiftyFiftyGold.text = WelrinorStringLib.getNumberString(AppConfig.Quiz.BoostCost.FiftyFiftyGold, true);
		skipGold.text = WelrinorStringLib.getNumberString(AppConfig.Quiz.BoostCost.SkipGold, true);
		hintGold.text = WelrinorStringLib.getNumberString(AppConfig.Quiz.BoostCost.HintGold, true);
	}

	public void FiftyFifty()
	{
		if(!GoldManager.Instance.Subtract(AppConfig.Quiz.BoostCost.FiftyFiftyGold))
		{
			BuyDialog.Instance.AddGoldDialog();
			return;
		}
		fiftyFiftyButton.interactable = false;
		int remains = 3; // total 4 answers. 1 answer is remaining.
		bool answered = false;
		// Wrong answers are found by comparing answer text with the item's answer. Once one wrong
		// answer has been kept, every later wrong answer is removed without a roll.
		foreach(AnswerUI answerUI in quizUI.answerUIList)
		{
			if(answerUI.answer.text != quizUI.item.Answer)
			{
				if(answered)
				{
					answerUI.RemoveMe();
				}
				else
				{
					// The weight is 100 / remains: 33.3 for the first wrong answer, 50 after one
					// removal and 100 after two, because remains drops by one per removal.
					bool keep = WelrinorRandom.getRandomWeightageBool(100f / remains);
					if(!keep)
					{
						answerUI.RemoveMe();
						remains--;
					}
					else
					{
						answered = true;
					}
				}
			}
		}
	}

	public void AddTime()
	{
		if(!GoldManager.Instance.Subtract(AppConfig.Quiz.BoostCost.AddTimeGold))
		{
			BuyDialog.Instance.AddGoldDialog();
			return;
		}
		quizUI.timer.AddTime(AppConfig.Quiz.ADD_TIME);
	}

	public void Skip()
	{
		if(!GoldManager.Instance.Subtract(AppConfig.Quiz.BoostCost.SkipGold))
		{
			BuyDialog.Instance.AddGoldDialog();
			return;
		}
		skipButton.interactable = false;
		quizUI.ShowItem(0.4f);
	}

	public void Hint()
	{
		if(!GoldManager.Instance.Subtract(AppConfig.Quiz.BoostCost.HintGold))
		{
			BuyDialog.Instance.AddGoldDialog();
			return;
		}
		hintButton.interactable = false;
		hintUI.SetActive(true);
		hintText.text = quizUI.item.Hint;
	}

    public void AskFriend()
    {
        if(isSharing)
        {
            WelrinorLog.Warn("Already sharing the photo, returning.");
            return;
        }
		if(!GoldManager.Instance.Subtract(AppConfig.Quiz.BoostCost.AskFriendGold))
		{
			BuyDialog.Instance.AddGoldDialog();
			return;
		}
        isSharing = true;
        // The screenshot handler is subscribed and the capture requested inside the delayed
        // callback, after gold has been taken.
        WelrinorTween.Instance.DelayFrame(() => {
            SAC_Singleton<SA_ScreenShotMaker>.instance.OnScreenshotReady += OnScreenshotReady;
            SAC_Singleton<SA_ScreenShotMaker>.instance.GetScreenshot();
        });
    }

    void OnScreenshotReady(Texture2D screenshot)
    {
        // Unsubscribes first, so each capture request runs this handler once and handlers don't
        // pile up across requests.
        SAC_Singleton<SA_ScreenShotMaker>.instance.OnScreenshotReady -= OnScreenshotReady;
        // this != null uses Unity's overloaded equality, which is false if the component was
        // destroyed while the capture was pending.
        if(this != null && screenshot != null)
        {
            SharePhotoUI.Instance.ShowShare(questionText.text, screenshot, () => { isSharing = false; });
        }
        else
        {
            isSharing = false;
        }
    }
}

/*
 * Drives a radial or fill Image that empties over a set duration and calls TimerExpired once when
 * it reaches zero. Time is taken from Time.time or, for time-scale-independent timers,
 * Time.realtimeSinceStartup. Initialize must run before Update does anything, since it sets
 * startTime and activates the timer. Pause and Resume shift startTime so that the remaining time
 * survives the pause. An optional add-time button lets the player spend gold for one extension per
 * ActivateAddTimeButton call.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class ProgressTimer : MonoBehaviour {

	public Image progressImage;
    private float totalTime;
	private float startTime;
	private bool timerActive;

	[SerializeField]
	private Button addTimeButton;
	[SerializeField]
	private Text coinsValue;
	[SerializeField]
	private GameObject coins;
    
    public bool timeScaleIndependent;

    /// <summary>
    /// Defaults to an empty delegate so Update can invoke it without subscribers.
    /// </summary>
    public System.Action TimerExpired = () => {};

    private float deltaTime;
    private int goldValueToShow;
    /// <summary>
    /// Remaining seconds captured at Pause; Resume rebuilds startTime from it.
    /// </summary>
    private float pendingTime;

    // Use this for initialization
    public void Initialize (float time, bool timeScaleIndependent = false) {
        totalTime = time;
        this.timeScaleIndependent = timeScaleIndependent;
		startTime = GetTime();
		timerActive = true;
        pendingTime = totalTime;

		if (addTimeButton != null)
			addTimeButton.gameObject.SetActive(false);
		if(coins != null)
			coins.SetActive(true);
	}

	public void ActivateAddTimeButton (int goldValueToShow, float deltaTime) {
		if(addTimeButton != null) {
			addTimeButton.gameObject.SetActive(true);
			// The listener is removed again on click, so each activation allows a single purchase.
			addTimeButton.onClick.AddListener(AddTimeClicked);
			addTimeButton.interactable = true;
		}
		
		if (coinsValue != null)
			coinsValue.text = WelrinorStringLib.getNumberString(goldValueToShow, true);

		this.deltaTime = deltaTime;
        this.goldValueToShow = goldValueToShow;
    }

	private void AddTimeClicked () {
		if(addTimeButton != null) {
			addTimeButton.onClick.RemoveListener(AddTimeClicked);
			addTimeButton.interactable = false;
		}

		if(coins != null)
			coins.SetActive(false);
		
		// When Subtract fails, the gold purchase dialog opens instead and the button stays
		// non-interactable.
		if (GoldManager.Instance.Subtract(goldValueToShow)) {
            AddTime(deltaTime);
		} else {
            BuyDialog.Instance.AddGoldDialog(true, null, null, true, true);
		}
	}

    public void AddTime(float deltaTime)
    {
        // While running, raising totalTime pushes the end back. While paused, pendingTime must
        // grow too, or Resume would drop the extra seconds.
        totalTime += deltaTime;
        if (!timerActive)
        {
            pendingTime += deltaTime;
        }
    }

    public void Stop () {
		timerActive = false;
	}

    public void Pause () {
        timerActive = false;
        // Stores the remaining time: with totalTime 60 and 40 seconds elapsed, pendingTime is 20.
        pendingTime = totalTime - GetTime() + startTime;
    }

    public void Resume () {
        // Places startTime so that elapsed equals totalTime minus pendingTime. Resuming at time
        // 100 with 60 total and 20 pending gives a startTime of 60, so 40 seconds count as
        // elapsed.
        startTime = GetTime() + pendingTime - totalTime;
        timerActive = true;
    }

    void Awake () {
        if (progressImage == null) {
            progressImage = GetComponent<Image>();
        }
    }

	void Update () {
		if (!timerActive) return;

		// Fill is the remaining fraction: 15 of 60 seconds elapsed gives 0.75. Image.fillAmount
		// clamps to 0..1, so once the duration passes it reads exactly 0.
		progressImage.fillAmount = 1 - (GetTime() - startTime) / totalTime;
		if (progressImage.fillAmount == 0 && TimerExpired != null) {
			TimerExpired();
			// Deactivating right after the call makes the event fire once per run.
			timerActive = false;
		}
	}

	private float GetTime () {
		return timeScaleIndependent ? Time.realtimeSinceStartup : Time.time;
	}
}

/*
 * Shows a timed, paid offer to continue. Show starts a seven-second real-time countdown. The
 * player either pays the diamond cost, which reports true through Result, or lets the timer run
 * out, which reports false through Close. A failed payment restarts the countdown and opens the
 * diamond purchase dialog.
 */
using System;
using Welrinor;
using UnityEngine.UI;
using UnityEngine;

public class ContinueButton : MonoBehaviour
{
    private const float MAX_LIFE = 7f;
    public ProgressTimer timer;
    public Text text;
    public Text cost;
    public Button backgroundButton;

    private int costShowing;

    /// <summary>
    /// Starts as an empty delegate so Result can be invoked without a null check, even when nobody
    /// has subscribed.
    /// </summary>
    public Action<bool> Result = delegate { };

    public void Show(string text, int cost)
    {
        costShowing = cost;
        this.text.text = text;
        this.cost.text = cost.getNumberString();

        timer.TimerExpired += Close;
        // Counts in real time: the game stops time while the offer shows.
        timer.Initialize(MAX_LIFE, true);
        gameObject.SetActive(true);

        // Background taps are ignored for the first 1.2 seconds, counted in estimated (unscaled)
        // time like the timer. The null check covers the button being destroyed before the delay
        // fires.
        backgroundButton.interactable = false;
        LeanTween.delayedCall(1.2f, () =>
        {
            if (backgroundButton != null)
                backgroundButton.interactable = true;
        }).setUseEstimatedTime(true);
    }

    public void ContinueClicked()
    {
        timer.TimerExpired -= Close;
        timer.Stop();
        if (DiamondManager.Instance.Subtract(costShowing))
        {
            Result(true);
            gameObject.SetActive(false);
        }
        else
        {
            timer.TimerExpired += Close;
            timer.Initialize(MAX_LIFE, true);
            BuyDialog.Instance.AddDiamondDialog();
        }
    }

    public void Close()
    {
        timer.TimerExpired -= Close;
        Result(false);
        gameObject.SetActive(false);
    }
}

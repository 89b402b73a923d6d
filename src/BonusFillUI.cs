/*
 * Shows the countdown for one bonus, either a timed bonus event or a play-time event, as a fill
 * image, a time string and a set of objects that appear when it is ready. Refresh runs on every
 * enable and reads the event's total length, plus either its fire time or its play state, from
 * CoinEventsManager. Update then computes the seconds left each frame and drives the UI. The ready
 * branch runs once per countdown, because bonusReady latches it, and it invokes onCompletion.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

using Welrinor;
using System;
using System.Collections;

public class BonusFillUI : MonoBehaviour
{
    public CoinEventsManager.PlayEvents playBonusEvent;
    public CoinEventsManager.BonusEvents bonusEvent;
    public Image image;
    public Text text;
    public List<GameObject> animatedObjToActivate;
    public bool CheckForDestroyedObjects;

    /// <summary>
    /// fireTime is set only for bonusEvent and playEventState only for playBonusEvent; Update picks
    /// the same branch as Refresh, so it reads the field that was set.
    /// </summary>
    DateTime fireTime;
    CoinEventsManager.PlayEventState playEventState;
    /// <summary>
    /// Stays false while counting down and becomes true once the ready actions have run, so they
    /// are not repeated every frame.
    /// </summary>
    bool bonusReady;
    float totalSeconds;

    [SerializeField]
    public UnityEvent onCompletion;

    void OnEnable()
    {
        Refresh();
    }

    void Start() {
        if (CheckForDestroyedObjects) {
            StartCoroutine(CheckNullListCoroutine());
        }
    }

    /// <summary>
    /// Waits until end of frame, then removes destroyed entries; an emptied list becomes null, so
    /// Update takes the branch that shows "Ready" text instead.
    /// </summary>
    IEnumerator CheckNullListCoroutine() {
        yield return (new WaitForEndOfFrame());

        if (animatedObjToActivate != null) {
            animatedObjToActivate.RemoveAll (item => item == null);
            if (animatedObjToActivate.Count == 0) {
                animatedObjToActivate = null;
            }
        }
    }

    public void Refresh()
    {
        // The XOR is true only when exactly one of the two events is None, that is, exactly one is
        // set; if both or neither are set, the component is disabled.
        if (playBonusEvent == CoinEventsManager.PlayEvents.None ^ bonusEvent == CoinEventsManager.BonusEvents.None)
        {
            if (bonusEvent != CoinEventsManager.BonusEvents.None)
            {
                fireTime = CoinEventsManager.BonusEventInfo[(int)bonusEvent].nextTime;
                // Converts hours to seconds, e.g. a 4-hour delay gives 4 * 60 * 60 = 14400.
                totalSeconds = CoinEventsManager.BonusEventInfo[(int)bonusEvent].refreshDelayInHours *60f *60f;
            }
            else if (playBonusEvent != CoinEventsManager.PlayEvents.None)
            {
                playEventState = CoinEventsManager.PlayEventStateInfo[(int)playBonusEvent];
                totalSeconds = playEventState.totalPlayTimeSec;
            }

            if (totalSeconds < 0f)
            {
                WelrinorLog.Error(name + " totalSeconds <= 0.");
                enabled = false;
            }
        }
        else
        {
            WelrinorLog.Error(name + " Only one event should be set.");
            enabled = false;
        }
    }

    void Update()
    {
        float timeLeftSeconds = 0f;
        if (bonusEvent != CoinEventsManager.BonusEvents.None)
        {
            timeLeftSeconds = (float)(fireTime - DateTime.UtcNow).TotalSeconds;
        }
        else if (playBonusEvent != CoinEventsManager.PlayEvents.None)
        {
            timeLeftSeconds = playEventState.RemainingSeconds(LocalAnalytics.Instance.GetSessionPlayTimeInSeconds());
        }

        if (timeLeftSeconds > 0f)
        {
            bonusReady = false;
            if (image != null)
            {
                // The fill grows as time runs down, e.g. 3600 of 14400 seconds left gives 1 - 0.25
                // = 0.75.
                image.fillAmount = 1f - (timeLeftSeconds /totalSeconds);
            }
            if (animatedObjToActivate != null)
            {
                foreach (GameObject g in animatedObjToActivate)
                {
                    if (g != null) {
                        g.SetActive (false);
                    } else {
                        StartCoroutine(CheckNullListCoroutine());
                        bonusReady = true;
                    }
                }
            }
            if (text != null)
            {
                // The cast to int truncates, so 59.7 seconds left shows as 59.
                text.text = WelrinorStringLib.GetTimeString(new TimeSpan(0, 0, (int)timeLeftSeconds));
            }
        }
        else if (!bonusReady)
        {
            bonusReady = true;
            if (image != null)
            {
                image.fillAmount = 1f;
            }

            if (onCompletion != null)
            {
                onCompletion.Invoke();
            }

            if (animatedObjToActivate != null)
            {
                if (text != null)
                {
                    text.text = string.Empty;
                }
                foreach (GameObject g in animatedObjToActivate)
                {
                    if (g != null) {
                        g.SetActive (true);
                    } else {
                        StartCoroutine(CheckNullListCoroutine());
                        bonusReady = false;
                    }
                }
            }
            else if (text != null)
            {
                text.text = "Ready";
            }
        }
    }
}

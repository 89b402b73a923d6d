/*
 * Plays show and close animations through Animator triggers, and scales animator speed so the clip
 * fits the configured time. It fires UnityEvents at start and, through a LeanTween delayed call,
 * after that time. Show runs on every enable unless autoTriggerOnEnable is off. With effect None,
 * the start and complete callbacks fire immediately, one after the other.
 */
using UnityEngine;
using Welrinor;
using UnityEngine.Events;
using System;

[RequireComponent(typeof(Animator))]
public class ShowAnimation : MonoBehaviour
{
    private const float ANIMATION_TIME = 1f;

    public enum ShowEffect
    {
        None,
        Scale0to1,
        Scale1to0,
        EnterFromLeft,
        EnterFromRight
    }

    public RuntimeAnimatorController controller;
    private Animator anim;
    public bool autoTriggerOnEnable = true;

    public ShowEffect showEffect;
    public float showTimeRel = ANIMATION_TIME;
    public UnityEvent showStart, showComplete;

    public ShowEffect closeEffect;
    public float closeTimeRel = ANIMATION_TIME;
    public UnityEvent closeStart, closeComplete;

    /// <summary>
    /// Completion fires ANIMATION_TIME times the configured time after start. For example,
    /// showTimeRel 0.5 gives speed 2, so a one-second clip ends at 0.5 seconds, when showComplete
    /// fires.
    /// </summary>
    float onCompleteDelayRelative = ANIMATION_TIME;

    public void Show()
    {
        if (showEffect != ShowEffect.None)
        {
            showStart.Invoke();
            anim.SetTrigger(GetTriggerName(showEffect));
            anim.speed = (1f / showTimeRel);
            if (showComplete != null)
            {
                LeanTween.delayedCall(onCompleteDelayRelative * showTimeRel, delegate
                {
                    // The delayed call can outlive a destroyed component, so it is checked before
                    // invoking.
                    if (this != null && showComplete != null)
                    {
                        showComplete.Invoke();
                    }
                });
            }
        }
        else
        {
            // no anim to play. Fire both starte and compeleted
            showStart.Invoke();
            showComplete.Invoke();
        }
    }

    public void Close()
    {
        Close(null);
    }

    /// <summary>
    /// The optional actions run right after the matching inspector events, in both the animated and
    /// the immediate path.
    /// </summary>
    public void Close(Action closeStartAction = null, Action closeCompleteAction = null)
    {
        if (closeEffect != ShowEffect.None)
        {
            closeStart.Invoke();
            if (closeStartAction != null)
            {
                closeStartAction.Invoke();
            }
            anim.SetTrigger(GetTriggerName(closeEffect));
            anim.speed = (1f / closeTimeRel);
            LeanTween.delayedCall(onCompleteDelayRelative * closeTimeRel, delegate
            {
                closeComplete.Invoke();
                if (closeCompleteAction != null)
                {
                    closeCompleteAction.Invoke();
                }
            });
        }
        else
        {
            // no anim to play. Fire both starte and compeleted
            closeStart.Invoke();
            if (closeStartAction != null)
            {
                closeStartAction.Invoke();
            }
            closeComplete.Invoke();
            if (closeCompleteAction != null)
            {
                closeCompleteAction.Invoke();
            }
        }
    }

    void Awake()
    {
        // The controller is optional; without one the Animator keeps the controller it already
        // has.
        anim = GetComponent<Animator>();
        if (controller != null)
        {
            anim.runtimeAnimatorController = controller;
        }
    }

    void OnEnable()
    {
        if (autoTriggerOnEnable)
        {
            Show();
        }
    }

    string GetTriggerName(ShowEffect effect)
    {
        switch (effect)
        {
            case ShowEffect.EnterFromLeft:
                return "EnterLeft";

            case ShowEffect.EnterFromRight:
                return "EnterRight";

            case ShowEffect.Scale0to1:
                return "ScaleShow";

            case ShowEffect.Scale1to0:
                return "ScaleHide";
        }
        // None maps to an empty trigger name, but Show and Close never call this with None.
        return string.Empty;
    }
}

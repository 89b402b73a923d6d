/*
 * Shows up to two wrapped gifts, one red and one pink, and bursts them open one at a time. Show
 * registers a gift by type and reveals its animator. BurstGift picks the pink gift before the red
 * one and runs Burst, which plays the opening, spawns the prize through GiftParent, starts effects
 * and then calls the gift's onBurst. Gifts still registered when this object is destroyed get
 * their onDestroy callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Welrinor;
using CodeStage.AntiCheat.ObscuredTypes;

public class GiftUI : MonoBehaviour
{
    public Animator redGift;
    public Animator pinkGift;
    private const float GIFT_LIFE = 7;
    public PrefabSpawner giftBurst;
    public PrefabSpawner giftSparkle;
    public GiftParent giftParent;
    public MainCanvas mainCanvas;
    /// <summary>
    /// Set in OnApplicationQuit so that OnDestroy skips its cleanup during shutdown.
    /// </summary>
    private bool isQuitting;
    /// <summary>
    /// Only one Burst runs at a time; BurstGift ignores calls while this is set.
    /// </summary>
    private bool isBursting;
    /// <summary>
    /// Holds at most one gift per type, which caps the visible gifts at two.
    /// </summary>
    Dictionary<GiftType, GiftItem> visibleGift = new Dictionary<GiftType, GiftItem>();

    void Awake()
    {
        DisableAll();
        HeadingCanvas.Instance.giftUI = this;
    }

    void OnApplicationQuit()
    {
        isQuitting = true;
    }

    void OnDestroy()
    {
        if (!isQuitting)
        {
            DisableAll();
            GiftsDestroyed();
            StopAllCoroutines();
            isBursting = false;
        }
    }

    public bool Show(GiftType type, GiftValue value, Action onBurst = null, Action onDestroy = null)
    {
        // The gift is registered even when the main canvas is inactive; only this object's
        // activation depends on it.
        if (mainCanvas.isActive)
        {
            gameObject.SetActive(true);
        }
        GiftItem item = new GiftItem();
        item.type = type;
        item.value = value;
        item.onBurst = onBurst;
        item.onDestroy = onDestroy;
        return Show(item);
    }

    public bool Show(GiftItem toShow)
    {
        // A second gift of a type already registered is rejected with false.
        if (visibleGift.ContainsKey(toShow.type))
        {
            WelrinorLog.Warn(string.Format("{0}: Already Showing gift: {1}, To show: {2}", name, visibleGift[toShow.type], toShow));
            return false;
        }
        GetAnimator(toShow.type).gameObject.SetActive(true);
        visibleGift.Add(toShow.type, toShow);
        return true;
    }

    public void BurstGift()
    {
        GiftItem gift = null;
        if (visibleGift.TryGetValue(GiftType.PINK, out gift) && !isBursting)
        {
            StartCoroutine(Burst(gift));
        }
        else if (visibleGift.TryGetValue(GiftType.RED, out gift) && !isBursting)
        {
            StartCoroutine(Burst(gift));
        }
    }

    public void GiftsDestroyed()
    {
        foreach (GiftItem item in visibleGift.Values)
        {
            if (item != null && item.onDestroy != null)
            {
                item.onDestroy();
            }
        }
    }

    /// <summary>
    /// Timeline in scaled seconds: the burst trigger at 0.5, particles at 1.7, the prize at 1.9 and
    /// fireworks at 2.9, then onBurst. Sparkle and fireworks stop GIFT_LIFE seconds after that. The
    /// entry is removed only at the end, so a Show of the same type fails until then.
    /// </summary>
    private IEnumerator Burst(GiftItem toBurst)
    {
        isBursting = true;
        Animator giftAnim = GetAnimator(toBurst.type);
        yield return new WaitForSeconds(0.5f);
        giftAnim.SetTrigger("Burst");
        AudioManager.Instance.GiftBursted();
        yield return new WaitForSeconds(1.2f);
        giftBurst.Spawn();
        yield return new WaitForSeconds(0.2f);
        giftAnim.gameObject.SetActive(false);
        giftParent.Spawn(toBurst.value, GIFT_LIFE);
        giftSparkle.Spawn();
        yield return new WaitForSeconds(1f);
        giftBurst.Stop();
        ParticleEffects.Instance.ShowFirework();
        LeanTween.delayedCall(GIFT_LIFE, () =>
        {
            giftSparkle.Stop();
            ParticleEffects.Instance.Close();
        });
        if (toBurst.onBurst != null)
        {
            toBurst.onBurst();
        }
        visibleGift.Remove(toBurst.type);
        isBursting = false;
    }

    /// <summary>
    /// Any type other than RED maps to the pink animator.
    /// </summary>
    Animator GetAnimator(GiftType type)
    {
        return type == GiftType.RED ? redGift : pinkGift;
    }

    /// <summary>
    /// Safe to call from OnDestroy: the animator checks skip objects already gone, and the effects
    /// are closed only when a ParticleEffects instance exists.
    /// </summary>
    void DisableAll(bool disableGift = true)
    {
        if (pinkGift && pinkGift.gameObject)
        {
            pinkGift.gameObject.SetActive(false);
        }
        if (redGift && redGift.gameObject)
        {
            redGift.gameObject.SetActive(false);
        }
        giftBurst.Stop();
        giftSparkle.Stop();
        if (ParticleEffects.HasInstance)
        {
            ParticleEffects.Instance.Close();
        }
    } 

    public enum GiftType
    {
        RED, PINK
    }

    public class GiftItem
    {
        public GiftType type;
        public GiftValue value;
        public Action onBurst;
        public Action onDestroy;
    }
}

/*
 * Keeps a Text showing the gold or diamond balance, counting up or down over one second whenever
 * the chosen manager raises NumCoinsChanged. Awake picks the manager and records the starting
 * balance. OnEnable refreshes at once and subscribes, and OnDisable unsubscribes. When animations
 * are on in settings, each change also fires an Increase or Decrease animator trigger, and an
 * increase also spawns from coinUISpawner.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class UpdateCoinsUI : MonoBehaviour
{
    const float SCORE_ANIM_TIME = 1f;

    public enum Type
    {
        NONE,   // do nothing
        GOLD,   // goldManager
        DIAMOND // diamondManager
    }
    public Type myType;

    public Text uiText;
    public Animator itemAnimator;
    public PrefabSpawner coinUISpawner;

    BaseCoinManager coinManager;

    int currentCoins = 0;

    void Awake()
    {
        if (uiText == null)
        {
            uiText = gameObject.GetComponent<Text>();
        }

        if (uiText == null)
        {
            WelrinorLog.Error(name + " : uiText is null in UpdateCoinsUI.");
        }

        if (itemAnimator == null)
        {
            itemAnimator = gameObject.GetComponent<Animator>();
        }

        switch (myType)
        {
            case Type.GOLD:
                coinManager = GoldManager.Instance;
                break;
            case Type.DIAMOND:
                coinManager = DiamondManager.Instance;
                break;
            default:
                // NONE and any other value fall back to the gold manager after logging, so the
                // component still shows a balance.
                coinManager = GoldManager.Instance;
                WelrinorLog.Error(name + " : Invalid coin manager type: " + myType);
                break;
        }


        // Seeding currentCoins means the first refresh in OnEnable sees no difference and plays no
        // trigger.
        currentCoins = coinManager.GetCoins();
    }

    // @remarks called into OnEnable because  Start wasn't called yet.
    void OnEnable()
    {
        HandleNumCoinsChanged();
        if (coinManager != null)
        {
            coinManager.NumCoinsChanged += HandleNumCoinsChanged;
        }
        else
        {
            WelrinorLog.Error("CoinManager is null in UpdateCoinsUI.");
        }
    }

    void OnDisable()
    {
        if (coinManager != null)
        {
            coinManager.NumCoinsChanged -= HandleNumCoinsChanged;
        }
    }

    private void HandleNumCoinsChanged()
    {
        if (coinManager != null)
        {
            ShowAnimation (currentCoins, coinManager.GetCoins());
            SetValue(coinManager.GetCoins());
        }
        else
        {
            WelrinorLog.Info("Coin manager instance is null in UpdateCoinsUI.");
        }
    }

    private void SetValue(int value)
    {
        if (uiText != null)
        {
            // The text is set to the final value right away, then the tween's per-frame callback
            // overwrites it, counting from old to new, e.g. 100 to 150 passes 125 at 0.5 s.
            LeanTween.value (uiText.gameObject, delegate(float val) {
                uiText.text = WelrinorStringLib.getNumberString ((long)val);
            }, currentCoins, value, SCORE_ANIM_TIME).setEase (LeanTweenType.linear);
            // Updated after the tween has taken the old currentCoins as its start value.
            currentCoins = value;

            uiText.text = WelrinorStringLib.getNumberString (value);
        }
    }

    /// <summary>
    /// The parameter hides the field; this compares the old shown value with the new balance.
    /// </summary>
    private void ShowAnimation (int currentCoins, int newCoins) {
        if (itemAnimator != null && WelrinorSetting.HasInstance && WelrinorSetting.Instance.userSetting.animationOn) {
            if (currentCoins < newCoins) {
                itemAnimator.SetTrigger ("Increase");
                if (coinUISpawner != null) {
                    coinUISpawner.Spawn ();
                }
            } else if (currentCoins > newCoins) {
                itemAnimator.SetTrigger ("Decrease");
            }
        }
    }
}

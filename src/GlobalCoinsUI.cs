/*
 * Plays a "coins fly to the counter" animation and credits the coins when it lands. AddCoins
 * schedules one spawn, plus a later one lower down for sale coins. After its delay, each spawn
 * instantiates a CoinsUI prefab under this object. StartTweening then fades it in, moves it to the
 * currency's target and fades it out. It credits the gold or diamond manager at 80% of the move
 * and destroys the coin at 90%. The balance changes only when that delayed call runs, not when
 * AddCoins returns.
 */
using UnityEngine;

public class GlobalCoinsUI : MonoBehaviour
{
    public CoinsUI goldUIPrefab;
    public CoinsUI diamondUIPrefab;
    public Transform finalPositionGold;
    public Transform finalPositionDiamond;
    public Transform finalBackupPosition;
    public Transform defaultPosition;
    
    float alphaCoinsTime = 0.5f;

    public void AddCoinsDefault(Currency currency, int value, int saleCoins = 0, float animationStartDelay = 0, bool ignoreTimeScale = false)
    {
        // Uses a 2-second move with no spawn delay, and sale coins follow 1.25 s after the first
        // batch.
        AddCoins(currency, defaultPosition.position, value, saleCoins, animationStartDelay, 2f, 0f, 1.25f, ignoreTimeScale);
    }

    public void AddCoins(Currency currency, Vector3 spawnPosition, int value, int saleCoins = 0, float animationStartDelay = 0, float animationTime = 2f, float spawnDelay = 0f, float saleAddSpawnDelay = 1.25f, bool ignoreTimeScale = false)
    {
        // Zero or negative values are logged with the stack trace and nothing is spawned, sale
        // coins included.
        if (value <= 0)
        {
            WelrinorLog.Error(name + " : asking me to add zero coins at: " + StackTraceUtility.ExtractStackTrace());
            return;
        }
        
        SpawnBonusCoins(currency, spawnPosition, value, spawnDelay, animationStartDelay, animationTime, ignoreTimeScale);

        // Spawn sale coins in a bit after the first coins
        if (saleCoins > 0)
        {
            // The sale batch starts half a world unit lower, so it appears below the first batch.
            Vector3 newSpawn = spawnPosition + 0.5f * Vector3.down;

            SpawnBonusCoins(currency, newSpawn, saleCoins, spawnDelay + saleAddSpawnDelay, animationStartDelay, animationTime, ignoreTimeScale);
        }
    }

    private void SpawnBonusCoins(Currency currency, Vector3 spawnPosition, int value, float spawnDelay = 0, float animationStartDelay = 0, float animationTime = 2f, bool ignoreTimeScale = false)
    {

        LeanTween.delayedCall(spawnDelay, delegate {
            CoinsUI coinsUI = GetPrefab(currency);
            if (coinsUI != null) {
                CoinsUI newBonusCoins = (CoinsUI) GameObject.Instantiate(coinsUI);
                // Parenting without keeping world position applies the prefab's local layout
                // first; the later re-parent to the target keeps the world position set here.
                newBonusCoins.transform.SetParent (transform, false);
                newBonusCoins.transform.position = spawnPosition;
                newBonusCoins.transform.rotation = Quaternion.Euler(Vector3.zero);
                newBonusCoins.Set(value);
                newBonusCoins.transform.SetParent (GetFinalPosition(currency));
                StartTweening(currency, newBonusCoins.GetComponent<CanvasGroup>(), value, animationStartDelay, animationTime, ignoreTimeScale);
            }

        }).setIgnoreTimeScale(ignoreTimeScale);
    }

    private void StartTweening(Currency currency, CanvasGroup canvasGroup, int value, float startAnimationDelay, float animationTime, bool ignoreTimeScale = false)
    {
        canvasGroup.alpha = 0f;

        LeanTween.value(canvasGroup.gameObject, 
            delegate(float v) { canvasGroup.alpha = v; }, 
            0f, 
            1f, 
            alphaCoinsTime).setIgnoreTimeScale(ignoreTimeScale);

        // Movement waits at least the 0.5 s fade-in. With animationTime 2, the fade-out starts 1 s
        // after the move and lasts max(1, 0.5) = 1 s. Credit comes at 1.6 s and destroy at 1.8 s,
        // all counted from the move start.
        LeanTween.delayedCall(gameObject, Mathf.Max(startAnimationDelay, alphaCoinsTime), delegate { 
            LeanTween.move (canvasGroup.gameObject, GetFinalPosition(currency).position, animationTime).setEase (LeanTweenType.easeOutExpo).setIgnoreTimeScale(ignoreTimeScale);
            LeanTween.value (canvasGroup.gameObject, 
                delegate(float v) { canvasGroup.alpha = v; }, 
                1f, 
                0f, 
                Mathf.Max (0.5f * animationTime, alphaCoinsTime)).setDelay (0.5f * animationTime).setIgnoreTimeScale(ignoreTimeScale);
            LeanTween.delayedCall ((0.8f * animationTime), delegate {
                AddCurrency (currency, value);
            }).setIgnoreTimeScale(ignoreTimeScale);
            LeanTween.delayedCall ((0.9f * animationTime), delegate {
                Destroy (canvasGroup.gameObject);
            }).setIgnoreTimeScale(ignoreTimeScale);
        }).setIgnoreTimeScale(ignoreTimeScale);
    }

    CoinsUI GetPrefab(Currency currency) {
        if (currency == Currency.GOLD) {
            return goldUIPrefab;
        } else {
            return diamondUIPrefab;
        }
    }

    Transform GetFinalPosition(Currency currency) {
        // When the backup target is active in the hierarchy, it wins for both currencies.
        if (finalBackupPosition.gameObject.activeInHierarchy) {
            return finalBackupPosition;
        } else if (currency == Currency.GOLD) {
            return finalPositionGold;
        } else {
            return finalPositionDiamond;
        }
    }

    private void AddCurrency (Currency currency, int value) {
        if (currency == Currency.GOLD) {
            GoldManager.Instance.Add (value);
        } else {
            DiamondManager.Instance.Add (value);
        }
    }
}

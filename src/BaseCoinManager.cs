using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Welrinor;

// only works with reverse order
// this does not ensure that CoinManager will be initializaed with the Awake method
public class BaseCoinManager : MonoBehaviour
{
    /// <summary>
    /// Stored through the Anti-Cheat Toolkit obscured types so memory edits trip the detector.
    /// </summary>
    public ObscuredBool hasInfiniteCoins = false;
    public const int INFINITE = 100000;

    private int DEFAULT_STARTING_COINS = 10;
    public string LOCAL_NUM_COINS_KEY = string.Empty;

    protected ObscuredInt numCoins;

    /// <summary>
    /// Defaults to empty delegates so invoking needs no null check.
    /// </summary>
    public Action NumCoinsChanged = () => { };

    public Action<CoinEventsManager.BonusEvents> BonusEventAdded = a => { };
    public Action<CoinEventsManager.IncBuyEvents, int> IncBuyEventSubtracted = (a, b) => { };
    public Action<CoinEventsManager.PlayEvents> PlayBonusEventAdded = a => { };

    protected void Initialize(int defaultCoins, string ppKey)
    {
        DEFAULT_STARTING_COINS = defaultCoins;
        LOCAL_NUM_COINS_KEY = ppKey;
        MyInitialize();
    }

    void MyInitialize()
    {
        // Loads the saved balance, or the default when the key has never been written.
        numCoins = ObscuredPrefs.GetInt(LOCAL_NUM_COINS_KEY, DEFAULT_STARTING_COINS);
        NumCoinsChanged();
    }

    public void CheckCoins() {
        if (hasInfiniteCoins) {
            // Sets the balance to the display value without saving it.
            numCoins = INFINITE;
            NumCoinsChanged();   
        }
    }

    // adds value of coins
    //
    // @param value number of coins
    public void Add(int value)
    {
        if (hasInfiniteCoins) {
            WelrinorLog.Dbg("Infinite coins: Not adding any coins");
            return;
        }
        // Zero or negative amounts are ignored, so Add never lowers the balance.
        if (value > 0)
        {
            numCoins += value;
            Save();
            AudioManager.Instance.CurrencyAdded();
        }
    }

    public void Set(int value)
    {
        if (hasInfiniteCoins) {
            WelrinorLog.Dbg("Infinite coins: Not etting any coins");
            return;
        }
        // Only positive values are stored; Set cannot zero the balance.
        if (value > 0)
        {
            numCoins = value;
            Save();
        }
    }

    // subtracts value of coins if enough coins exist
    //
    // @param value number of coins
    // @return true if subtracted and false if not enough coins
    public bool Subtract(int value)
    {
        if (hasInfiniteCoins) {
            return true;
        }
        // A negative value passes this check and raises the balance.
        if (numCoins >= value)
        {
            numCoins -= value;
            Save();
            AudioManager.Instance.CurrencySubtracted();
            return true;
        }
        return false;
    }

    // @return number of coins availible
    public int GetCoins()
    {
        return numCoins;
    }

    /// <summary>
    /// Every change is persisted before listeners are told, so they read the saved value.
    /// </summary>
    protected virtual void Save()
    {
        ObscuredPrefs.SetInt(LOCAL_NUM_COINS_KEY, numCoins);
        NumCoinsChanged();
    }

}

/*
 * Holds the player's gold on top of BaseCoinManager, with its own singleton: Instance finds or
 * creates one persistent object, and Awake destroys any duplicate. It copies the count to and from
 * a WelrinorUser record. While training runs, it keeps the saved balance from dropping below a
 * minimum.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GoldManager : BaseCoinManager
{
    private static GoldManager _instance;
    private static object _lock = new object();
    /// <summary>
    /// Set once on quit; afterwards Instance returns null and HasInstance returns false, so no new
    /// object is created during shutdown.
    /// </summary>
    private static bool applicationIsQuitting = false;
    /// <summary>
    /// Reading this can itself create the singleton, since it goes through Instance.
    /// </summary>
    public static bool HasInstance
    {
        get
        {
            if (applicationIsQuitting)
            {
                WelrinorLog.Dbg(typeof(GoldManager) +
                                    " [Welrinor.Singleton] is already destroyed. Returning null. ");
                return false;
            }
            return Instance != null;
        }
    }


    public static GoldManager Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                WelrinorLog.Error(typeof(GoldManager) +
                              " [Welrinor.Singleton] is already destroyed. Returning null. " +
                              "Please check HasInstance first before accessing instance in destructor.");
                return null;
            }

            // Lookup and creation happen under a lock, so concurrent callers see one instance.
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = (GoldManager)FindObjectOfType(typeof(GoldManager));

                    if (_instance == null && !applicationIsQuitting)
                    {
                        // Need to create a new GameObject to attach the singleton to.
                        var singletonObject = new GameObject();
                        _instance = singletonObject.AddComponent<GoldManager>();
                        singletonObject.name = typeof(GoldManager).ToString() + " [Welrinor.Singleton]";
                        WelrinorLog.Dbg(typeof(GoldManager) +
                                        " [Welrinor.Singleton] instance created.");
                        // Make instance persistent.
                        DontDestroyOnLoad(singletonObject);
                    }
                }
                return _instance;
            }
        }
    }

    protected void Awake()
    {
        // A scene copy that arrives after the singleton exists destroys its whole GameObject.
        if (_instance && _instance != this)
        {
            WelrinorLog.Info(typeof(GoldManager) + " [Welrinor.Singleton] Destroying double instance.");
            Destroy(gameObject);
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void OnApplicationQuit()
    {
        WelrinorLog.Dbg(typeof(GoldManager) + " [Welrinor.Singleton] instance is OnApplicationQuit.");
        // AppIsQuiting runs at most once, even if OnApplicationQuit is called again.
        if (!applicationIsQuitting)
        {
            AppIsQuiting();
            applicationIsQuitting = true;
        }
    }

    protected virtual void AppIsQuiting()
    {

    }

    public void Initialize()
    {
        // Passes the starting balance and the storage key to the base class.
        Initialize(AppConfig.StartingGold, "GoldCount");
        Debug.Log("-------" + gameObject.name + " --- Initialize--");

    }

    public void ToParse(WelrinorUser user)
    {
        Debug.Log("---" + gameObject.name + " --- AppIsQuiting--");
        // Copies the current coin count into the user record.
        user.Gold = GetCoins();
    }

    public void FromParse(WelrinorUser user)
    {
        Debug.LogError("----to implement-----");
        // Writes the stored count directly; the in-memory numCoins is not changed here.
        ObscuredPrefs.SetInt(LOCAL_NUM_COINS_KEY, user.Gold);
    }

    protected override void Save()
    {
        // During training, a balance below AppConfig.MIN_TRAINING_COINS is raised to that minimum
        // before saving, so a spend that leaves fewer coins is topped back up.
        if (HelpScreenConfig.Instance.IsTrainingActive() && (int)numCoins < AppConfig.MIN_TRAINING_COINS)
        {
            numCoins = AppConfig.MIN_TRAINING_COINS;
        }
        base.Save();
    }
}

/*
 * Concrete coin store that keeps one persistent instance across scenes and gives BaseCoinManager
 * its starting balance and prefs key. Instance finds an existing component or creates a new
 * GameObject for it, and Awake destroys any second copy. Once the app quits or the kept instance
 * is destroyed, applicationIsQuitting stays set and Instance returns null, so callers check
 * HasInstance first.
 */
using UnityEngine;
using Welrinor;

public class CoinManager : BaseCoinManager
{

    private static CoinManager _instance;
    public static bool HasInstance {
        get {
            if (applicationIsQuitting) {
                return false;
            }
            // HasInstance goes through Instance, so asking can itself find or create the manager.
            return Instance != null;
        }
    }

    public static CoinManager Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                WelrinorLog.Error(typeof(CoinManager) +
                    " [Welrinor.Singleton] is already destroyed. Returning null. Please check HasInstance first before accessing instance in destructor.");
                return null;
            }
            // The lock keeps the find-then-create sequence from running twice for callers that
            // overlap.
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = (CoinManager)FindObjectOfType(typeof(CoinManager));
                }

                if (_instance == null && !applicationIsQuitting)
                {
                    GameObject singleton = new GameObject();
                    _instance = singleton.AddComponent<CoinManager>();
                    singleton.name = typeof(CoinManager).ToString() + " [Welrinor.SingleTon]";

                    DontDestroyOnLoad(singleton);
                }
            }

            return _instance;
        }
    }
    protected void Awake()
    {
        // A destroyed stored instance converts to false, so it does not count as a rival.
        if (_instance && _instance != this) {
            WelrinorLog.Info(name + " : Destroying double instance.");
            Destroy(this.gameObject);
        }
        else {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
            Initialize();
        }
    }

    public void OnDestroy()
    {
        // Destroying the kept instance also counts as quitting, so later Instance calls return
        // null; a double destroyed by Awake leaves it alone.
        if (!applicationIsQuitting && _instance == this)
        {
            AppIsQuiting();
            applicationIsQuitting = true;
        }
    }

    public void OnApplicationQuit()
    {
        if (!applicationIsQuitting)
        {
            AppIsQuiting();
            applicationIsQuitting = true;
        }
    }

    /// <summary>
    /// Hook for subclasses; it runs at most once, before the quitting flag is set.
    /// </summary>
    protected virtual void AppIsQuiting()
    {
    }

    void Initialize()
    {
        // New players start with 10 coins, and the balance is stored under this key.
        Initialize(10, "SampleCoinManagerKey");
    }

    // ******* singleton stuff below this line ********
    private static object _lock = new object();
    private static bool applicationIsQuitting = false;
}

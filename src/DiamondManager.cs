/*
 * Keeps the diamond balance as a singleton that survives scene loads, built on BaseCoinManager.
 * Instance returns the first manager found in the scene, or else creates a new persistent
 * GameObject to hold one. Awake destroys any later duplicate so only one survives. Once
 * OnApplicationQuit sets the static quitting flag, Instance and HasInstance stop returning a
 * manager, which keeps teardown code from creating a new one.
 */
using Welrinor;
using UnityEngine;

public class DiamondManager : BaseCoinManager
{
    private static DiamondManager _instance;
    //Singleton begin
    private static object _lock = new object();
    private static bool applicationIsQuitting = false;
    public static bool HasInstance
    {
        get
        {
            if (applicationIsQuitting)
            {
                WelrinorLog.Dbg(typeof(DiamondManager) + " [Welrinor.Singleton]" + " is already destroyed. Returning null. ");
                return false;
            }
            // This goes through Instance, so it finds or creates a manager. It is false only after
            // quitting has started.
            return (Instance != null);
        }
    }
    public static DiamondManager Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                WelrinorLog.Error(typeof(DiamondManager) + " [Welrinor.Singleton]" + " is already destroyed. Returning null. Please check HasInstance first before accessing instance in destructor.");
                return null;
            }
            // The lock lets the find-or-create step run for one caller at a time, so two callers
            // cannot both create a manager.
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = (DiamondManager)FindObjectOfType(typeof(DiamondManager));
                }
                if (_instance == null && !applicationIsQuitting)
                {
                    var singletonObject = new GameObject();
                    _instance = singletonObject.AddComponent<DiamondManager>();
                    singletonObject.name = typeof(DiamondManager).ToString() + " [Welrinor.Singleton]";
                    WelrinorLog.Dbg(typeof(DiamondManager) + " [Welrinor.Singleton]" + " instance created.");
                    if (!applicationIsQuitting)
                        DontDestroyOnLoad(singletonObject);
                }
            }
            return _instance;
        }
    }

    protected void Awake()
    {
        // Unity's bool conversion treats a destroyed object as false, so a stale reference is
        // replaced rather than causing this object to be destroyed.
        if (_instance && _instance != this)
        {
            WelrinorLog.Info(typeof(DiamondManager) + " [Welrinor.Singleton] Destroying double instance.");
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    //Called twice in some unity versions. also called in editor when in edit and play mode.
    public void OnApplicationQuit()
    {
        WelrinorLog.Dbg(typeof(DiamondManager) + " [Welrinor.Singleton] instance is OnApplicationQuit.");
        if (!applicationIsQuitting)
        {
            AppIsQuiting();
            applicationIsQuitting = true;
        }
    }

    protected virtual void AppIsQuiting()
    {
    }
    //Singleton End

    public void Initialize()
    {
        Initialize(AppConfig.StartingDiamond, "DiamondCount");
    }
}

/*
 * Chooses and shows interstitial, more-apps and rewarded-video ads from Chartboost, Unity Ads and
 * an IAd wrapper in a fixed fallback order. When nothing is ready and the device is online, it
 * logs a Google Analytics NoAd event. Canvas groups registered through AddCanvasGroup lose input
 * while ShowingAd is in effect, and adBackground is shown. DismissedAd undoes this and is reached
 * either on app resume or by a 30-second Invoke fallback.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine;
using Welrinor;

public class AdvManager : WelrinorSingletonSafe<AdvManager>
{
    public GameObject adBackground;
    public GameObject chartboost;
    public bool test;
    /// <summary>
    /// Awake sets this true regardless of the inspector value, so the Chartboost branches below run
    /// unless it is changed later at runtime.
    /// </summary>
    public bool CBInited = true;

    new private void Awake ()
    {
		base.Awake ();
		CBInited = true;
		chartboost.SetActive (CBInited);
	}

    private List<CanvasGroup> runtimeGameCanvasList = new List<CanvasGroup>();

    public void AddCanvasGroup (CanvasGroup cg)
    {
		if (cg != null && !runtimeGameCanvasList.Contains (cg))
		{
			runtimeGameCanvasList.Add (cg);
		}
	}

    public void RemoveCanvasGroup (CanvasGroup cg)
    {
		if (cg != null && runtimeGameCanvasList.Contains (cg))
		{
			// Input is restored before removal because DismissedAd only unlocks groups still in
			// the list, so a group removed during an ad would otherwise stay locked.
			cg.interactable = true;
			cg.blocksRaycasts = true;
			runtimeGameCanvasList.Remove (cg);
		}
	}

    private bool isAdVisible = false;

    // After AD showing
    private void OnApplicationPause (bool value)
    {
		// Unity passes false on resume, and isAdVisible limits this to resumes that follow
		// ShowingAd.
		if (value == false && isAdVisible)
		{
			DismissedAd ();
		}
	}

    public void ShowingAd ()
    {
		WelrinorLog.Info ("Hiding the game");
		isAdVisible = true;
		WelrinorEscape.Instance.Disable ();
		foreach (var cg in runtimeGameCanvasList)
		{
			if (cg != null)
			{
				cg.interactable = false;
				cg.blocksRaycasts = false;
			}
		}
		if (adBackground != null)
		{
			adBackground.SetActive (true);
		}
		// Call afterSomeTime function for safe guard if for some reason unity ads do not give call back
		Invoke ("DismissedAd", 30);
	}

    public void DismissedAd ()
    {
		WelrinorLog.Info ("Showing the game");
		// Stops the pending 30-second fallback so it can't fire again after a real dismissal.
		CancelInvoke ("DismissedAd");
		
		isAdVisible = false;
		WelrinorEscape.Instance.Enable ();
		foreach (var cg in runtimeGameCanvasList)
		{
			if (cg != null)
			{
				cg.interactable = true;
				cg.blocksRaycasts = true;
			}
		}
		if (adBackground != null)
		{
			adBackground.SetActive (false);
		}
	}

    public bool IsPremiumUser ()
    {
		// Both interstitial overloads reach this check first; it asks the in-app purchase manager
		// whether the product id below is purchased.
		return SA_Singleton<UM_InAppPurchaseManager>.instance.IsProductPurchased ("meltalia.removeads");
	}

    public void ShowInterstitial (float delay)
    {
		// The lambda calls the bool overload with skipChartboost false, so Chartboost is tried
		// first.
		LeanTween.delayedCall (delay, () =>
			{
				ShowInterstitial ();
			}
		);
	}

    public void ShowInterstitial (bool skipChartboost = false)
    {
		WelrinorLog.Info ("ShowInterstitial");
		if (IsPremiumUser ())
		{
			return;
		}
		// The order is Chartboost if it has a cached interstitial, else Unity Ads, else IAd, each
		// only when ready; using a fallback also requests a Chartboost cache so a later call may
		// find one.
		if (CBInited && !skipChartboost)
		{
			if (ChartboostSDK.Chartboost.hasInterstitial (ChartboostSDK.CBLocation.Default))
			{
				ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
			}
			else if (UnityAdsState.Instance.IsInterstitialReady ())
			{
				ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
				UnityAdsState.Instance.ShowInterstitial ();
			}
			else if (IAdState.Instance.IsInterstitialReady ())
			{
				ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
				IAdState.Instance.ShowInterstitial ();
			}
			else if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				// If nothing is ready but the device is online, a NoAd hit is logged with value 1
				// on carrier data and 0 otherwise; offline, nothing is shown or logged.
				ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
				GoogleAnalytics.Client.SendEventHit (
					AnalyticsStrings.CATEGORY,
					AnalyticsStrings.Interstitial,
					AnalyticsStrings.AdNotAvailable,
					(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) ? 1 : 0
				);
			}
		}
		else if (UnityAdsState.Instance.IsInterstitialReady ())
		{
			// When Chartboost is off or skipped, Unity Ads is used if ready; otherwise IAd is
			// asked to show with no readiness check.
			UnityAdsState.Instance.ShowInterstitial ();
		}
		else
		{
			IAdState.Instance.ShowInterstitial ();
		}
	}

    /// <summary>
    /// Category, action and label strings for Google Analytics event hits.
    /// </summary>
    public class AnalyticsStrings
	{
		public const string CATEGORY = "Advertisement";
		public const string Interstitial = "Interstitial";
		public const string Video = "Video";
		public const string MoreApps = "MoreApps";
		public const string InPlay = "InPlay";
		
		public const string Chartboost = "Chartboost";
		public const string Upsight = "Upsight";
		public const string UnityAds = "UnityAds";
		
		public const string AdNotAvailable = "NoAd";
		public const string InstallReceive = "InstallReceive";
		public const string InPlayClick = "InPlayClick";
		public const string MoreAppsOpen = "MoreAppsOpen";
		public const string MoreAppsClick = "MoreAppsClick";
		public const string Click = "Click";
		public const string Show = "Show";
		public const string Completed = "Complete";
		public const string Skipped = "Skipped";
	}

    public void ShowMoreApps ()
    {
		bool isShown = false;
		if (CBInited)
		{
			if (ChartboostSDK.Chartboost.hasMoreApps (ChartboostSDK.CBLocation.Default))
			{
				isShown = true;
				ChartboostSDK.Chartboost.showMoreApps (ChartboostSDK.CBLocation.Default);
			}
			else if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				GoogleAnalytics.Client.SendEventHit (
					AnalyticsStrings.CATEGORY,
					AnalyticsStrings.MoreApps,
					AnalyticsStrings.AdNotAvailable,
					(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) ? 1 : 0
				);
			}
		}
		// Falls back to an interstitial when CBInited is false or Chartboost had no more-apps
		// page, and that path applies the premium check.
		if (!isShown)
		{
			ShowInterstitial (false);
		}
	}

	#region Rewarded/Video Ads

    /// <summary>
    /// rewardPlayer is handed to the provider wrapper that shows the video; when none is ready, it
    /// is never called. No premium check is made here.
    /// </summary>
    public void ShowRewardedVideo (System.Action rewardPlayer = null)
    {
		WelrinorLog.Info ("--ShowRewardedVideo--:");
		if (CBInited)
		{
			if (ChartboostSDK.Chartboost.hasRewardedVideo (ChartboostSDK.CBLocation.Default))
			{
				ChartboostState.Instance.ShowRewardedVideo (rewardPlayer);
			}
			else if (UnityAdsState.Instance.IsRewardedVideoReady ())
			{
				ChartboostSDK.Chartboost.cacheRewardedVideo (ChartboostSDK.CBLocation.Default);
				UnityAdsState.Instance.ShowRewardedVideo (rewardPlayer);
			}
			else if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				ChartboostSDK.Chartboost.cacheRewardedVideo (ChartboostSDK.CBLocation.Default);
				GoogleAnalytics.Client.SendEventHit (
					AnalyticsStrings.CATEGORY,
					AnalyticsStrings.Video,
					AnalyticsStrings.AdNotAvailable,
					(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) ? 1 : 0
				);
			}
		}
		else
		{
			// Without Chartboost, Unity Ads is asked directly, with no readiness check.
			UnityAdsState.Instance.ShowRewardedVideo (rewardPlayer);
		}
	}

	#endregion

    void OnGUI ()
    {
		// Debug panel, shown only when test is set on a mobile platform: a CBInited label and five
		// 200x100 buttons at x 300, spaced 150 apart from y 20 (20, 170, 320, 470, 620).
		if (test)
		{
			if (Application.isMobilePlatform)
			{
				GUI.Label (new Rect (10, 10, 300, 100), CBInited.ToString ());
				int w = 200;
				int h = 100;
				int x = 300;
				int y = 20;
				int yOffset = 150;
				
				if (GUI.Button (new Rect (x, y, w, h), "chartboost inter") && CBInited)
				{
					ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
				}
				else if (GUI.Button (new Rect (x, y + yOffset, w, h), "unity inter"))
				{
					UnityAdsState.Instance.ShowInterstitial ();
				}
				else if (GUI.Button (new Rect (x, y + yOffset * 2, w, h), "unity video"))
				{
					UnityAdsState.Instance.ShowRewardedVideo ();
				}
				else if (GUI.Button (new Rect (x, y + yOffset * 3, w, h), "chartboost video") && CBInited)
				{
					ChartboostSDK.Chartboost.showRewardedVideo (ChartboostSDK.CBLocation.Default);
				}
				else if (GUI.Button (new Rect (x, y + yOffset * 4, w, h), "Iad") && Application.platform == RuntimePlatform.IPhonePlayer)
				{
					IAdState.Instance.ShowInterstitial ();
				}
			}
		}
	}
}

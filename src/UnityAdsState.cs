/*
 * Drives Unity Ads for two zones, one for interstitials and one for rewarded videos. Start
 * initialises the SDK only on supported platforms, with verbose logging in test mode. Each Show
 * method checks readiness, tells AdvManager an ad is showing, and tells it the ad was dismissed in
 * the result callback, whatever the result.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Welrinor;

public class UnityAdsState : WelrinorSingletonSafe<UnityAdsState>
{
	public const string INTERSTITIAL_ZONE = "defaultVideoAndPictureZone";
	public const string REWARDED_VIDEO_ZONE = "rewardedVideoZone";
	public bool testMode;

	private void Start()
	{
		if (Advertisement.isSupported) {
			if (testMode)
				Advertisement.debugLevel = Advertisement.DebugLevel.DEBUG;
			else
				Advertisement.debugLevel = Advertisement.DebugLevel.ERROR;
			Advertisement.allowPrecache = true;
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", testMode);
		} else {
			WelrinorLog.Warn ("UnityAds: Platform not supported");
		}
	}

	public bool IsInterstitialReady() {
		return Advertisement.isSupported && Advertisement.isReady(INTERSTITIAL_ZONE);
	}

	public bool IsRewardedVideoReady() {
		return Advertisement.isSupported && Advertisement.isReady(REWARDED_VIDEO_ZONE);
	}

	public void ShowInterstitial() {
		// When the ad is not ready, the method returns before AdvManager is notified, so ShowingAd
		// is only called when a DismissedAd will follow.
		if (!IsInterstitialReady ()) {
			WelrinorLog.Info ("["+Advertisement.isSupported+"] Unity Interstitial is not ready : " + Advertisement.isReady (INTERSTITIAL_ZONE));
			return;
		}

		AdvManager.Instance.ShowingAd();		
		// With pause set to false, Unity Ads does not pause the game while the ad shows.
		Advertisement.Show(INTERSTITIAL_ZONE, new ShowOptions { 
			pause = false, 
			resultCallback = (ShowResult result) => { 
				WelrinorLog.Info ("UnityAdsState.ShowAdvertisement: Result: "+result.ToString());
				AdvManager.Instance.DismissedAd();
			}});
		
		WelrinorLog.Dbg ("UnityAdsState.ShowAdvertisement: Hiding Game: ");
	}

	public void ShowRewardedVideo(Action reward = null) {
		if (!IsRewardedVideoReady ()) {
			WelrinorLog.Info ("["+Advertisement.isSupported+"] Unity Rewarded video is not ready: " + Advertisement.isReady (REWARDED_VIDEO_ZONE));
			return;
		}

		AdvManager.Instance.ShowingAd();		
		Advertisement.Show(REWARDED_VIDEO_ZONE, new ShowOptions { 
			pause = false, 
			resultCallback = (ShowResult result) => { 
				WelrinorLog.Info ("UnityAdsState.ShowAdvertisement: Result: "+result.ToString());
				AdvManager.Instance.DismissedAd();
				// The analytics hit and the reward only happen on Finished; a skipped video gives
				// nothing, and a failed one is only logged.
				if (result == ShowResult.Finished) {
					GoogleAnalytics.Client.SendEventHit ("Advertisement", "Video", "UnityAds");
					if (reward != null)
						reward ();
				} else if (result == ShowResult.Failed) {
					WelrinorLog.Warn (gameObject.name+" Unity Ads failed to display: " + result.ToString());
				}				
			}});
		
		WelrinorLog.Dbg ("UnityAdsState.ShowAdvertisement: Hiding Game: ");
	}
}

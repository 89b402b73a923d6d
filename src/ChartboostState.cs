/*
 * Wraps the Chartboost SDK as a singleton. On Start, if AdvManager reports Chartboost initialised,
 * it turns off SDK logging, enables auto-caching and caches an interstitial, a rewarded video and
 * a more-apps unit. OnEnable and OnDisable attach and detach the same set of SDK event handlers,
 * also only when initialised. ShowRewardedVideo keeps the caller's callback, and the completion
 * handler sends an analytics hit and runs that callback once. Display events for interstitials and
 * more-apps also send analytics hits; the other handlers either return true from the shouldDisplay
 * checks or do nothing.
 */
using System;
using ChartboostSDK;
using Welrinor;

/// <summary>
/// Chartboost State.
/// </summary>
public class ChartboostState : WelrinorSingletonSafe<ChartboostState>
{
	/// <summary>
	/// Only one pending reward callback is kept, so a second ShowRewardedVideo before completion
	/// replaces the first.
	/// </summary>
	private Action toReward;

	private void Start()
	{
		// Every SDK call in this class is gated on CBInited, so without it the component does
		// nothing.
		if (AdvManager.Instance.CBInited) {
			WelrinorLog.Info ("Initializing chartboost");
			CBSettings.enableLogging (false);
			Chartboost.setAutoCacheAds (true);
			CacheAd ();
		} 
	}

	public void CacheAd() {
		// Nothing is cached for premium users.
		if (AdvManager.Instance.CBInited && !AdvManager.Instance.IsPremiumUser()) {
			Chartboost.cacheInterstitial (CBLocation.Default);
			Chartboost.cacheRewardedVideo (CBLocation.Default);
			Chartboost.cacheMoreApps (CBLocation.Default);
		}

	}

	public void ShowRewardedVideo(Action toReward) {
		// The callback is stored before the show call, so it is in place when the completion event
		// arrives.
		this.toReward = toReward;
		if (AdvManager.Instance.CBInited) {
			Chartboost.showRewardedVideo (CBLocation.Default);
		}
	}
		
	private void RewardedVideoCompleted() {
		// The callback is cleared after it runs, so one completion pays out once; a completion
		// with no pending callback does nothing.
		if (toReward != null) {
			toReward ();
			toReward = null;
		}
	}
    
	private void OnEnable() {
		// OnDisable uses the same CBInited check, so each -= matches a += as long as CBInited does
		// not change between enable and disable.
		if (AdvManager.Instance.CBInited) {
			
			Chartboost.didFailToLoadInterstitial +=    didFailToLoadInterstitial;
			Chartboost.didDismissInterstitial +=       didDismissInterstitial;
			Chartboost.didCloseInterstitial +=         didCloseInterstitial;
			Chartboost.didClickInterstitial +=         didClickInterstitial;
			Chartboost.didCacheInterstitial +=         didCacheInterstitial;
			// The shouldDisplay handlers return true, so the SDK is never told to hold back an ad
			// of any type.
			Chartboost.shouldDisplayInterstitial +=    shouldDisplayInterstitial;
			Chartboost.didDisplayInterstitial +=    didDisplayInterstitial;

			Chartboost.didFailToLoadRewardedVideo +=   didFailToLoadRewardedVideo;
			Chartboost.didDismissRewardedVideo +=      didDismissRewardedVideo;
			Chartboost.didCloseRewardedVideo +=       	didCloseRewardedVideo;
			Chartboost.didClickRewardedVideo +=       	didClickRewardedVideo;
			Chartboost.didCacheRewardedVideo +=       	didCacheRewardedVideo;
			Chartboost.shouldDisplayRewardedVideo +=     shouldDisplayRewardedVideo;
			Chartboost.didCompleteRewardedVideo +=       didCompleteRewardedVideo;
			Chartboost.didDisplayRewardedVideo +=    didDisplayRewardedVideo;

			Chartboost.didFailToLoadMoreApps +=        didFailToLoadMoreApps;
			Chartboost.didDismissMoreApps +=           didDismissMoreApps;
			Chartboost.didCloseMoreApps +=             didCloseMoreApps;
			Chartboost.didClickMoreApps +=             didClickMoreApps;
			Chartboost.didCacheMoreApps +=             didCacheMoreApps;
			Chartboost.shouldDisplayMoreApps +=        shouldDisplayMoreApps;
			Chartboost.didDisplayMoreApps +=    didDisplayMoreApps;
		}
	}


	private void OnDisable() {
		if (AdvManager.Instance.CBInited) {
			Chartboost.didFailToLoadInterstitial       -=    didFailToLoadInterstitial;
			Chartboost.didDismissInterstitial          -=    didDismissInterstitial;
			Chartboost.didCloseInterstitial            -=    didCloseInterstitial;
			Chartboost.didClickInterstitial            -=    didClickInterstitial;
			Chartboost.didCacheInterstitial            -=    didCacheInterstitial;
			Chartboost.shouldDisplayInterstitial       -=    shouldDisplayInterstitial;
			Chartboost.didDisplayInterstitial       -=    didDisplayInterstitial;

			Chartboost.didFailToLoadRewardedVideo      -=    didFailToLoadRewardedVideo;
			Chartboost.didDismissRewardedVideo         -=    didDismissRewardedVideo;
			Chartboost.didCloseRewardedVideo           -=    didCloseRewardedVideo;
			Chartboost.didClickRewardedVideo           -=    didClickRewardedVideo;
			Chartboost.didCacheRewardedVideo           -=    didCacheRewardedVideo;
			Chartboost.shouldDisplayRewardedVideo      -=    shouldDisplayRewardedVideo;
			Chartboost.didCompleteRewardedVideo        -=    didCompleteRewardedVideo;
			Chartboost.didDisplayRewardedVideo         -=    didDisplayRewardedVideo;

			Chartboost.didFailToLoadMoreApps           -=    didFailToLoadMoreApps;
			Chartboost.didDismissMoreApps              -=    didDismissMoreApps;
			Chartboost.didCloseMoreApps                -=    didCloseMoreApps;
			Chartboost.didClickMoreApps                -=    didClickMoreApps;
			Chartboost.didCacheMoreApps                -=    didCacheMoreApps;
			Chartboost.shouldDisplayMoreApps           -=    shouldDisplayMoreApps;
			Chartboost.didDisplayMoreApps       -=    didDisplayMoreApps;
		}
	}

	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) {
	}

	void didDismissInterstitial(CBLocation location) {
	}

	/// <summary>
	/// This is triggered when the user closes an interstitial.
	/// </summary>
	/// <param name="location">Location.</param>
	void didCloseInterstitial(CBLocation location) {
	}
	void didClickInterstitial(CBLocation location) {}
	void didCacheInterstitial(CBLocation location) {}
	bool shouldDisplayInterstitial(CBLocation location) { return true; }
	void didDisplayInterstitial(CBLocation location) {
		// Analytics hits use category "Advertisement", an action naming the ad type and the label
		// "Chartboost".
		GoogleAnalytics.Client.SendEventHit ("Advertisement", "Interstitial", "Chartboost");
	}

	void didFailToLoadMoreApps(CBLocation location, CBImpressionError error) {}
	void didDismissMoreApps(CBLocation location)                           {}
	void didCloseMoreApps(CBLocation location)                             {}
	void didClickMoreApps(CBLocation location)                             {}
	void didCacheMoreApps(CBLocation location)                             {}
	bool shouldDisplayMoreApps(CBLocation location)                        { return true; }
	void didDisplayMoreApps(CBLocation location) {
		GoogleAnalytics.Client.SendEventHit ("Advertisement", "MoreApps", "Chartboost");
	}

	void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error) {}
	void didDismissRewardedVideo(CBLocation location)                             {}
	void didCloseRewardedVideo(CBLocation location)                               {}
	void didClickRewardedVideo(CBLocation location)                               {}
	void didCacheRewardedVideo(CBLocation location)                               {}
	bool shouldDisplayRewardedVideo(CBLocation location)                          { return true; }
	/// <summary>
	/// The SDK's reward amount is ignored, and the in-game reward comes only from the stored
	/// callback.
	/// </summary>
	void didCompleteRewardedVideo(CBLocation location, int reward)                {
		GoogleAnalytics.Client.SendEventHit ("Advertisement", "Video", "Chartboost");
		RewardedVideoCompleted ();
	}
	void didDisplayRewardedVideo(CBLocation location)     {}

}

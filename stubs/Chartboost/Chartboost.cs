// Stand-in for the Chartboost SDK (ChartboostSDK): an ad is always ready and is "shown" at once, raising display, close and, for a rewarded video, complete.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public enum CBImpressionError { Internal, NoAdFound }

	public static class CBSettings
	{
		public static void enableLogging(bool enabled) { }
	}

	public static class Chartboost
	{
#pragma warning disable CS0067 // no ad fails, is cached, clicked or dismissed here
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadRewardedVideo, didFailToLoadMoreApps;
		public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial, didDisplayInterstitial;
		public static event Action<CBLocation> didDismissRewardedVideo, didCloseRewardedVideo, didClickRewardedVideo, didCacheRewardedVideo, didDisplayRewardedVideo;
		public static event Action<CBLocation> didDismissMoreApps, didCloseMoreApps, didClickMoreApps, didCacheMoreApps, didDisplayMoreApps;
		public static event Func<CBLocation, bool> shouldDisplayInterstitial, shouldDisplayRewardedVideo, shouldDisplayMoreApps;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
#pragma warning restore CS0067

		public static void setAutoCacheAds(bool autoCache) { }
		public static void cacheInterstitial(CBLocation location) { }
		public static void cacheRewardedVideo(CBLocation location) { }
		public static void cacheMoreApps(CBLocation location) { }
		public static bool hasInterstitial(CBLocation location) { return true; }
		public static bool hasRewardedVideo(CBLocation location) { return true; }
		public static bool hasMoreApps(CBLocation location) { return true; }

		public static void showInterstitial(CBLocation location)
		{
			Show("interstitial", location, shouldDisplayInterstitial, didDisplayInterstitial, didCloseInterstitial);
		}

		public static void showMoreApps(CBLocation location)
		{
			Show("more apps", location, shouldDisplayMoreApps, didDisplayMoreApps, didCloseMoreApps);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			// The reward handed to didCompleteRewardedVideo is always 0 here, where the SDK passes
			// the reward amount of the ad.
			if (Show("rewarded video", location, shouldDisplayRewardedVideo, didDisplayRewardedVideo, didCloseRewardedVideo) && didCompleteRewardedVideo != null)
				didCompleteRewardedVideo(location, 0);
		}

		public static void trackInAppGooglePlayPurchaseEvent(string title, string description, string price, string currency, string productId, string purchaseData, string signature)
		{
			// Only prints the purchase, where the SDK sends it to Chartboost's tracking.
			Console.WriteLine("Chartboost: track purchase " + productId + " " + price + " " + currency);
		}

		// A handler of shouldDisplay answering false keeps the ad from showing.
		static bool Show(string kind, CBLocation location, Func<CBLocation, bool> shouldDisplay, Action<CBLocation> display, Action<CBLocation> close)
		{
			if (shouldDisplay != null && !shouldDisplay(location))
				return false;
			Console.WriteLine("Chartboost: " + kind + " shown at " + location);
			if (display != null)
				display(location);
			if (close != null)
				close(location);
			return true;
		}
	}
}

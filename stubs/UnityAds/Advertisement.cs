// Stand-in for Unity Ads (UnityEngine.Advertisements): every zone is ready and an ad is "shown" at once, finishing.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public enum DebugLevel { ERROR, DEBUG }

		public static bool isSupported { get { return true; } }
		public static DebugLevel debugLevel { get; set; }
		public static bool allowPrecache { get; set; }

		public static void Initialize(string gameId, bool testMode) { }

		public static bool isReady(string zoneId) { return true; }

		public static void Show(string zoneId, ShowOptions options)
		{
			Console.WriteLine("UnityAds: ad shown in zone " + zoneId);
			if (options != null && options.resultCallback != null)
				options.resultCallback(ShowResult.Finished);
		}
	}
}

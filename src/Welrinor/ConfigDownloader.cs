/*
 * Fetches a JSON config at most once per REFRESH_HOURS, keeps the raw text in PlayerPrefs and
 * copies selected values into the static Config classes. Start applies any cached text first, then
 * stops if the last save is still fresh. Otherwise it subscribes to DownloadText and starts a
 * download. The handler unsubscribes itself, applies the text and stores the text with a UTC
 * timestamp. RefreshConfig raises ConfigDownloaded synchronously, so listeners must subscribe
 * before Start to hear about the cached config.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJSON;
using Welrinor;

namespace Welrinor
{
	public class ConfigDownloader : WelrinorSingleton<ConfigDownloader>
	{
		#region Public Fields

		/// <summary>
		/// When true, RefreshConfig decrypts the text before parsing it. The stored text is kept as
		/// it was received, so it is decrypted again on each launch.
		/// </summary>
		public bool isEncrypted = false;
		public string url = "https://s3.amazonaws.com/config-bucket.example/ref/unity/text/config.txt";

		public string testUrl = "https://s3.amazonaws.com/config-bucket.example/ref/unity/text/test/config.txt";

		public bool downloadInEditor = true;
		/// <summary>
		/// Chooses testUrl over url in Start.
		/// </summary>
		public bool isTest = true;

		#endregion
		
		#region Private Fields
		/// <summary>
		/// PlayerPrefs key that holds the raw config text exactly as it was received.
		/// </summary>
		public const string PLAYER_PREFS_CONFIG_KEY = "Config";

		private const string CONFIG_SAVE_DATE = "ConfigDate";
		/// <summary>
		/// Example: a save 10 hours old gives 10 &lt; 24, so the download is skipped.
		/// </summary>
		private const double REFRESH_HOURS = 24;
		
		#endregion

		#region Unity Methods
		void Start()
		{
			if (PlayerPrefs.HasKey(PLAYER_PREFS_CONFIG_KEY))
			{
				WelrinorLog.Info("Reading from prefab config locally..");
				// Applying the cached copy first means Config holds the last known values even
				// when no download follows.
				RefreshConfig(PlayerPrefs.GetString(PLAYER_PREFS_CONFIG_KEY));
			}
			if (WelrinorPlayerPrefs.HasKey(CONFIG_SAVE_DATE))
			{
				// If the date key is missing the check is skipped and a download starts. GetDate's
				// MinValue default only applies if the key vanishes between the two calls.
				if (DateTime.UtcNow.Subtract(WelrinorPlayerPrefs.GetDate(CONFIG_SAVE_DATE, DateTime.MinValue)).TotalHours < REFRESH_HOURS)
				{
					WelrinorLog.Info("Too early: Not downloading config");
					return;
				}
			}
			
			
			string downloadUrl = isTest ? testUrl : url;
			if (!String.IsNullOrEmpty(downloadUrl))
			{
				WelrinorLog.Dbg("Downloading text file : " + downloadUrl);
				DownloadText.Instance.TextDownloaded += HandleTextDownloaded;
				DownloadText.Instance.Download(downloadUrl);
			}
			else
			{
				WelrinorLog.Error("DownloadText. Download: url is empty");
			}
		}
		#endregion
		
		#region Private Methods
		private void HandleTextDownloaded(string text)
		{
			// Unsubscribes only if the DownloadText instance still exists.
			if (DownloadText.HasInstance)
			{
				DownloadText.Instance.TextDownloaded -= HandleTextDownloaded;
			}
			
			WelrinorLog.Dbg("Saving prefab config locally..");
			RefreshConfig(text);
			// The text and timestamp are saved whether or not RefreshConfig applied anything.
			PlayerPrefs.SetString(PLAYER_PREFS_CONFIG_KEY, text);
			WelrinorPlayerPrefs.SetDate(CONFIG_SAVE_DATE, DateTime.UtcNow);
		}
 		
		private void RefreshConfig(string text)
		{
			if (isEncrypted)
			{
				text = WelrinorCrypter.Decrypt(text);
				WelrinorLog.Dbg("Decrypted Text: " + text);
			}
			
			WelrinorLog.Dbg("Downloaded Text = " + text);
			
			// If parsing fails or the root "config" object is missing, the method returns without
			// touching Config or raising the event.
			JSONNode rootNode = SimpleJSON.JSON.Parse(text);
			if (rootNode == null)
			{
				return;
			}
			JSONNode configNode = rootNode[ConfigKeys.ROOT];
			if (configNode == null)
			{
				return;
			}
		
 		
			int version = configNode[ConfigKeys.Version].AsInt;

			// Example: the cached config sets Version to 3 at startup, and a download that also
			// has version 3 then returns here without firing the event. Version 0 never matches,
			// so such a config is applied every time.
			if (version != 0 && version.Equals(Config.Version)) //if version is set and is same as current, Dont fire ConfigDownloaded event again.
			{
				WelrinorLog.Info("Not firing as this config is already loaded.");
				return;
			}

			WelrinorLog.Info("version = " + version);
 		
			// Version is recorded before the sections are applied.
			Config.Version = version;

 		
			//Advertisement
			SetAdvertisement(configNode);

			//Bundls
			SetBundles(configNode);
 
			// The event is raised only when it has subscribers.
			if (ConfigDownloaded != null)
			{
				WelrinorLog.Dbg("Config = " + Config.PrintString());
				ConfigDownloaded();
			}
		}

		/// <summary>
		/// Updates the flag only when the key is present with a non-empty value.
		/// </summary>
		private void SetSocial(JSONNode config)
		{
			if (!String.IsNullOrEmpty(config[ConfigKeys.Social.FB_POST_PHOTO_ENABLED]))
			{
				Config.Social.FB_POST_PHOTO_ENABLED = config[ConfigKeys.Social.FB_POST_PHOTO_ENABLED].AsBool;
			}
		}
		
		private void SetNotifications(JSONNode config)
		{
 			// Each AsInt read overwrites its field, even for a key that is absent from the node.
 			JSONNode notification = config[ConfigKeys.Notifications.ROOT];
			if (notification == null)
			{
				return;
			}
			Config.Notifications.MorningTime = notification[ConfigKeys.Notifications.morning].AsInt;
			Config.Notifications.EveningTime = notification[ConfigKeys.Notifications.evening].AsInt;
			Config.Notifications.Duration = notification[ConfigKeys.Notifications.duration].AsInt;
		}
		
		private void SetAdvertisement(JSONNode config)
		{
			JSONNode advertisement = config[ConfigKeys.Advertisement.ROOT];
			if (advertisement == null)
			{
				return;
			}
			
			string platform;
			
				// Only the Android branch of the advertisement settings is read.
				platform = ConfigKeys.Advertisement.ANDROID;

			JSONNode interstitial = advertisement[ConfigKeys.Advertisement.INTERSTITIAL];
			if (interstitial != null)
			{
				if (interstitial[platform] != null)
				{
					JSONNode interstitialObj = interstitial[platform];
					// Threshold is a class, so SetThreshold changes the shared static instances in
					// place.
					SetThreshold(interstitialObj[ConfigKeys.Advertisement.OPEN], Config.Advertisements.INTERSTITIAL_THRESHOLD.OPEN);
					SetThreshold(interstitialObj[ConfigKeys.Advertisement.SCREENSHOT], Config.Advertisements.INTERSTITIAL_THRESHOLD.SCREENSHOT);
					SetThreshold(interstitialObj[ConfigKeys.Advertisement.LOTTERY], Config.Advertisements.INTERSTITIAL_THRESHOLD.LOTTERY);
					SetThreshold(interstitialObj[ConfigKeys.Advertisement.CELEBRITY], Config.Advertisements.INTERSTITIAL_THRESHOLD.CELEBRITY);
				}
			}
			
		}
		
		private void SetThreshold(string stringValue, Config.Advertisements.Threshold result)
		{
			if (String.IsNullOrEmpty(stringValue))
			{
				return;
			}
			
			// Expects "minSession,minPhotoClicked,percentProbability", for example "5,10,100".
			// Empty parts are dropped, so "3,,50" gives two parts and changes nothing. A part that
			// fails to parse keeps its old value.
			string[] arr = stringValue.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			if (arr.Length == 3)
			{
 				int resultInt = 0;
				if (int.TryParse(arr[0], out resultInt))
					result.minSession = resultInt;
				if (int.TryParse(arr[1], out resultInt))
					result.minPhotoClicked = resultInt;
				if (int.TryParse(arr[2], out resultInt))
					result.percentProbability = resultInt;
			}
		}

		private void SetBundles(JSONNode config)
		{
			JSONNode bundles = config[ConfigKeys.Bundles.ROOT];
			if (bundles == null)
			{
				return;
			}
			string platform = ConfigKeys.Bundles.ANDROID;

			if (platform == "dummy")
			{
				return;
			}
			JSONNode platformNode = bundles[platform];

			string densityType = ConfigKeys.Bundles.SD;

			// Only the SD list is loaded.
			JSONArray bundlesList = platformNode[densityType].AsArray;

			// If the list is missing or empty, the previous BundlesToLoad stays in place.
			if (bundlesList == null || bundlesList.Count == 0)
			{
				WelrinorLog.Error("bundlesList is null : " + platform + " : " + densityType);
				return;
			}
			// The list is replaced as a whole, not merged with the earlier entries.
			Config.Bundles.BundlesToLoad = new List<Config.Bundles.BundleInfo>();
			for (int x = 0; x < bundlesList.Count; x++) //iterate all bundles, inside each platform/sd folder
			{
				JSONNode bundle = bundlesList[x];
				Config.Bundles.BundlesToLoad.Add(new Config.Bundles.BundleInfo()
				                                 {
					Path	= bundle[ConfigKeys.Bundles.PATH],
					Version	= bundle[ConfigKeys.Bundles.VERSION]
				});
			}
		}
		
		#endregion

		#region Nested
		public class Config
		{
			/// <summary>
			/// Version of the config last applied. 0 means none has been applied.
			/// </summary>
			public static int Version = 0;
			public static string PrintString()
			{
				return String.Format("[Config: Version: {0}, Facebook: {1}, Advertisements: {2}, Notifications: {3}, Bundles:{4} ]",
				                     Version,
				                     Social.PrintString(),
				                     Advertisements.PrintString(),
				                     Notifications.PrintString(),
				                     Bundles.PrintString());
			}

			public class Setting
			{
				/// <summary>
				/// This downloader never writes these settings.
				/// </summary>
				public static int RATE_ME_DELAY	= 15;
				public static bool CAN_AWARD_RATE = true;
				public static bool CAN_SHOW_AWARD_RATE = true;
			}
			public class Social
			{
				public static bool FB_POST_PHOTO_ENABLED = false;
				public static string PrintString()
				{
					return String.Format("[Social: FB_POST_PHOTO_ENABLED:{0}]",
					                     FB_POST_PHOTO_ENABLED);
				}
			}
			public class Advertisements
			{
			
				public static bool CanShowInterstitial(Threshold threshold)
				{
					// Both counters must reach their minimums before the percentage roll happens.
					// For LOTTERY that means 3 sessions and 5 levels played, then a weight of 50.
					if (LocalAnalytics.Instance.GetAppSessionCount() >= threshold.minSession && LocalAnalytics.Instance.GetAppNumTimesLevelPlayed() >= threshold.minPhotoClicked)
					{
						return WelrinorRandom.getRandomWeightageBool(threshold.percentProbability);				
					}
					return false;
				}
	
				public static string PrintString()
				{
					return String.Format("[Advertisements: INTERSTITIAL_THRESHOLD:{0}]",
					                     INTERSTITIAL_THRESHOLD.PrintString());
				}

				public class Threshold
				{
					public int minSession;
					public int minPhotoClicked;
					public int percentProbability;

					public override string ToString()
					{
						return string.Format("[Threshold] minSession:{0}, minPhotoClicked:{1}, percentProbability:{2} ",
						                     minSession,
						                     minPhotoClicked,
						                     percentProbability);
					}
				}
				
				public class INTERSTITIAL_THRESHOLD
				{
					/// <summary>
					/// Defaults, which stay in effect until a config overwrites them through
					/// SetThreshold.
					/// </summary>
					public static Threshold OPEN 		= new Threshold{minSession 		= 5,	minPhotoClicked 	= 10,	percentProbability 	= 100	};
					public static Threshold SCREENSHOT	= new Threshold{minSession 		= 0, 	minPhotoClicked		= 0, 	percentProbability 	= 100	};
					public static Threshold LOTTERY 	= new Threshold{minSession 		= 3, 	minPhotoClicked		= 5, 	percentProbability 	= 50 	};
					public static Threshold CELEBRITY 	= new Threshold{minSession 		= 10, 	minPhotoClicked		= 20, 	percentProbability 	= 50 	};
					
					public static string PrintString()
					{
						return String.Format("[INTERSTITIAL_THRESHOLD: APP_OPEN: {0}, SCREENSHOT_COMPLETED:{1},LOTTERY_BONUS_COMPLETED:{2}, CELEBRITY_ADDED:{3}]",
						                     OPEN, SCREENSHOT, LOTTERY, CELEBRITY);
					}
				}
			}
			
			public class Notifications
			{
				/// <summary>
				/// Defaults, which SetNotifications overwrites.
				/// </summary>
				public static int MorningTime 	= 8;
				public static int EveningTime 	= 19;
				public static int Duration 		= 48;
				public static string PrintString()
				{
					return String.Format("[Notifications: MorningTime:{0}, EveningTime:{1}, Duration:{2}]",
					                     MorningTime,
					                     EveningTime,
					                     Duration);
				}
			}
			
			public class Bundles
			{
				
				/// <summary>
				/// Null until a config with a non-empty bundle list has been applied.
				/// </summary>
				public static List<BundleInfo> BundlesToLoad = null;
				public static string PrintString()
				{
					if (BundlesToLoad == null)
					{
						return "[BundlesToLoad: null]";
					}
					string st = string.Empty;
					foreach (BundleInfo bi in BundlesToLoad)
					{
						st += String.Format("[{0}]", bi);
					}
					return String.Format("[BundlesToLoad: {0}]", st);
				}
 				public class BundleInfo
				{
					public string Path{get; set;}
					public string Version{get; set;}
					public override string ToString()
					{
						return string.Format("[BundleInfo: Path={0}, Version={1}]", Path, Version);
					}
				}
 			}
		}
		
		/// <summary>
		/// JSON key names that are looked up under the root "config" object.
		/// </summary>
		private class ConfigKeys
		{
			public const string ROOT 		= "config";
			public const string Version 	= "version";
			
			public class Social
			{
				public const string ROOT = "social";
				public const string FB_POST_PHOTO_ENABLED = "fbphotoupload";
			}
			public class Advertisement
			{
				public const string ROOT = "advertisement";
 				public const string CHARTBOOST_WEIGHTAGE = "chartboost";
 				public const string UPSIGHT_WEIGHTAGE = "upsight";
 				public const string UNITYADS_WEIGHTAGE = "unityads";

				public const string INTERSTITIAL = "interstitial";
				public const string VIDEO = "video";

				public const string IOS = "ios";
				public const string ANDROID = "android";

				public const string OPEN = "open";
				public const string SCREENSHOT = "screenshot";
				public const string LOTTERY = "lottery";
				public const string CELEBRITY = "celebrity";
			}
			public class Notifications
			{
				public const string ROOT = "notifications";
 				public const string morning = "morning";
				public const string evening = "evening";
				public const string duration = "duration";
			}
			public class Bundles
			{
				public const string ROOT = "bundles";
				public const string ANDROID = "android";
				public const string IOS = "ios";
				public const string SD = "sd";
				public const string HD = "hd";
				public const string PATH = "path";
				public const string VERSION = "version";
			}
		}
		#endregion

		public delegate void ConfigDownloadedDelegate();
		public event ConfigDownloadedDelegate ConfigDownloaded;
	}
}

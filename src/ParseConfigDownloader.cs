/*
 * Keeps a remote configuration from the Parse config service, cached as JSON in PlayerPrefs along
 * with the time it was fetched. Start restores the cache first, so ConfigLoaded listeners get
 * values without waiting for the network, then asks for a fresh copy. A successful download
 * replaces config, rewrites the cache and timestamp, and fires ConfigLoaded again. A failed
 * download leaves the current config in place.
 */
using Welrinor;
using Newtonsoft.Json;
using Parse;
using System;
using System.Threading.Tasks;
using UnityEngine;

public class ParseConfigDownloader : WelrinorSingleton<ParseConfigDownloader> 
{
    const string PP_CONFIG = "Config";
    const string PP_CONFIG_TIME = "ConfigTime";
    const float WHITE_CH_ANDROID = 100;
    /// <summary>
    /// With -1, the age check in Start passes unless the saved fetch time is an hour or more ahead
    /// of the clock. So a download is requested on almost every start, including the first one,
    /// where the saved time defaults to MinValue.
    /// </summary>
    const int MAX_HOURS = -1;

    public Config config = new Config();

	/// <summary>
	/// Starts as an empty delegate, so it can be invoked when nothing has subscribed.
	/// </summary>
	public static Action ConfigLoaded = () => {};

	void Start () 
    {
        if (PlayerPrefs.HasKey(PP_CONFIG))
        {
			try
			{
	            config = JsonConvert.DeserializeObject<Config>(PlayerPrefs.GetString(PP_CONFIG));
				ConfigLoaded();
			}
			catch(JsonException e)
			{
                // Any JSON error, of the reader or the serializer; other errors propagate.
                WelrinorLog.Error("Config is corrupted, loading again from parse: " + e.Message, null);
                WelrinorLog.Exception(e, this);
				LoadConfig();
			}
        }

        if (DateTime.UtcNow.Subtract(WelrinorPlayerPrefs.GetDate(PP_CONFIG_TIME, DateTime.MinValue)).TotalHours > MAX_HOURS)
        {
            LoadConfig();
        }
    }
    
    void LoadConfig()
    {
        WelrinorQuick.Instance.Execute(ParseConfig.GetAsync(), (Task<ParseConfig> t) =>
        {
            // The order matters: Result is read only after faulted and canceled are ruled out,
            // because reading Result on a faulted task throws.
            if (t.IsFaulted || t.IsCanceled || t.Result == null)
            {
                WelrinorLog.Warn("Error loading config from parse." + WelrinorQuick.GetExceptionDetails(t.Exception), null);
                return;
            }

            WelrinorLog.Info("Config have loaded successfully.....", null);
            config = new Config(t.Result);
			SaveConfig();
        });
    }

	void SaveConfig()
	{
		PlayerPrefs.SetString(PP_CONFIG, JsonConvert.SerializeObject(config));
        WelrinorPlayerPrefs.SetDate(PP_CONFIG_TIME, DateTime.UtcNow);
		
		ConfigLoaded();
	}
	
	public class Config
	{
        public Config()
        {
		    Announcement = "";
            FbAutoSelect = 5;
            Message = "";
            ShareAutoText = 5;
            Version = 0;
            MinAnimationRam = 1100;
            // Neither constructor reads WhiteCh from the server; it is always this constant.
            WhiteCh = WHITE_CH_ANDROID;
		}

		public Config(ParseConfig fromParse)
		{
            Version = fromParse.Get<int>("version");
            Announcement = fromParse.Get<string>("announcement");
            FbAutoSelect = fromParse.Get<int>("fbAutoSelect");
            Message = fromParse.Get<string>("message");
            ShareAutoText = fromParse.Get<int>("shareAutoText");
            MinAnimationRam = fromParse.Get<int>("minAnimationRam");
            WhiteCh = WHITE_CH_ANDROID;
		}

        public int Version { get; set; }
        public int FbAutoSelect { get; set; }
        public int ShareAutoText { get; set; }
        public int MinAnimationRam { get; set; }
        public string Announcement { get; set; }
        public string Message { get; set; }
        public float WhiteCh { get; set; }
    }
}

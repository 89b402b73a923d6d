/*
 * Fills three clan slots from a ranking list. Start first loads the list cached as JSON in
 * obscured prefs and shows it. On first run that is a built-in three-entry default. Start then
 * asks ParseRankingDownloader for fresh data. When the download event fires, RankingLoaded
 * rebuilds the list from the downloaded objects and Save stores it and redraws. The cached list
 * appears at once and the downloaded one replaces it later.
 */
using Welrinor;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using CodeStage.AntiCheat.ObscuredTypes;

 
	public class SelectClanUI : CanvasUISingletonSafe<SelectClanUI>
	{
		/// <summary>
		/// Prefs key under which the whole ranking list is cached as one JSON string.
		/// </summary>
		private const string PP_KEY_CELEB = "CelebRanking";

		/// <summary>
		/// One ranking row. The parameterless constructor serves both JSON deserialization and the
		/// default-list initializers.
		/// </summary>
		public class Ranking
		{
			public Ranking ()
			{

			}

			/// <summary>
			/// TopFan and TopFanName stay null when the downloaded row has no top fan.
			/// </summary>
			public Ranking (ParseRanking parseObj)
			{
				Celebrity = (Celebrity) parseObj.Celebrity;
				Fans = parseObj.Fans;
				Fame = parseObj.Fame;
				Days = parseObj.Days;
				Rank = parseObj.Rank;
				if (parseObj.TopFan != null) {
					TopFan = parseObj.TopFan;
					TopFanName = parseObj.TopFan.Name;
				}
			}

			public Celebrity Celebrity { get; set; }

			public long Fans { get; set ; }

			public long Fame { get; set; }

			public long Days { get; set; }

			public int Rank { get; set; }

			public string TopFanName { get; set; }

			/// <summary>
			/// The user object is not written to JSON, so after a reload from prefs only TopFanName
			/// survives and TopFan is null.
			/// </summary>
			[JsonIgnore]
			public WelrinorUser TopFan { get; set; }


			public override string ToString ()
			{
				return string.Format ("[Ranking: Celebrity={0}, Fans={1}, Fame={2}, Days={3}, Rank={4}, TopFan={5}, TopFanName={6}]", Celebrity, Fans, Fame, Days, Rank, TopFan, TopFanName);
			}
		}
	


	public CelebrityClan first;
	public CelebrityClan second;
	public CelebrityClan third;

	/// <summary>
	/// Replaced wholesale on load or download, never merged.
	/// </summary>
	List<Ranking> rankingList = new List<Ranking>();

	void Awake ()
		{
			base.Awake ();
			HeadingCanvas.Instance.selectClanUI = this;
		}

	void Start ()
		{
			base.Start ();
			// Subscribing before LoadRanking runs below means a download that completes quickly is
			// still caught.
			ParseRankingDownloader.RankingDownloaded += RankingLoaded;
			try {
				// The default list is serialized only to serve as GetString's fallback. With
				// nothing stored, it round-trips back into three entries ranked 1 to 3.
				rankingList = JsonConvert.DeserializeObject<List<Ranking>>(
				ObscuredPrefs.GetString(PP_KEY_CELEB,
				JsonConvert.SerializeObject(new List<Ranking>{ new Ranking { Rank = 1, Fame = 4200, Days = 220, Fans = 8943, Celebrity= Celebrity.SALMAN
					}, new Ranking { Rank = 2, Fame = 4120, Days = 190, Fans = 7455, Celebrity=Celebrity.SHAHRUKH}, new Ranking{ Rank = 3, Fame = 4050, Days = 180, Fans = 6223, Celebrity=Celebrity.AAMIR}})));
				InitializeRanking();
			}
			catch(JsonException ex) {
				// A corrupt cache leaves the slots unset until the download below arrives and Save
				// rewrites the cache.
				WelrinorLog.Error("Ranking list is corrupted, loading again from parse: "+ex.Message);
			}
			// Runs whether or not the cache loaded.
			ParseRankingDownloader.Instance.LoadRanking();
		}

	void RankingLoaded()
		{
			rankingList = new List<Ranking>();
			foreach (var parseObj in ParseRankingDownloader.Instance.Ranking) {
				rankingList.Add(new Ranking(parseObj));
			}
			Save();
		}
	
	/// <summary>
	/// Rank 1, 2 and 3 go to first, second and third. Any other rank is logged and skipped. Two
	/// rows with the same rank initialize the same slot twice, and the later row wins.
	/// </summary>
	void InitializeRanking ()
		{
			foreach (var item in rankingList) {
				CelebrityClan cel = null;
				if (item.Rank == 1) {
					cel = first;
				}
				else if (item.Rank == 2) {
					cel = second;
				}
				else if (item.Rank == 3) {
					cel = third;
				}
				else {
					WelrinorLog.Error (name + " : Invalid rank: " + item.Rank + " in "+rankingList);
				}
				if (cel != null) {
					cel.Initialize (item);
				}
			}
		}

	void Save ()
		{
			// Storing happens before the redraw, so the next Start shows this list.
			ObscuredPrefs.SetString (PP_KEY_CELEB, JsonConvert.SerializeObject(rankingList));
			InitializeRanking ();
		}



	public void Show ()
		{
			base.Show ();
			// Plays the open sound only when an AudioManager exists.
			if (AudioManager.HasInstance) {
				AudioManager.Instance.ClanOpen();
			}
		}
}

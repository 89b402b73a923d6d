/*
 * Downloads the ten ranking rows with the highest rank, with each top fan and that fan's cloud
 * data included, and raises RankingDownloaded when done.
 */
using System;
using System.Collections.Generic;
using Parse;
using Welrinor;


public class ParseRankingDownloader : WelrinorSingleton<ParseRankingDownloader>
{
	public static Action RankingDownloaded = () => {};
	
	public List<ParseRanking> Ranking = new List<ParseRanking>();

	public void LoadRanking(){
		WelrinorLog.Info("LoadRanking from Parse");
		ParseQuery<ParseRanking> query = new ParseQuery<ParseRanking>().Include("topFan").Include("topFan.userFromCloudData").Limit(10).OrderByDescending("rank");
		WelrinorQuick.Instance.Execute<ParseRanking>(query.FindAsync(),(t) => {
			if(t.IsFaulted || t.IsCanceled || t.Result==null){
				WelrinorLog.Error( "Error loading ranking from parse." + WelrinorQuick.GetExceptionDetails(t.Exception));
				return;
			}
			WelrinorLog.Info("Ranking have loaded successfully.....");
			// Replaces the whole list on success; on failure, the previous list stays and no event
			// fires.
			Ranking = new List<ParseRanking>(t.Result);
			RankingDownloaded();
		});
	}
}

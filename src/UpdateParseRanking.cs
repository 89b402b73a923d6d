/*
 * After Parse login completes, loads up to ten ParseRanking rows, highest rank first. It
 * overwrites each row's rank, fame, fans and days with fixed values chosen by its celebrity and
 * saves the row back. Start subscribes before starting the login so the completion event is not
 * missed. OnDestroy unsubscribes. The count check expects exactly three rows per load.
 */
using UnityEngine;
using System.Collections;
using Welrinor;
using System.Collections.Generic;
using Parse;
using System.Threading.Tasks;
using System;

public class UpdateParseRanking : MonoBehaviour 
{
	int rankingCount = 0;
	
	void Start () 
	{
		ParseLoginManager.ParseLoginCompleted += LoadRanking;
		ParseLoginManager.Instance.LoginParseUser();
	}

	void OnDestroy ()
	{
		ParseLoginManager.ParseLoginCompleted -= LoadRanking;
	}
	
	 public void LoadRanking()
    {
        WelrinorLog.Info("-- LoadRanking from Parse--");

        ParseQuery <ParseRanking> query  = new ParseQuery <ParseRanking>()
            .Limit(10)
            .OrderByDescending("rank");

        WelrinorQuick.Instance.Execute(query.FindAsync(), delegate(Task<IEnumerable<ParseRanking>> t)
        {
            // A faulted or cancelled query, or a null result, is logged and nothing is updated.
            if(t.IsFaulted || t.IsCanceled || t.Result == null)
            {
                WelrinorLog.Error("Error loading ranking from parse." + WelrinorQuick.GetExceptionDetails(t.Exception));
                return;
            }
            WelrinorLog.Info("Ranking have loaded successfully.....");
            rankingCount = 0;
            foreach(var item in t.Result) 
            {
                UpdateMe(item);
                rankingCount++;
            }
			
			// Three rows are expected, one per celebrity in GetRank; each load counts its own rows.
			if(rankingCount != 3)
			{
				Debug.LogError("Invalid Ranks on cloud: " + rankingCount);
			}
        });
    }

	void UpdateMe(ParseRanking rank)
	{
		// GetRank builds a new row from the celebrity id. Its fixed values are copied onto the
		// loaded row before any save.
		var fake = GetRank((Celebrity)rank.Celebrity);

		rank.Rank = fake.Rank;
		rank.Fame = fake.Fame;
		rank.Fans = fake.Fans;
		rank.Days = fake.Days;			
		
		// On a mismatch the copied values remain on the in-memory row but are not saved.
		if(rank.Celebrity != fake.Celebrity)
		{
			Debug.LogError("Celebrity mismatch...");
			return;
		}

		WelrinorQuick.Instance.Execute(rank.SaveAsync(), delegate(Task t)
		{
			if(t.IsFaulted || t.IsCanceled)
			{
				Debug.LogError("failed to save to parse." + WelrinorQuick.GetExceptionDetails(t.Exception));
				// A failed save retries with the same row a second later, until it succeeds.
				LeanTween.delayedCall(1f, () => UpdateMe(rank));
				return;
			}

			Debug.LogWarning("Updated celeb: " + rank.ToString());
		});
	}

	//FAKE
	ParseRanking GetRank(Celebrity celeb)
	{
		// Fixed table. For example, SALMAN becomes rank 1 with fame 200, fans 20 and days 22. A
		// celebrity without a case keeps the new row's default values.
		var rank = new ParseRanking();
		rank.Celebrity = (int)celeb;
		switch(celeb)
		{
			case Celebrity.AAMIR:
				rank.Rank = 2;
				rank.Fame = 100;
				rank.Fans = 10;
				rank.Days = 11;
				break;
				
			case Celebrity.SALMAN:
				rank.Rank = 1;
				rank.Fame = 200;
				rank.Fans = 20;
				rank.Days = 22;
				break;

			case Celebrity.SHAHRUKH:
				rank.Rank = 3;
				rank.Fame = 3000;
				rank.Fans = 300;
				rank.Days = 330;
				break;
				
		}
		return rank;
	}
}

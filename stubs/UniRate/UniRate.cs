// Stand-in for the UniRate plug-in (app rating prompt): keeps the rated flag in PlayerPrefs and prints the rate request.
using System;
using UnityEngine;

public class UniRate
{
	const string RATED_KEY = "UniRate.ratedThisVersion";

	public static readonly UniRate Instance = new UniRate();

	public float usedDays;
	public int usesCount;
	public float usesPerWeek;

	public bool ratedThisVersion
	{
		get { return PlayerPrefs.HasKey(RATED_KEY) && PlayerPrefs.GetInt(RATED_KEY) == 1; }
		set { PlayerPrefs.SetInt(RATED_KEY, value ? 1 : 0); }
	}

	public bool ShouldPromptForRating()
	{
		return !ratedThisVersion;
	}

	public void RateIfNetworkAvailable()
	{
		Console.WriteLine("UniRate: open the store's rating page");
	}
}

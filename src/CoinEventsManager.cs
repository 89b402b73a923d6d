/*
 * Keeps coin-reward events in static tables that are built on first use. Play events count down
 * against in-session play time. Bonus events wait for a UTC wall-clock time that is saved in
 * player prefs under the event's key. Every table is indexed by its enum value cast to int, so
 * each entry's position must match the enum numbering. CheckVisibility reports whether an event is
 * ready, and the static ResetTime restarts a bonus countdown and saves the new time.
 */
using System;
using UnityEngine;
using Welrinor;
using CodeStage.AntiCheat.ObscuredTypes;

[Obsolete("deprecated")]
public class CoinEventsManager
{

	public class Coins
	{
		public static ObscuredInt	DEFAULT_STARTING_COINS		= 100;
		/// <summary>
		/// Draws again from the listed amounts on each call, and 20 is listed twice. The play table
		/// calls this once, when it is first built, so the video reward stays fixed after that.
		/// </summary>
		public static ObscuredInt	VIDEO_AD_COINS() 			{ return WelrinorRandom.pickRandom <int>(new int[]{15, 20, 20, 25}); }
		public static ObscuredInt 	DAILY_BONUS_COINS()			{ return WelrinorRandom.pickRandom <int>(new int[]{80, 100, 120}); }
	}

	public class PlayerPrefsKeys
	{
		public const string	BALLOON_POPPER_TIME_KEY 	= "BALLOON_POPPER_TIME_KEY";
		public const string	START_BONUS_TIME_KEY			= "START_BONUS_TIME_KEY";
	}

	public class RefreshTime
	{
		/// <summary>
		/// 0.01 hours is 36 seconds.
		/// </summary>
		public const float START_BONUS_REFRESH_HOURS		= 0.01f;
		public const float VIDEO_AD_REFRESH_SECONDS 		= 0;
		public const float PLAY_BONUS_REFRESH_SECONDS 		= 5;
		public const float BALLOON_POPPER_REFRESH_SECONDS	= 15;
	}

	/// <summary>
	/// Stays null until the PlayEventStateInfo getter builds it.
	/// </summary>
	static PlayEventState[] 			playEventState 					= null;

	static IncBuyEventState[] 			purchaseIncreasingEventInfo;

	static BonusEventState[]			bonusEventInfo;

	public static void Initilize()
	{
		// Rebuilds the bonus table, which draws a new daily amount and reads the saved times
		// again, then builds the other tables through their getters.
		ReInitializeBonusEvents();
		
		if (PlayEventStateInfo == null || IncBuyEventInfo == null)
		{
			WelrinorLog.Error("Initilize error.", null);
		}
	}

	/// <summary>
	/// Trigger event to add play bonus time, and (if necessary) other events.
	/// </summary>
	public static void 	AddPlayBonus(float secondsTillLastSession, float currentTime)
	{
		// Moves an event's last reset back so it is ready at once. With totalPlayTimeSec 5 and
		// currentTime 100, lastEventTime becomes 94, elapsed is 6 and RemainingSeconds returns -1.
		foreach (PlayEventState playEventState in PlayEventStateInfo)
		{
			if (playEventState.addAfterSeconds != null)
			{
				if (playEventState.addAfterSeconds != null && playEventState.addAfterSeconds < secondsTillLastSession)
				{
					playEventState.ResetTime(currentTime - playEventState.totalPlayTimeSec - 1);
				}
			}
		}
	}
	
	public static PlayEventState[] PlayEventStateInfo
	{
		get
		{
			if (playEventState == null)
			{
				// Entry order follows PlayEvents 0 to 3, because callers index this array with the
				// enum cast to int.
				playEventState = new PlayEventState[]
				{
					new PlayEventState(PlayEvents.None, 						0, 										0),
					new PlayEventState(PlayEvents.VideoAdBonus, 				(int)Coins.VIDEO_AD_COINS(), 			RefreshTime.VIDEO_AD_REFRESH_SECONDS),
					new PlayEventState(PlayEvents.BalloonPopperBonus, 			0,										RefreshTime.BALLOON_POPPER_REFRESH_SECONDS),
					new PlayEventState(PlayEvents.PlayTimeBonus, 				0, 										RefreshTime.PLAY_BONUS_REFRESH_SECONDS),
				};
			}
			return playEventState;
		}
	}

	public static void SetPlayBonusRefreshTime(float newTime)
	{
		// The new countdown length applies from the next RemainingSeconds call. It does not reset
		// lastEventTime.
		PlayEventStateInfo[(int)PlayEvents.PlayTimeBonus].totalPlayTimeSec = newTime;
	}

	public static IncBuyEventState[] IncBuyEventInfo
	{
		get
		{
			if (purchaseIncreasingEventInfo == null)
			{
				purchaseIncreasingEventInfo =  new IncBuyEventState[]
				{
				};
			}
			return purchaseIncreasingEventInfo;
		}
	}
	
	public static BonusEventState[] BonusEventInfo
	{
		get
		{
			if (bonusEventInfo == null)
			{
				ReInitializeBonusEvents();
			}
			return bonusEventInfo;
		}
	}

	public static void ReInitializeBonusEvents()
	{
		// Positions match BonusEvents values. Each BonusEventState reads its next fire time from
		// player prefs as it is built.
		bonusEventInfo = new BonusEventState[]
		{
			new BonusEventState(BonusEvents.None, 				0, 				null, 								0), 
			new BonusEventState(BonusEvents.StartBonus, 		Coins.DAILY_BONUS_COINS(), 		PlayerPrefsKeys.START_BONUS_TIME_KEY, 			RefreshTime.START_BONUS_REFRESH_HOURS), 
		};
	}

	public static DateTime GetNextFireTime(BonusEvents bonusEventValue)
	{
		BonusEventState state = BonusEventInfo[(int)bonusEventValue];
		return state.nextTime;
	}

	public static bool 	CheckVisibility(PlayEvents playBonusEventValue, float sessionStartedTime)
	{
		PlayEventState state = PlayEventStateInfo[(int)playBonusEventValue];
		// Ready when play time since the last reset reaches the countdown. With a countdown of 15,
		// a last reset at 10 and a session time of 30, remaining is -5, so this returns true.
		return state.RemainingSeconds(sessionStartedTime) <= 0;
	}

	public static bool 	CheckVisibility(BonusEvents bonusEventValue)
	{
		BonusEventState state = BonusEventInfo[(int)bonusEventValue];
		// None is always visible. Other events become visible once UtcNow reaches nextTime.
		if (bonusEventValue != BonusEvents.None && state.nextTime > DateTime.UtcNow)
		{
			return false;
		}
		return true;
	}

	public static void ResetTime(BonusEvents eventName)
	{
		ResetTime((int)eventName);
	}

	public static void ResetTime(int index)
	{
		// Reads the field rather than BonusEventInfo, so the bonus table must already be built by
		// Initilize or the getter. A refresh of 0.01 hours puts the next time 36 seconds ahead.
		bonusEventInfo[index].nextTime = DateTime.UtcNow.AddHours(bonusEventInfo[index].refreshDelayInHours);
		// Only entries with a key are saved, so None is never written to prefs.
		if (bonusEventInfo[index].key != null)
		{
			WelrinorPlayerPrefs.SetDate(bonusEventInfo[index].key, bonusEventInfo[index].nextTime);
		}
	}

	public enum PlayEvents
	{
		None					=	0x0,
		VideoAdBonus			= 0x1,
		BalloonPopperBonus		= 0x2,
		PlayTimeBonus			=	0x3,
	}
	
	public enum IncBuyEvents
	{
		None					=	0x0,
		Continue				=	0x1,
	}

	public enum BonusEvents
	{
		None					=	0x0,
		StartBonus				= 0x1,
	};

	public enum ConnectState
	{
		DONT_CARE,
		YES,
		NO,
	};

	public class PlayEventState
	{
		public PlayEvents		eventName;
		public int				numCoins;
		public float			totalPlayTimeSec;

		float					lastEventTime; 	//Default 0. Play time when the event was last reset.
		public int?				addAfterSeconds;	//Add event if session total has seconds and more.

		public PlayEventState (PlayEvents eventName, int numCoins, float totalPlayTimeSec)
		{
			this.eventName 					= eventName;
			this.numCoins 					= numCoins;
			this.totalPlayTimeSec 			= totalPlayTimeSec;
			this.ResetTime(0);
		}
		
		public void ResetTime(float currentPlayTime)
		{
			lastEventTime = currentPlayTime;
		}

		public float RemainingSeconds(float currentPlayTime)
		{
			// If the time passed in is earlier than the last reset, the countdown restarts from
			// that time instead of going negative.
			float elapsedTime = currentPlayTime - lastEventTime;
			if (elapsedTime < 0)
			{
				WelrinorLog.Warn(" currentBonusTotalTime < 0 in: " + eventName.ToString(), null);
				ResetTime(currentPlayTime);
				elapsedTime = 0;
			}
			return totalPlayTimeSec - elapsedTime;
		}

	}

	public class IncBuyEventState
	{
		public IncBuyEvents eventName;
		int[] numCoins;

		public IncBuyEventState (IncBuyEvents eventName, int[] numCoins)
		{
			this.eventName 				= eventName;
			this.numCoins 				= numCoins;
		}


		public int getCoins(int index)
		{
			// A null table yields 0. An index out of range is logged and returns the last element,
			// so index 5 on three entries returns entry 2.
			if (numCoins == null) return 0;
			if (index < 0 || index >= numCoins.Length)
			{
				Debug.LogError("Index = " + index + " for event: " + eventName);
				return numCoins[numCoins.Length-1];
			}
			return numCoins[index];
		}
	}

	public class BonusEventState
	{
		public BonusEvents		eventName;
		public ObscuredInt			numCoins;
		public DateTime 		nextTime;
		public string 			key;
		public float			refreshDelayInHours;
		public ConnectState		needFbLogin;
		public bool				playEventOnly;

		public BonusEventState (BonusEvents eventName, ObscuredInt numCoins, string key, float refreshDelayInHours, ConnectState needFbLogin = ConnectState.DONT_CARE, bool playEventOnly = false)
		{
			this.eventName 				= eventName;
			this.numCoins 				= numCoins;
			this.key 					= key;
			// If no time was saved, the default is now, so CheckVisibility shows the bonus at
			// once.
			this.nextTime 				= Welrinor.WelrinorPlayerPrefs.GetDate(key, DateTime.UtcNow);
			this.refreshDelayInHours 	= refreshDelayInHours;
			this.needFbLogin 			= needFbLogin;
			this.playEventOnly 			= playEventOnly;
		}
	}
}

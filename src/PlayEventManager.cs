/*
 * Keeps one play-time countdown per bonus event, measured against session play time from
 * LocalAnalytics. Remaining times are saved as absolute UTC moments, so countdowns keep running
 * while the app is closed. Awake restores them and builds the timers in enum order. The indexer
 * then hands each timer to UI such as PlayEventUI.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using Welrinor;

public class PlayEventManager : WelrinorSingleton<PlayEventManager>
{
   public enum Event
   {
      None,
      BalloonPopperBonus,
      QuizBonus,
      CardMatcherBonus,
      LocalGiftBonus,
   }

   public class PlayEvent
   {
      public Event eventName;
      public float totalPlayTimeSec = 20.0f;
      float lastEventTime = 0.0f;
      /// <summary>
      /// Start wait is totalPlayTimeSec unless initialSeconds is given. A restored time can only
      /// lengthen it: initial 60 and restored 300 give 300, while restored -20 after expiry gives
      /// 60.
      /// </summary>
      public PlayEvent(Event eventName, float totalPlayTimeSec, float? initialSeconds, float? actualNextEventTime)
      {
         this.eventName = eventName;
         this.totalPlayTimeSec = totalPlayTimeSec;
         float startWaitTime = this.totalPlayTimeSec;
         if (initialSeconds != null)
         {
            startWaitTime = initialSeconds.Value;

            if (actualNextEventTime != null)
            {
               startWaitTime = Mathf.Max(actualNextEventTime.Value, initialSeconds.Value);
            }
         }

         Activate(startWaitTime);
      }

      /// <summary>
      /// Makes RemainingSeconds return exactly time: lastEventTime = now - total + time, so elapsed
      /// = total - time and remaining = time.
      /// </summary>
      public void Activate(float time = 0)
      {
         lastEventTime = -totalPlayTimeSec + LocalAnalytics.Instance.GetSessionPlayTimeInSeconds() + time;
      }

      public void Reset()
      {
         // Restarts the countdown so RemainingSeconds returns the full totalPlayTimeSec.
         lastEventTime = LocalAnalytics.Instance.GetSessionPlayTimeInSeconds();
      }

      public void SetTotalPlayTimeSec(float time)
      {
         totalPlayTimeSec = time;
      }

      public float RemainingSeconds()
      {
         if(!LocalAnalytics.HasInstance)
         {
            return totalPlayTimeSec;
         }

         float currentBonusTotalTime = LocalAnalytics.Instance.GetSessionPlayTimeInSeconds() - lastEventTime;
         // Negative elapsed time resets to a full countdown. For example, Activate(300) with total
         // 100 puts lastEventTime 200 s ahead, so the first read gives 100.
         if (currentBonusTotalTime < 0)
         {
            WelrinorLog.Warn(" currentBonusTotalTime < 0 in: " + eventName.ToString());
            Reset();
            currentBonusTotalTime = 0;
         }

         return (totalPlayTimeSec - currentBonusTotalTime);
      }

      public float CompletedRatio()
      {
         // Fraction of the wait that has passed; total 20 and remaining 5 give 0.75, and it
         // exceeds 1 once the event is overdue.
         return 1.0f - (RemainingSeconds() / totalPlayTimeSec);
      }

      public string GetRemainingTimeString(string readyText = null)
      {
         // Truncation means 0.4 s left shows readyText even though IsAvailable is still false
         // until remaining drops below zero.
         int time = (int)RemainingSeconds();
         if (time <= 0 && readyText != null)
            return readyText;

         return WelrinorStringLib.GetTimeString(new System.TimeSpan(0, 0, time));
      }

      public bool IsAvailable()
      {
         return RemainingSeconds() < 0;
      }
   }

   const string DICT_KEY = "PlayEventDict";

   private PlayEvent[] playEvents = null;

   /// <summary>
   /// Indexes by enum value, so the array built in Awake must follow enum order; it is null until
   /// Awake runs.
   /// </summary>
   public PlayEvent this[Event type]
   {
      get
      {
         return playEvents[(int)type];
      }

      set
      {
         playEvents[(int)type] = value;
      }
   }

   Dictionary<Event, DateTime> actualNextEventTime = new Dictionary<Event, DateTime>();

   void Awake()
   {
      base.Awake();

      if (ObscuredPrefs.HasKey(DICT_KEY))
      {
         actualNextEventTime = JsonConvert.DeserializeObject<Dictionary<Event, DateTime>>(ObscuredPrefs.GetString(DICT_KEY));
      }


      playEvents = new PlayEvent[]{
         new PlayEvent(Event.None, 0, null, GetActualInitalTime(Event.None)),
         new PlayEvent(Event.BalloonPopperBonus, AppConfig.BalloonPopper.WAIT_TIME, AppConfig.BalloonPopper.INITIAL_WAIT, GetActualInitalTime(Event.BalloonPopperBonus)),
         new PlayEvent(Event.QuizBonus, AppConfig.Quiz.WAIT_TIME, AppConfig.Quiz.INITIAL_WAIT, GetActualInitalTime(Event.QuizBonus)),
         new PlayEvent(Event.CardMatcherBonus, AppConfig.CardMatcher.WAIT_TIME, AppConfig.CardMatcher.INITIAL_WAIT, GetActualInitalTime(Event.CardMatcherBonus)),
         new PlayEvent(Event.LocalGiftBonus, AppConfig.Gift.LOCAL_GIFT_PLAY_TIME, AppConfig.Gift.LOCAL_GIFT_INITIAL_TIME, GetActualInitalTime(Event.LocalGiftBonus)),
      };

   }

   float? GetActualInitalTime(Event eventName)
   {
      if (actualNextEventTime != null && actualNextEventTime.ContainsKey(eventName))
      {
         // Seconds from now until the saved moment; negative when that moment has passed.
         return (float)(actualNextEventTime[eventName].Subtract(System.DateTime.UtcNow).TotalSeconds);
      }

      return null;
   }

   protected override void Save()
   {
      base.Save();

      actualNextEventTime.Clear();

      foreach (var pe in playEvents)
      {
         // Stores absolute UTC times rather than remaining seconds, so 120 s saved and reopened 50
         // s later restores as 70 s.
         actualNextEventTime.Add(pe.eventName, DateTime.UtcNow.AddSeconds(pe.RemainingSeconds()));   
      }

      ObscuredPrefs.SetString(DICT_KEY, JsonConvert.SerializeObject(actualNextEventTime));
   }
}

/*
 * Keeps per-device play statistics in player preferences across app launches. A list of float
 * counters, each bound to a preference key, is loaded when the singleton wakes, changed in memory,
 * and written back when the app pauses or when it quits while not paused. Durations within one
 * process come from Unity's Time.time, while UTC dates stored in preferences record when the last
 * session started and ended. A resume less than five minutes after the stored end counts as a
 * continued session, which adds play time without raising the session count. Three getters forward
 * UniRate's usage figures instead of the local counters.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Welrinor
{
    /*
        Contains all analytic information regarding player information in regards to ALL sessions
        Information gathered:
        1) App Session = unique app launch (exit app and reopen = other session) = sessionCount
        2) Minutes played per session = avgSessionTime
        3) Total time = totalTimePlayed
    */
    public class LocalAnalytics : WelrinorSingleton<LocalAnalytics>
    {
        /// <summary>
        /// Set on each resume and reset to false on every launch; when true, SavePrefabs skips the
        /// session count increment.
        /// </summary>
        public bool IsContinuedSession;

        private List<ProfilerEventFloat> profilerEvents;

        /// <summary>
        /// startTime is reset on every resume, but origStartTime only at launch, so the two measure
        /// time since the last resume and since launch.
        /// </summary>
        private float startTime, origStartTime;

        /// <summary>
        /// Read in Initialize before the current launch overwrites the start date, so both describe
        /// the previous launch; the close date falls back to that start when no end was stored.
        /// </summary>
        private DateTime lastSessionTimeStart, lastSessionTimeClose;

        /// <summary>
        /// Holds the last value passed to OnApplicationPause; quit skips saving while it is true
        /// because the pause already saved, which would otherwise add play time and a session
        /// twice.
        /// </summary>
        private bool pauseStatus;

        private const string kNumTimes = "LocalAnalytics.NumTimes";
        private const string kSessionCount = "LocalAnalytics.SessionCount";
        private const string kAvgSessionTime = "LocalAnalytics.AvgSessionTime";
        private const string kTotalPlayTime = "LocalAnalytics.TotalPlayTime";
        private const string kItemsPurchased = "LocalAnalytics.ItemsPurchased";
        private const string kVideoAdViewed = "LocalAnalytics.VideoAdViewed";
        private const string kBuyItemPressed = "LocalAnalytics.BuyItemPressed";
        private const string kGameReplayShared = "LocalAnalytics.GameReplayShared";
        private const string kLastSessionStart = "LocalAnalytics.LastSessionStart";
        private const string kLastSessionEnd = "LocalAnalytics.LastSessionEnd";

        /// <summary>
        /// Measured in seconds: 300.
        /// </summary>
        private const float CONTINUED_SESSION_TIME = 60f * 5f;

        public enum ProfilerEventType
        {
            NUM_TIMES,
            SESSION_COUNT,
            TOTAL_PLAY_TIME,
            ITEMS_PURCHASED,
            VIDEO_AD_VIEWED,
            BUY_ITEM_BUTTON_PRESSED,
            EVERYPLAY_VIDEO_SHARED
        }

        /// <summary>
        /// List.Find returns null when no event has the type; callers dereference the result
        /// directly, so every type they use must be in the list built by Initialize.
        /// </summary>
        public ProfilerEventFloat getEvent(ProfilerEventType type)
        {
            return profilerEvents.Find(x => (x.type == type));
        }

        /// <summary>
        /// A float counter tied to one preference key; changes stay in memory until Save, and
        /// isSecure picks ObscuredPrefs over PlayerPrefs for both reading and writing.
        /// </summary>
        public class ProfilerEventFloat
        {
            public ProfilerEventType type;
            public float value;

            string key;
            bool isSecure;

            public ProfilerEventFloat(ProfilerEventType type, string key, bool isSecure = false)
            {
                this.type = type;
                this.key = key;
                this.isSecure = isSecure;
                Read();
            }

            public void Increment()
            {
                Add(1f);
            }

            public void Add(int toAdd)
            {
                Add((float)toAdd);
            }

            public void Add(float toAdd)
            {
                value += toAdd;
            }

            public void Set(float newValue)
            {
                value = newValue;
            }

            /// <summary>
            /// Deletes the stored key and then rereads it, so value becomes whatever GetFloat
            /// returns for a missing key.
            /// </summary>
            public void Reset()
            {
                if (isSecure)
                {
                    ObscuredPrefs.DeleteKey(key);
                }
                else
                {
                    PlayerPrefs.DeleteKey(key);
                }
                Read();
            }

            public void Read()
            {
                // Load these analytics from PlayerPrefst.
                value = isSecure ? ObscuredPrefs.GetFloat(key) : PlayerPrefs.GetFloat(key);
            }

            public void Save()
            {
                if (isSecure)
                {
                    ObscuredPrefs.SetFloat(key, value);
                }
                else
                {
                    PlayerPrefs.SetFloat(key, value);
                }
            }
        }

        private void Awake()
        {
            base.Awake();
            Initialize();
        }

        private void Initialize()
        {
            profilerEvents = new List<ProfilerEventFloat>
            {
                new ProfilerEventFloat(ProfilerEventType.NUM_TIMES, kNumTimes),
                new ProfilerEventFloat(ProfilerEventType.SESSION_COUNT, kSessionCount),
                new ProfilerEventFloat(ProfilerEventType.TOTAL_PLAY_TIME, kTotalPlayTime),
                new ProfilerEventFloat(ProfilerEventType.ITEMS_PURCHASED, kItemsPurchased, true),
                new ProfilerEventFloat(ProfilerEventType.VIDEO_AD_VIEWED, kVideoAdViewed),
                new ProfilerEventFloat(ProfilerEventType.BUY_ITEM_BUTTON_PRESSED, kBuyItemPressed),
                new ProfilerEventFloat(ProfilerEventType.EVERYPLAY_VIDEO_SHARED, kGameReplayShared)
            };

            startTime = Time.time;
            origStartTime = Time.time;

            // Both reads must happen before the SetDate below; in the other order
            // lastSessionTimeStart would hold the current launch time.
            lastSessionTimeStart = WelrinorPlayerPrefs.GetDate(kLastSessionStart, DateTime.MinValue);
            lastSessionTimeClose = WelrinorPlayerPrefs.GetDate(kLastSessionEnd, lastSessionTimeStart);
            WelrinorPlayerPrefs.SetDate(kLastSessionStart, DateTime.UtcNow);

            IsContinuedSession = false;
        }

        private void OnApplicationQuit()
        {
            base.OnApplicationQuit();
            if (!pauseStatus)
            {
                SavePrefabs();
            }
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            this.pauseStatus = pauseStatus;
            if (pauseStatus)
            {
                SavePrefabs();
            }
            else
            {
                startTime = Time.time;
                // The end date is written by SavePrefabs during the pause, so this measures how
                // long the app was away. For example, an end 200 seconds ago gives 200 < 300, a
                // continued session; with no stored end, MinValue makes the span huge and the
                // result false.
                IsContinuedSession = (DateTime.UtcNow.Subtract(WelrinorPlayerPrefs.GetDate(kLastSessionEnd, DateTime.MinValue)).TotalSeconds < CONTINUED_SESSION_TIME);
            }
        }

        private void SavePrefabs()
        {
            WelrinorLog.Dbg(" Local Analytics is Saving all prefabs");
            // Converted to minutes, so TOTAL_PLAY_TIME holds minutes: with startTime 30 and
            // Time.time 930, 900 seconds add 15.
            float currentSessionTime = (Time.time - startTime) / 60f;

            if (!IsContinuedSession)
                getEvent(ProfilerEventType.SESSION_COUNT).Increment();

            getEvent(ProfilerEventType.TOTAL_PLAY_TIME).Add(currentSessionTime);
            // Gives the next resume its reference point for the continued-session check.
            WelrinorPlayerPrefs.SetDate(kLastSessionEnd, DateTime.UtcNow);

            // The only place the counters are persisted; changes since the last pause or quit are
            // lost if neither happens.
            profilerEvents.ForEach(x => x.Save());
            WelrinorLog.Dbg(" Local Analytics successfully save prefabs");
        }

        public TimeSpan GetTimeSinceLastSession()
        {
            // Counts from the previous launch's start; with no stored start it counts from
            // DateTime.MinValue.
            return DateTime.UtcNow.Subtract(lastSessionTimeStart);
        }

        public DateTime GetLastSessionCloseTime()
        {
            return lastSessionTimeClose;
        }

        public float GetUsedDaysLatest()
        {
            // This getter and the next two return 0 when no UniRate instance exists.
            if (UniRate.Instance != null)
                return UniRate.Instance.usedDays;
            return 0;
        }

        public int GetAppSessionCountLatest()
        {
            if (UniRate.Instance != null)
                return UniRate.Instance.usesCount;
            return 0;
        }

        public float GetAppSessionsPerWeekLatest()
        {
            if (UniRate.Instance != null)
                return UniRate.Instance.usesPerWeek;
            return 0;
        }

        public int GetAppNumTimesLevelPlayed()
        {
            return (int) getEvent(ProfilerEventType.NUM_TIMES).value;
        }

        public int GetAppSessionCount()
        {
            return (int)getEvent(ProfilerEventType.SESSION_COUNT).value;
        }

        public float GetTotalTimePlayed()
        {
            return getEvent(ProfilerEventType.TOTAL_PLAY_TIME).value;
        }

        public float GetAverageSessionTime()
        {
            // Minutes per session: 45 minutes over 3 sessions gives 15; with a session count of 0,
            // float division yields infinity, or NaN if the total is also 0.
            return getEvent(ProfilerEventType.TOTAL_PLAY_TIME).value / getEvent(ProfilerEventType.SESSION_COUNT).value;
        }

        public int GetTotalTimeEveryplayVideoShared()
        {
            return (int) getEvent(ProfilerEventType.EVERYPLAY_VIDEO_SHARED).value;
        }

        /// <summary>
        /// Truncates the ITEMS_PURCHASED counter, the only one kept in ObscuredPrefs.
        /// </summary>
        public int GetDollarsInAppPurchase()
        {
            return (int)getEvent(ProfilerEventType.ITEMS_PURCHASED).value;
        }

        /// <summary>
        /// Seconds since the last resume, or since launch if the app has not been resumed.
        /// </summary>
        public float GetSessionPlayTimeFromLastResumeInSeconds()
        {
            return Time.time - startTime;
        }

        public float GetSessionPlayTimeInSeconds()
        {
            return Time.time - origStartTime;
        }
    }
}

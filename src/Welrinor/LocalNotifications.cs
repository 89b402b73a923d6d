/*
 * Schedules a set of come-back local notifications and logs which notification opened the app.
 * Initialize first asks the Android notification manager for the launch notification's id. It then
 * cancels all pending local notifications and, if the user has notifications on, schedules one for
 * each HOUR_GAP entry. Each one gets a randomly picked message, and its title may be wrapped in an
 * emoji. The message table is built from AppData names on first use.
 */
using UnityEngine;
using System.Collections.Generic;
using Welrinor;



namespace Welrinor
{
	public class LocalNotifications : WelrinorSingleton<LocalNotifications> 
	{
		#region outside references of the classes
		public bool isTest = false;
		#endregion

		#region custom methods
		private NotificationMessage[]	missYouNotifications;

		private string[]				emoji = new string[]{"♥", "★", "✔", "☻", "✿", "☎"};

		/// <summary>
		/// Delays in hours. Initialize multiplies them by 3600, so 24 becomes 86400 seconds.
		/// </summary>
		private int[]					HOUR_GAP = new int[]{24, 48, 70, 120, 240};
		#endregion

		#region Setup
		public void Initialize()
		{
			CheckOpenNotificationId();

			// Cancelling first means a repeated Initialize does not stack duplicate notifications.
			UM_NotificationController.instance.CancelAllLocalNotifications();
			if (WelrinorSetting.Instance.userSetting.notificationOn)
			{
				foreach (int hr in HOUR_GAP)
				{
					Schedule(hr * 60 * 60);
				}
			}
		}

		NotificationMessage[] MissYouNotifications
		{
			get
			{
				if (missYouNotifications == null)
				{
					// Built once, so names read from AppData here are not refreshed later.
					missYouNotifications	= new NotificationMessage[]
					{
						new NotificationMessage(AppData.Instance.GetHeroName(Celebrity.NONE, false), "Team " + AppData.Instance.GetHeroName(Celebrity.NONE, true) + " need your support. Come back."),
						new NotificationMessage(AppData.Instance.GetHeroName(Celebrity.NONE, false), "Team " + AppData.Instance.GetOpponentsName() + " did very well yesterday, where are you?"),
						
						new NotificationMessage(AppData.Instance.GetHostName(Host.NONE), AppData.Instance.GetHostName(Host.NONE) + " is missing you, come back to play with her. "),
						
						new NotificationMessage("Bollywood Games", AppData.Instance.GetHeroName(Celebrity.NONE, true) + " and " + AppData.Instance.GetHostName(Host.NONE) + " are waiting for you. Let's join them.. "),

						new NotificationMessage("Bollywood Games", AppData.Instance.GetHeroName(Celebrity.NONE, true) + " is still looking for his greatest fan. Let's do it !!! "),
						new NotificationMessage("Bollywood Games", AppData.Instance.GetHostName(Host.NONE) + " is waiting for her love. Are you the one? "),

						new NotificationMessage("Bollywood Games", "Kat, Deepu, BabyDoll, Bebo are all waiting for you, let's join them !!!"),

						new NotificationMessage("Baby Doll", "Baby Doll Vs Kat - who is feeling hot tonight?"),
						new NotificationMessage("Hall of Fame", "Feature yourself in " + AppData.Instance.GetHeroName(Celebrity.NONE, true) + "'s hall of fame"),
						new NotificationMessage(AppData.Instance.GetHeroName(Celebrity.NONE, true) + " Biggest Fan", "Are you " + AppData.Instance.GetHeroName(Celebrity.NONE, true) + "'s biggest fan. Prove yourself now"),
					};
				}
				return missYouNotifications;
			}

				
		}


		/// <summary>
		/// Schedules nothing unless a UM_NotificationController instance exists. The shown code
		/// always returns -1.
		/// </summary>
		private int Schedule(int pendingSeconds)
		{
			if (UM_NotificationController.HasInstance)
			{				
				NotificationMessage message = WelrinorRandom.pickRandom <NotificationMessage>(MissYouNotifications);
				string title = message.Title;
				
				if (isTest)
				{
					// Test mode turns hours into seconds, so 86400 becomes 24 and the notification
					// fires 24 seconds later.
					pendingSeconds /= 3600;
					Debug.Log("--Testing local notifications: " + pendingSeconds + " : " + message.Title);
				}
				// A zero delay is logged, but the notification is still scheduled.
				if (pendingSeconds == 0)
				{

					WelrinorLog.Error("[" + pendingSeconds + "] : " + message.Title + " , " + message.Message);
				}
				// In test mode the title is always decorated. Otherwise the weight is 75. The same
				// emoji goes on both sides, as in "★Title★".
				if (isTest || WelrinorRandom.getRandomWeightageBool(75))
				{
					string emot = WelrinorRandom.pickRandom <string>(emoji);
					title = emot + title + emot;
				}

				UM_NotificationController.instance.ScheduleLocalNotification(title, message.Message, pendingSeconds);
			}		
			
			return -1;
		}
		#endregion

		#region clicked
		void CheckOpenNotificationId()
		{

			AndroidNotificationManager.instance.OnNotificationIdLoaded += OnNotificationIdLoaded;
			
			// The handler removes itself after the first id arrives.
			AndroidNotificationManager.instance.LocadAppLaunchNotificationId();
		}

		void OnNotificationIdLoaded( int id )
		{
			WelrinorLog.Info("Opened application from notification ID: " + id);
			AndroidNotificationManager.instance.OnNotificationIdLoaded -= OnNotificationIdLoaded;


			// -1 means the app was not opened from a notification. Otherwise the matching pending
			// notification's title and message are sent as an analytics event together with the
			// session count.
			if(id != -1) 
			{
				List<LocalNotificationTemplate> pendingNotifications = AndroidNotificationManager.instance.LoadPendingNotifications(true);
				foreach( LocalNotificationTemplate notf in pendingNotifications) 
				{
					if (notf.id == id) 
					{
						GoogleAnalytics.Client.SendEventHit("Notifications", notf.title, notf.message, LocalAnalytics.Instance.GetAppSessionCount());
			
						break;
					}
				}
			} 
		}
		#endregion

		#region Class ScheduleNotificationMessage
		public class NotificationMessage
		{
			public string Title;
			public string Message;
			public string IconName;

			public NotificationMessage()
			{}

			public NotificationMessage(string title, string message)
			{
				Title = title;
				Message = message;
			}

			public NotificationMessage(string title, string message, string iconName)
			{
				Title = title;
				Message = message;
				IconName = iconName;
			}
		}
		#endregion
	}
}

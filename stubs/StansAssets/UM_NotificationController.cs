// Stand-in for Stan's Assets' notifications and pop-ups (UM_NotificationController, AndroidNotificationManager, LocalNotificationTemplate, AndroidNativeSettings, MobileNativeMessage): prints what they would show; scheduled notifications are kept in PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

public class UM_NotificationController : SA_Singleton<UM_NotificationController> {
	public Action<UM_PushRegistrationResult> OnPushIdLoaded = delegate {};

	public int ScheduleLocalNotification(string title, string message, int seconds) {
		return AndroidNotificationManager.instance.ScheduleLocalNotification(title, message, seconds);
	}

	public void CancelAllLocalNotifications() { AndroidNotificationManager.instance.CancelAllLocalNotifications(); }

	public void ShowNotificationPoup(string title, string message) { Console.WriteLine("Pop-up: " + title + ": " + message); }

	public void RetrieveDevicePushId() {
		OnPushIdLoaded(new UM_PushRegistrationResult { IsSucceeded = true, deviceId = "standin-device-id" });
	}
}

public class UM_PushRegistrationResult {
	public bool IsSucceeded;
	public bool IsFailed { get { return !IsSucceeded; } }
	public string deviceId;
}

// The scheduled notifications are kept across starts, as the device keeps them.
public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager> {
	const string PENDING_KEY = "StandIn.Notifications";
	public Action<int> OnNotificationIdLoaded = delegate {};

	public int ScheduleLocalNotification(string title, string message, int seconds) {
		Console.WriteLine("Notification in " + seconds + " s: " + title + ": " + message);
		var pending = LoadPendingNotifications(true);
		int id = pending.Count == 0 ? 1 : pending.Max(n => n.id) + 1;
		pending.Add(new LocalNotificationTemplate { id = id, title = title, message = message });
		PlayerPrefs.SetString(PENDING_KEY, JsonConvert.SerializeObject(pending));
		return id;
	}

	public void CancelAllLocalNotifications() { PlayerPrefs.DeleteKey(PENDING_KEY); }

	public List<LocalNotificationTemplate> LoadPendingNotifications(bool includeAll) {
		return JsonConvert.DeserializeObject<List<LocalNotificationTemplate>>(PlayerPrefs.GetString(PENDING_KEY, "[]"));
	}

	// The app was opened from the notification that NOTIFICATION_OPENED names, else from none (-1).
	public void LocadAppLaunchNotificationId() {
		int id;
		OnNotificationIdLoaded(int.TryParse(Environment.GetEnvironmentVariable("NOTIFICATION_OPENED"), out id) ? id : -1);
	}

	public void ShowToastNotification(string text) { Console.WriteLine("Toast: " + text); }
}

public class LocalNotificationTemplate {
	public int id;
	public string title, message;
}

public class AndroidNativeSettings {
	public static readonly AndroidNativeSettings Instance = new AndroidNativeSettings();
	public string GCM_SenderId = "standin-sender-id";
}

// Shown when created; completes on the next frame as if dismissed, so OnComplete added after new still runs.
public class MobileNativeMessage {
	public Action OnComplete = delegate {};

	public MobileNativeMessage(string title, string message) {
		Console.WriteLine("Native message: " + title + ": " + message);
		UM_NotificationController.instance.StartCoroutine(Dismiss());
	}

	IEnumerator Dismiss() {
		yield return null;
		OnComplete();
	}
}

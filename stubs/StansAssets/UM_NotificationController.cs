// Stand-in for Stan's Assets' notifications and pop-ups (UM_NotificationController, AndroidNotificationManager, LocalNotificationTemplate, AndroidNativeSettings, MobileNativeMessage): prints what they would show.
using System;
using System.Collections;
using System.Collections.Generic;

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

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager> {
	public Action<int> OnNotificationIdLoaded = delegate {};
	readonly List<LocalNotificationTemplate> pending = new List<LocalNotificationTemplate>();
	int lastId;

	public int ScheduleLocalNotification(string title, string message, int seconds) {
		Console.WriteLine("Notification in " + seconds + " s: " + title + ": " + message);
		pending.Add(new LocalNotificationTemplate { id = ++lastId, title = title, message = message });
		return lastId;
	}

	public void CancelAllLocalNotifications() { pending.Clear(); }

	public List<LocalNotificationTemplate> LoadPendingNotifications(bool includeAll) { return new List<LocalNotificationTemplate>(pending); }

	// The app was not opened from a notification.
	public void LocadAppLaunchNotificationId() { OnNotificationIdLoaded(-1); }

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

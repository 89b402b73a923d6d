/*
 * Starts OneSignal push notifications once. On iPhone during the first app session (session count
 * 0) the start is delayed by 60 seconds; otherwise it starts at once.
 */
using System.Collections.Generic;
using UnityEngine;
using Welrinor;

public class OneSignalPushNotifications : WelrinorSingleton<OneSignalPushNotifications>
{
    private bool isInited;

    public void Initialize ()
    {
		if (Application.platform == RuntimePlatform.IPhonePlayer && LocalAnalytics.Instance.GetAppSessionCount() == 0)
		{
			LeanTween.delayedCall(60f, () => InitNow());
		}
		else
		{
			InitNow();
		}
	}

    public void InitNow ()
    {
		// isInited makes repeat calls do nothing, such as the delayed call after a direct InitNow.
		if (!isInited)
		{
			isInited = true;
			OneSignal.Init ("ONESIGNAL_APP_ID",
			                "GOOGLE_PROJECT_NUMBER",
			                HandleNotification);
		}
	}

    private void HandleNotification (string message, Dictionary<string, object> additionalData,
	                                  bool isActive)
    {
		if (additionalData != null)
		{
		}
	}
}

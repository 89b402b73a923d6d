// Stand-in for the OneSignal push plug-in: prints what it would register; no notification arrives.
using System;
using System.Collections.Generic;

public class OneSignal
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	public static void Init(string appId, string googleProjectNumber, NotificationReceived handler)
	{
		Console.WriteLine("OneSignal: init app " + appId + " project " + googleProjectNumber);
	}
}

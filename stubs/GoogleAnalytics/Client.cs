// Stand-in for the Google Universal Analytics plug-in (GoogleAnalytics.Client, its hit types and settings): prints each hit to stdout.
using System;
using System.Collections.Generic;

public enum GoogleAnalyticsHitType { APPVIEW, EVENT, EXCEPTION }

public class GoogleAnalyticsSettings
{
	public static readonly GoogleAnalyticsSettings Instance = new GoogleAnalyticsSettings();
	public bool AutoExceptionTracking = true;
}

namespace GoogleAnalytics
{
	public static class Client
	{
		static string hitType = "event";
		static readonly List<string> fields = new List<string>();

		public static void SendEventHit(string category, string action, string label = "", int value = -1)
		{
			Console.WriteLine("GA: event " + category + "/" + action + " label=" + label + " value=" + value);
		}

		public static void SendTransactionHit(string transactionId, string affiliation, string currency, double revenue, double tax, double shipping)
		{
			Console.WriteLine("GA: transaction " + transactionId + " " + affiliation + " " + revenue + " " + currency);
		}

		public static void SendItemHit(string transactionId, string name, string sku, double price, int quantity, string category, string currency)
		{
			Console.WriteLine("GA: item " + transactionId + " " + sku + " " + name + " " + price + " " + currency + " x" + quantity + " " + category);
		}

		// A built hit: CreateHit, the Set* fields, then Send prints it.
		public static void CreateHit(GoogleAnalyticsHitType type)
		{
			hitType = type.ToString().ToLowerInvariant();
		}

		public static void SetScreenName(string name) { fields.Add("screen=" + name); }
		public static void SetCustomDimension(int index, string value) { fields.Add("cd" + index + "=" + value); }
		public static void SetEventCategory(string category) { fields.Add("category=" + category); }
		public static void SetEventAction(string action) { fields.Add("action=" + action); }
		public static void SetExceptionDescription(string description) { fields.Add("description=" + description); }
		public static void SetDocumentTitle(string title) { fields.Add("title=" + title); }
		public static void SetIsFatalException(bool fatal) { fields.Add("fatal=" + fatal); }

		public static void Send()
		{
			Console.WriteLine("GA: " + hitType + " " + string.Join(" ", fields));
			fields.Clear();
		}
	}
}

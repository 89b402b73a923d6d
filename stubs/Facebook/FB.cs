// Stand-in for the Facebook SDK's FB, FBResult and Facebook.HttpMethod: the state of SPFacebook's stand-in player; Graph calls answer from its data.
using System;
using System.Linq;
using Newtonsoft.Json;

namespace Facebook {
	public enum HttpMethod { GET }
}

public static class FB {
	public static bool IsInitialized { get { return SPFacebook.HasInstance && SPFacebook.instance.IsInited; } }
	public static bool IsLoggedIn { get { return SPFacebook.HasInstance && SPFacebook.instance.IsLoggedIn; } }
	public static string UserId { get { return IsLoggedIn ? SPFacebook.instance.UserId : string.Empty; } }
	public static string AccessToken { get { return IsLoggedIn ? "standin-token-" + UserId : string.Empty; } }
	public static DateTime AccessTokenExpiresAt { get { return DateTime.UtcNow.Date.AddDays(60); } }

	// Answers the queries whose results src parses (permissions, invitable friends); anything else fails.
	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback) {
		object data = null;
		if (IsLoggedIn && query.StartsWith("/me/permissions")) {
			data = new[] { "public_profile", "email", "user_friends", "publish_actions" }.Select(p => new { permission = p, status = "granted" });
		} else if (IsLoggedIn && query.StartsWith("/me/invitable_friends")) {
			data = SPFacebook.instance.player.invitable;
		}
		callback(data == null ? new FBResult(string.Empty, "Stand-in has no answer for " + query) : new FBResult(JsonConvert.SerializeObject(new { data }), null));
	}

	public static class AppEvents {
		public static void LogPurchase(float amount, string currency) { Console.WriteLine("FB: purchase event " + amount + " " + currency); }
	}
}

public class FBResult {
	public string Text, Error;

	public FBResult(string text, string error = null) {
		Text = text;
		Error = error;
	}
}

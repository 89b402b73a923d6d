// Stand-in for the Parse SDK's ParseUser and ParseFacebookUtils: sign-up, log-in and Facebook links against the local server file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Parse
{
	[ParseClassName("_User")]
	public class ParseUser : ParseObject
	{
		static ParseUser current;
		static string currentDevice;
		string password;

		[ParseFieldName("username")]
		public string Username
		{
			get { return GetProperty<string>(); }
			set { SetProperty(value); }
		}

		public string Password { set { password = value; } }

		// The device's session is read once per device (a new GAME_DATA_DIR or ParseLocalServer.Reset reads it again).
		public static ParseUser CurrentUser
		{
			get
			{
				if (currentDevice != UnityEngine.Application.persistentDataPath)
				{
					var id = ParseLocalServer.Session;
					var rec = id == null ? null : ParseLocalServer.Class(ParseLocalServer.Load(), "_User")[id] as JObject;
					currentDevice = UnityEngine.Application.persistentDataPath;
					current = rec == null ? null : (ParseUser)Load("_User", id, rec);
				}
				return current;
			}
		}

		// Signs the user in (or out, with null) on this device.
		internal static ParseUser SetCurrent(ParseUser user)
		{
			currentDevice = UnityEngine.Application.persistentDataPath;
			ParseLocalServer.Session = user == null ? null : user.ObjectId;
			return current = user;
		}

		internal static void Forget() { currentDevice = null; }

		public Task SignUpAsync()
		{
			return Run(() =>
			{
				if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(password)) throw new ParseException("Username and password are required.");
				if (Find(ParseLocalServer.Load(), "username", Username) != null) throw new ParseException("Account already exists for this username.");
				Save(new[] { this }, s => s["passwords"][ObjectId] = password);
				SetCurrent(this);
			});
		}

		public static Task<ParseUser> LogInAsync(string username, string password)
		{
			return Run(() =>
			{
				var s = ParseLocalServer.Load();
				var p = Find(s, "username", username);
				if (p == null || (string)s["passwords"][p.Name] != password) throw new ParseException("Invalid username/password.");
				return StartSession(p);
			});
		}

		public static void LogOut() { SetCurrent(null); }

		internal static JProperty Find(JObject s, string path, string value)
		{
			return ParseLocalServer.Class(s, "_User").Properties().FirstOrDefault(p => (string)p.Value.SelectToken(path) == value);
		}

		internal static ParseUser StartSession(JProperty p) { return SetCurrent((ParseUser)Load("_User", p.Name, (JObject)p.Value)); }
	}

	public static class ParseFacebookUtils
	{
		// Finds the user linked to this Facebook id, or signs up a new one linked to it.
		public static Task<ParseUser> LogInAsync(string userId, string accessToken, DateTime expiration)
		{
			return ParseObject.Run(() =>
			{
				// The access token is only stored, never checked. The Parse server validates
				// Facebook auth data before it logs in or links a user.
				var p = ParseUser.Find(ParseLocalServer.Load(), "authData.facebook.id", userId);
				if (p != null) return ParseUser.StartSession(p);
				var user = (ParseUser)ParseObject.Create("_User");
				user.Username = "fb:" + Guid.NewGuid().ToString("N");
				user["authData"] = AuthData(userId, accessToken, expiration);
				ParseObject.Save(new[] { user });
				return ParseUser.SetCurrent(user);
			});
		}

		public static Task LinkAsync(ParseUser user, string userId, string accessToken, DateTime expiration)
		{
			return ParseObject.Run(() =>
			{
				var p = ParseUser.Find(ParseLocalServer.Load(), "authData.facebook.id", userId);
				if (p != null && p.Name != user.ObjectId) throw new ParseException("This Facebook account is already linked to another user.");
				user["authData"] = AuthData(userId, accessToken, expiration);
				ParseObject.Save(new[] { user });
			});
		}

		public static bool IsLinked(ParseUser user)
		{
			object a;
			return user != null && user.data.TryGetValue("authData", out a) && a is IDictionary<string, object> && ((IDictionary<string, object>)a).ContainsKey("facebook");
		}

		static Dictionary<string, object> AuthData(string id, string token, DateTime expiration)
		{
			var fb = new Dictionary<string, object> { { "id", id }, { "access_token", token }, { "expiration_date", expiration } };
			return new Dictionary<string, object> { { "facebook", fb } };
		}
	}
}

// Stand-in for Unity's UnityEngine.PlayerPrefs (engine stand-in): kept in PlayerPrefs.json under persistentDataPath,
// read on first use, written on each change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, object> Data
		{
			get
			{
				if (data == null)
					data = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath), settings) : null;
				return data ?? (data = new Dictionary<string, object>());
			}
		}
		internal static void Forget() { data = null; }

		static void Set(string key, object value)
		{
			Data[key] = value;
			// Unity writes to disk only on Save or on quit; this stub rewrites the file on every
			// Set.
			Save();
		}
		static object Get(string key) { return Data.TryGetValue(key, out object v) ? v : null; }

		public static void SetInt(string key, int value) { Set(key, (long)value); }
		public static void SetFloat(string key, float value) { Set(key, (double)value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key) is long v ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key) is double v ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Get(key) as string ?? defaultValue; }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key)
		{
			if (Data.Remove(key))
				Save();
		}
		public static void Save()
		{
			if (data != null)
				File.WriteAllText(FilePath, JsonConvert.SerializeObject(data, settings));
		}
	}
}

// Stand-in for Anti-Cheat Toolkit's ObscuredInt, ObscuredBool and ObscuredPrefs: plain values, prefs stored through PlayerPrefs under the same keys.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		readonly int value;
		ObscuredInt(int value) { this.value = value; }
		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt o) { return o.value; }
		public override string ToString() { return value.ToString(); }
	}

	public struct ObscuredBool
	{
		readonly bool value;
		ObscuredBool(bool value) { this.value = value; }
		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool o) { return o.value; }
		public override string ToString() { return value.ToString(); }
	}

	public static class ObscuredPrefs
	{
		/// <summary>
		/// Each entry is a plain PlayerPrefs value under the given key, where the toolkit's
		/// ObscuredPrefs encrypts keys and values, so prefs saved by the toolkit are not found here
		/// and give the default.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : defaultValue; }
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
		public static float GetFloat(string key, float defaultValue = 0) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : defaultValue; }
		public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
		public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defaultValue; }
		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
		public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
	}
}

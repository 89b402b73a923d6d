/*
 * Stores dates and bools in PlayerPrefs. A date is kept as the decimal text of DateTime.ToBinary,
 * which keeps its UTC or local kind. A bool is kept as the int 1 or 0.
 */
using System;
using UnityEngine;

namespace Welrinor
{
	/// <summary>
	/// PlayerPrefs for dates (kept with their kind, UTC or local) and bools.
	/// </summary>
	public static class WelrinorPlayerPrefs
	{
		public static DateTime GetDate(string key, DateTime defaultValue = default(DateTime))
		{
			if (!PlayerPrefs.HasKey(key))
				return defaultValue;
			return DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(key)));
		}

		public static void SetDate(string key, DateTime value)
		{
			PlayerPrefs.SetString(key, value.ToBinary().ToString());
		}

		public static bool HasKey(string key)
		{
			return PlayerPrefs.HasKey(key);
		}

		public static bool GetBool(string key, bool defaultValue = false)
		{
			// Any stored int other than 0 reads as true.
			return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) != 0 : defaultValue;
		}

		public static void SetBool(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}
	}
}

using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Welrinor
{
	public static class WelrinorStringLib
	{
		/// <summary>
		/// The number in digits, with thousands separators when asked: 13000 as "13,000".
		/// </summary>
		public static string getNumberString(this long number, bool separators = false)
		{
			return number.ToString(separators ? "#,0" : "0", CultureInfo.InvariantCulture);
		}

		public static string getNumberString(this int number, bool separators = false)
		{
			return getNumberString((long)number, separators);
		}

		/// <summary>
		/// A countdown: "05:09" under an hour, "1:05:09" from an hour up; nothing below zero.
		/// </summary>
		public static string GetTimeString(TimeSpan time)
		{
			if (time < TimeSpan.Zero)
				time = TimeSpan.Zero;
			if (time.TotalHours >= 1)
				return string.Format("{0}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
			return string.Format("{0:00}:{1:00}", time.Minutes, time.Seconds);
		}

		public static string GetDaysString(long days)
		{
			return days == 1 ? "1 day" : days + " days";
		}

		/// <summary>
		/// Cuts text to at most maxLength characters.
		/// </summary>
		public static string Truncate(string text, int maxLength)
		{
			if (text == null || text.Length <= maxLength)
				return text;
			return text.Substring(0, maxLength);
		}

		/// <summary>
		/// Wraps each line at spaces so that no line runs past maxCharPerLine (a longer word stays
		/// whole); text already broken comes back unchanged.
		/// </summary>
		public static string Break(string text, int maxCharPerLine)
		{
			if (string.IsNullOrEmpty(text))
				return text;
			var result = new StringBuilder();
			foreach (string line in text.Split('\n'))
			{
				if (result.Length > 0)
					result.Append('\n');
				int lineLength = 0;
				foreach (string word in line.Split(' '))
				{
					if (lineLength > 0 && lineLength + 1 + word.Length > maxCharPerLine)
					{
						result.Append('\n');
						lineLength = 0;
					}
					else if (lineLength > 0)
					{
						result.Append(' ');
						lineLength++;
					}
					result.Append(word);
					lineLength += word.Length;
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// The amount in a store's price text, for logging: "Rs. 1,050.00" gives "1050.00".
		/// </summary>
		public static string getCurrencyString(string price)
		{
			return Regex.Replace(price ?? "", "[^0-9.]", "").Trim('.');
		}

		public static string ToCoolString(this Rect rect)
		{
			return string.Format("(x:{0}, y:{1}, w:{2}, h:{3})", rect.x, rect.y, rect.width, rect.height);
		}
	}
}

using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace Welrinor
{
	public static class WelrinorRandom
	{
		public static T pickRandom<T>(params T[] items)
		{
			return items[Random.Range(0, items.Length)];
		}

		public static T pickRandom<T>(List<T> items)
		{
			return items[Random.Range(0, items.Count)];
		}

		public static bool getRandomBool()
		{
			return Random.Range(0, 2) == 0;
		}

		/// <summary>
		/// True with the given chance in percent: 75 is true three times in four.
		/// </summary>
		public static bool getRandomWeightageBool(float percent)
		{
			return Random.Range(0f, 100f) < percent;
		}

		/// <summary>
		/// The result of the first band that holds value, or defaultResult when none does.
		/// </summary>
		public static TResult GetBetween<TResult, TValue>(TValue value, WelrinorBetween<TResult, TValue>[] bands, TResult defaultResult) where TValue : IComparable<TValue>
		{
			foreach (var band in bands)
			{
				if (band.Contains(value))
					return band.result;
			}
			return defaultResult;
		}

		/// <summary>
		/// Shuffles the list in place.
		/// </summary>
		public static void Shuffle<T>(this List<T> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = Random.Range(0, i + 1);
				T item = list[i];
				list[i] = list[j];
				list[j] = item;
			}
		}
	}
}

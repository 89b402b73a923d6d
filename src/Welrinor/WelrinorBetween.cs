using System;

namespace Welrinor
{
	/// <summary>
	/// A band from min to max, both included, that stands for result.
	/// </summary>
	public class WelrinorBetween<TResult, TValue> where TValue : IComparable<TValue>
	{
		public TResult result;
		public TValue min;
		public TValue max;

		public WelrinorBetween(TResult result, TValue min, TValue max)
		{
			this.result = result;
			this.min = min;
			this.max = max;
		}

		public bool Contains(TValue value)
		{
			return value.CompareTo(min) >= 0 && value.CompareTo(max) <= 0;
		}
	}
}

using UnityEngine;
using System.Collections;

namespace Welrinor
{
	public class TimeScalor : WelrinorSingleton<TimeScalor> 
	{
		/// <summary>
		/// Stack of earlier timeScale values so nested pauses restore in order.
		/// </summary>
		Stack prevTime = new Stack();

		/// <summary>
		/// True while a StopTime has not yet been matched by a StartTime.
		/// </summary>
		public bool IsPaused
		{
			get{ return prevTime.Count > 0;}
		}

		public void StopTime()
		{
			prevTime.Push( Time.timeScale );
			Time.timeScale = 0;
		}

		/// <summary>
		/// Without a saved value the scale resets to 1.
		/// </summary>
		public void StartTime()
		{
			if(prevTime.Count > 0)
			{
				Time.timeScale = (float)prevTime.Pop();
			}
			else
			{
				Time.timeScale = 1;
			}
		}

		void OnDestroy()
		{
			LeanTween.cancel(gameObject);
		}
	}
}

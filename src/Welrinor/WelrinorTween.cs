using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Welrinor
{
	/// <summary>
	/// Small timed effects run as coroutines on this kept object. The times are real seconds, so
	/// they also pass while TimeScalor has stopped the game's time.
	/// </summary>
	public class WelrinorTween : WelrinorSingleton<WelrinorTween>
	{
		/// <summary>
		/// The button is not interactable for that many seconds.
		/// </summary>
		public void ButtonInteractable(Button button, float seconds)
		{
			StartCoroutine(ButtonInteractableCor(button, seconds));
		}

		public void CrossFadeAlpha(CanvasGroup group, float alpha, float seconds)
		{
			StartCoroutine(CrossFadeAlphaCor(group, alpha, seconds));
		}

		/// <summary>
		/// Runs the action on the next frame.
		/// </summary>
		public void DelayFrame(Action action)
		{
			StartCoroutine(DelayFrameCor(action));
		}

		IEnumerator ButtonInteractableCor(Button button, float seconds)
		{
			button.interactable = false;
			float end = Time.realtimeSinceStartup + seconds;
			while (Time.realtimeSinceStartup < end)
				yield return null;
			if (button != null)
				button.interactable = true;
		}

		IEnumerator CrossFadeAlphaCor(CanvasGroup group, float alpha, float seconds)
		{
			float from = group.alpha;
			float start = Time.realtimeSinceStartup;
			float done = 0;
			while (done < 1 && group != null)
			{
				done = seconds > 0 ? Mathf.Clamp01((Time.realtimeSinceStartup - start) / seconds) : 1;
				group.alpha = Mathf.Lerp(from, alpha, done);
				yield return null;
			}
		}

		IEnumerator DelayFrameCor(Action action)
		{
			yield return null;
			action();
		}
	}
}

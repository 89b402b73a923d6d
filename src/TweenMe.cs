using System;
using UnityEngine;

/// <summary>
/// Opens its object by scaling it up from nothing, and closes it by scaling it down and hiding it.
/// </summary>
public class TweenMe : MonoBehaviour
{
	public float time = 0.3f;

	public void Show(Action onComplete = null)
	{
		LeanTween.cancel(gameObject);
		gameObject.SetActive(true);
		transform.localScale = Vector3.zero;
		LeanTween.scale(gameObject, Vector3.one, time).setOnComplete(() =>
		{
			if (onComplete != null)
				onComplete();
		});
	}

	public void Close(Action onComplete = null)
	{
		LeanTween.cancel(gameObject);
		LeanTween.scale(gameObject, Vector3.zero, time).setOnComplete(() =>
		{
			gameObject.SetActive(false);
			if (onComplete != null)
				onComplete();
		});
	}
}

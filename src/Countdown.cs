using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts 3, 2, 1 on its text, one second each, then hides and calls back.
/// </summary>
public class Countdown : MonoBehaviour
{
	public Text text;

	public void TurnOn(Action onDone)
	{
		gameObject.SetActive(true);
		StartCoroutine(Count(onDone));
	}

	IEnumerator Count(Action onDone)
	{
		for (int i = 3; i > 0; i--)
		{
			text.text = i.ToString();
			yield return new WaitForSeconds(1);
		}
		gameObject.SetActive(false);
		onDone();
	}
}

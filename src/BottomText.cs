/*
 * Sets a label and replays its show tween only when the text differs from the last value set.
 */
using UnityEngine;
using UnityEngine.UI;

public class BottomText : MonoBehaviour
{
	public Text text;
	public TweenMe tween;
	string prevText = string.Empty;

	public void SetText(string text)
	{
		if(text != prevText)
		{
			this.text.text = text;
			prevText = text;
			tween.Show();
		}
	}
}

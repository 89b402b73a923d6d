/*
 * Shows a speech bubble whose text types out letter by letter. Talk fades the CanvasGroup in,
 * shows the tail on the speaker's side and tweens the length of the visible prefix, resizing the
 * bubble for each prefix. Hide stops the typing, clears the text and sets alpha to zero, which
 * IsShowing reads as hidden.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform),typeof(CanvasGroup))]
public class WelrinorSpeechDialog : MonoBehaviour {
	const float MAX = 255;
	const float MARGIN = 60;
	public Text textUI;
	Color femaleBg = Color.white;
	Color maleBg = Color.white;
	CanvasGroup cg;
	RectTransform rt;

	public Image bground;
	public Image leftTail;
	public Image rightTail;

	void Awake()
	{
		rt = GetComponent<RectTransform> ();
		cg = GetComponent<CanvasGroup> ();
	}

	public bool IsShowing()
	{
		return isActiveAndEnabled && cg.alpha!=0;
	}

	public void Hide()
	{
		LeanTween.cancel (gameObject);
		DisplayText (string.Empty);
		cg.alpha = 0;
	}

	public void SetDialogColor(Color dialogBg)
	{
		leftTail.color = dialogBg;
		rightTail.color = dialogBg;
		bground.color = dialogBg;
	}

	public void Talk(string text,HostPosition pos=HostPosition.LEFT,AnimCharacter character=AnimCharacter.HOST,float speed=0.05f,float maxTypeTime=100)
	{
		// Total typing time is capped: 3000 characters at 0.05 s would take 150 s, which is over
		// 100, so speed becomes 100/3000 and typing takes 100 s.
		float t = speed * text.Length;
		if (t > maxTypeTime) 
		{
			speed = maxTypeTime / text.Length;
		}

		leftTail.gameObject.SetActive ( pos == HostPosition.LEFT);
		rightTail.gameObject.SetActive ( pos == HostPosition.RIGHT);

		Welrinor.WelrinorTween.Instance.CrossFadeAlpha (cg, 1, 1);
		// Tweens from 0 to the text length and shows the prefix up to the truncated value; a line
		// still typing is stopped first.
		LeanTween.cancel (gameObject);
		LeanTween.value (gameObject, delegate(float val) {
			DisplayText (text.Substring (0, (int)val));
		}, 0, text.Length, text.Length * speed); 

	}

	void DisplayText(string text)
	{
		SetHeight (text);
		textUI.text = text; 
	}

	void SetHeight(string text) {
		if (string.IsNullOrEmpty (text)) {
			return;
		}
		// Integer division adds a row per 20 characters: 45 characters give 60 + 36 × 3 = 168,
		// fewer than 20 give 96, which is raised to 150, and from 280 characters the height is
		// capped at 600.
		float h = Mathf.Clamp ( MARGIN + 36 * (1 + text.Length / 20), 150, 600);
		rt.sizeDelta = new Vector2 (rt.sizeDelta.x, h);
	}

	void SetColor(AnimCharacter character)
	{
		if (character == AnimCharacter.HERO) {
			bground.color = maleBg;
			leftTail.color = maleBg;
			rightTail.color = maleBg;
		} else if(character == AnimCharacter.HOST) {
			bground.color = femaleBg;
			leftTail.color = femaleBg;
			rightTail.color = femaleBg;
		}
	}
}

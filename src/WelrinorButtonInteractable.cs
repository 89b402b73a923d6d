/*
 * A button whose click only passes the button and time to the tween helper.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

[RequireComponent(typeof(Button))]
public class WelrinorButtonInteractable : WelrinorButtonBase
{
	public float time = 1f;

	public bool IsInteractable
	{
		set
		{
			if (button != null)
				button.interactable = value;
		}
		get
		{
			if (button != null)
				return button.interactable;
			return false;
		}
	}
		


	/// <summary>
	/// This does not call the base, so the click sound and added actions do not run.
	/// </summary>
	protected override void OnClick()
	{
		WelrinorTween.Instance.ButtonInteractable(button, time);
	}
}

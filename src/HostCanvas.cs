using UnityEngine;
using Welrinor;

/// <summary>
/// Shows the hero and the host at a side of the screen, plays their Animator triggers and makes
/// them talk through the speech dialog.
/// </summary>
public class HostCanvas : CanvasUISingletonSafe<HostCanvas>
{
	public Animator hero;
	public Animator host;
	public Transform left;
	public Transform right;
	public WelrinorSpeechDialog dialog;

	Animator Get(AnimCharacter character)
	{
		return character == AnimCharacter.HERO ? hero : host;
	}

	public void ShowAnim(HostTriggerNames trigger, HostPosition pos = HostPosition.RIGHT, AnimCharacter character = AnimCharacter.HOST)
	{
		if (pos == HostPosition.RANDOM)
			pos = WelrinorRandom.pickRandom(HostPosition.LEFT, HostPosition.RIGHT);
		Get(character).transform.SetParent(pos == HostPosition.LEFT ? left : right, false);
		Get(character).gameObject.SetActive(true);
		TriggerAnim(trigger, character);
	}

	public void TriggerAnim(HostTriggerNames trigger, AnimCharacter character)
	{
		Get(character).SetTrigger(trigger.ToString());
	}

	/// <summary>
	/// time is the typing time of the whole text; without it the text types at the dialog speed.
	/// </summary>
	public void Talk(string text, HostPosition pos, AnimCharacter character, float time = 0)
	{
		dialog.Talk(text, pos, character, time > 0 ? time / Mathf.Max(1, text.Length) : AppConfig.Dialog.TYPE_SPEED);
	}

	/// <summary>
	/// Ends the talk animation; the text stays up to be read until the next Talk or Hide.
	/// </summary>
	public void Stop()
	{
		TriggerAnim(HostTriggerNames.None, AnimCharacter.HERO);
		TriggerAnim(HostTriggerNames.None, AnimCharacter.HOST);
	}

	public new void Hide()
	{
		Hide(AnimCharacter.HERO);
		Hide(AnimCharacter.HOST);
	}

	public void Hide(AnimCharacter character)
	{
		Get(character).gameObject.SetActive(false);
		dialog.Hide();
	}

	public bool CanSkip()
	{
		return dialog.IsShowing();
	}
}

/*
 * Greets the player with a host animation, a spoken thanks and a red diamond gift when their level
 * reaches a new welcome milestone. `LevelToWelcome` turns the current level into a milestone, and
 * `Check` compares it with the last milestone thanked, which `Awake` loads from stored prefs.
 * After the gift is opened, `GiftUsed` grants diamonds, says goodbye and saves that milestone. The
 * milestone is saved only at that point, so an interrupted greeting shows again on the next run.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Welrinor;
using UnityEngine;

public class LevelUpThanks : MonoBehaviour
{
	public GiftUI giftUI;

	public MainCanvas mainCanvas;

	private const string PP_LAST_LEVEL = "LastLevelThanked";

	private int[] welcomeLevels = new int[]
	{
		3,
		5,
		7,
		9
	};

	private int lastLevelWelcomed;

	/// <summary>
	/// When true, `Check` skips the milestone and training tests and always greets.
	/// </summary>
	private bool test;

	private bool isQuitting;

	public LevelUpThanks()
	{
	}

	private void Awake()
	{
		this.lastLevelWelcomed = ObscuredPrefs.GetInt(PP_LAST_LEVEL, 0);
	}

	public bool Check()
	{
		if (!this.test)
		{
			// With no milestone reached yet, both sides are 0 and nothing is shown.
			if (this.lastLevelWelcomed >= this.LevelToWelcome() || HelpScreenConfig.Instance.IsTrainingActive())
			{
				return false;
			}
		}
		if (this.mainCanvas != null)
		{
			this.mainCanvas.HidePrefab();
		}
		HostCanvas.Instance.ShowAnim(HostTriggerNames.Hello, HostPosition.RIGHT, AnimCharacter.HERO);
		this.lastLevelWelcomed = this.LevelToWelcome();
		float delay = this.Speak(Communicator.GetLevelUpThanksMessage());
		// The gift waits until the thanks message has been spoken and its stop delay has passed.
		LeanTween.delayedCall(gameObject, delay, delegate()
		{
			HostCanvas.Instance.TriggerAnim(HostTriggerNames.Hello, AnimCharacter.HERO);
			this.giftUI.Show(GiftUI.GiftType.RED, GiftValue.DIAMOND, GiftUsed, null);
		}
		);
		return true;
	}

	/// <summary>
	/// Unity calls this before `OnDestroy` on exit, so the cleanup below is skipped during
	/// shutdown.
	/// </summary>
	private void OnApplicationQuit()
	{
		this.isQuitting = true;
	}

	private void OnDestroy()
	{
		if (!this.isQuitting)
		{
			// This cancels only the delays bound to `gameObject`. The goodbye delay in `GiftUsed`
			// is not bound to it.
			LeanTween.cancel(gameObject);
			if (HostCanvas.HasInstance)
			{
				HostCanvas.Instance.Hide();
			}
		}
	}

	private void GiftUsed()
	{
		// Picks one of 5, 5 and 7, so 5 is listed twice.
		HeadingCanvas.Instance.globalCoinsUI.AddCoinsDefault(Currency.DIAMOND, WelrinorRandom.pickRandom<int>(new int[]
		{
			5,
			5,
			7
		}), 0, 0f, false);
		float delay = this.Speak("Bye bye, we'll meet again");
		// This delay is not bound to `gameObject` and can run after this object is destroyed,
		// hence both checks.
		LeanTween.delayedCall(delay, delegate()
		{
			if (HostCanvas.HasInstance)
			{
				HostCanvas.Instance.Hide();
			}
			if (this.mainCanvas != null)
			{
				this.mainCanvas.ShowPrefab();
			}
		}
		);
		ObscuredPrefs.SetInt(PP_LAST_LEVEL, this.lastLevelWelcomed);
	}

	private int LevelToWelcome()
	{
		// From level 10 up, the level is rounded down to a multiple of 3. Level 10 or 11 gives 9,
		// and 12 gives 12.
		if (ManaManager.Instance.Level >= 10)
		{
			int modeLevel = ManaManager.Instance.Level % 3;
			return ManaManager.Instance.Level - modeLevel;
		}
		// Below 10, this returns the highest listed level not above the current one. Level 6 gives
		// 5, and level 2 gives 0.
		for (int i = this.welcomeLevels.Length - 1; i >= 0; i--)
		{
			if (ManaManager.Instance.Level >= this.welcomeLevels[i])
			{
				return this.welcomeLevels[i];
			}
		}
		return 0;
	}

	private float Speak(string text)
	{
		HostCanvas.Instance.ShowAnim(HostTriggerNames.Talk, HostPosition.RIGHT, AnimCharacter.HERO);
		// Talking lasts 0.04 s per character and the pause after it 0.03 s. A 25-character line
		// gives 1.0 + 0.75 = 1.75 s returned.
		float duration = 0.04f * text.Length;
		float stopDuration = 0.03f * text.Length;
		if (AppData.Instance.TestDialog)
		{
			duration = 0.5f;
			stopDuration = 0.5f;
		}
		HostCanvas.Instance.Talk(text, HostPosition.RIGHT, AnimCharacter.HOST, duration);
		LeanTween.delayedCall(gameObject, duration, delegate()
		{
			HostCanvas.Instance.Stop();
		}
		);
		return duration + stopDuration;
	}
}

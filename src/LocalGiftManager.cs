/*
 * Offers a pink gift whenever one is ready and none is on screen, polling in `Update` until the
 * shared gift UI exists and accepts it. Opening the gift grants a random currency amount and
 * resets the bonus event. It also opens a timer panel that auto-hides, and it completes the
 * local-gift training step the first time. If the gift is destroyed without being opened, it is
 * marked ready again and shown anew.
 */
using Welrinor;
using UnityEngine;

public class LocalGiftManager : MonoBehaviour
{
	public TweenSize sizeTweener;

	private bool isGiftReady;

	private bool isGiftVisible;

	private bool isTimerShowing;

	public LocalGiftManager()
	{
	}

	private void Start()
	{
		this.sizeTweener.Initialize();
	}

	private void GiftIsBursted(GiftValue value)
	{
		if (value == GiftValue.DIAMOND)
		{
			// Diamonds: 2 or 3, with 2 listed twice. Gold: 50, 100 or 200.
			HeadingCanvas.Instance.globalCoinsUI.AddCoinsDefault(Currency.DIAMOND, WelrinorRandom.pickRandom<int>(new int[]
			{
				2,
				2,
				3
			}), 0, 0f, false);
		}
		else if (value == GiftValue.GOLD)
		{
			HeadingCanvas.Instance.globalCoinsUI.AddCoinsDefault(Currency.GOLD, WelrinorRandom.pickRandom<int>(new int[]
			{
				50,
				100,
				200
			}), 0, 0f, false);
		}
		PlayEventManager.Instance[PlayEventManager.Event.LocalGiftBonus].Reset();
		// The panel is closed when this runs, so this call opens the timer panel with its 5 s
		// auto-hide.
		LeanTween.delayedCall(0.5f, delegate()
		{
			this.ButtonClicked();
		});
		// The trainer check runs only the first time a local gift is opened.
		if (!HelpScreenConfig.Instance.UserTraining.LocalGift)
		{
			HelpScreenConfig.Instance.CompletedLocalGift();
			LeanTween.delayedCall(2f, delegate()
			{
				if (HeadingCanvas.HasInstance && HeadingCanvas.Instance.menuTrainer != null)
				{
					HeadingCanvas.Instance.menuTrainer.Check();
				}
			});
		}
		this.isGiftVisible = false;
	}

	private void GiftIsDestroyed()
	{
		this.isGiftVisible = false;
		this.GiftIsReady();
	}

	public void GiftIsReady()
	{
		this.isGiftReady = true;
	}

	private void ShowGift()
	{
		// A true result from the weight-95 roll picks gold, otherwise diamonds.
		GiftValue value = (!WelrinorRandom.getRandomWeightageBool(95f)) ? GiftValue.DIAMOND : GiftValue.GOLD;
		if (HeadingCanvas.Instance.giftUI.Show(GiftUI.GiftType.PINK, value, delegate
		{
			this.GiftIsBursted(value);
		}, delegate
		{
			this.GiftIsDestroyed();
		}))
		{
			// If `Show` refuses, the flags stay unchanged and `Update` tries again on the next
			// frame.
			this.sizeTweener.Hide(false);
			this.isGiftVisible = true;
			this.isGiftReady = false;
		}
	}

	private void Update()
	{
		if (this.isGiftReady && !this.isGiftVisible && HeadingCanvas.HasInstance && HeadingCanvas.Instance.giftUI != null)
		{
			this.ShowGift();
		}
	}

	/// <summary>
	/// Toggles the panel. A click while it is open hides it at once, otherwise it opens for 5 s.
	/// </summary>
	public void ButtonClicked()
	{
		if (this.isTimerShowing)
		{
			this.AutoHide(0f);
		}
		else
		{
			this.isTimerShowing = true;
			this.sizeTweener.ShowAnimated();
			this.AutoHide(5f);
		}
	}

	private void AutoHide(float time)
	{
		// Estimated time keeps the hide working while timeScale is 0. An auto-hide still pending
		// is cancelled, so it cannot close a panel opened again.
		LeanTween.cancel(gameObject);
		LeanTween.delayedCall(gameObject, time, delegate()
		{
			if (this.isTimerShowing)
			{
				if (this.sizeTweener != null)
				{
					this.sizeTweener.HideAnimated();
				}
				this.isTimerShowing = false;
			}
		}).setUseEstimatedTime(true);
	}
}

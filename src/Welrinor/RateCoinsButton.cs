/*
 * Rate-me button that offers a random reward for rating the app. Awake removes the button when no
 * rating prompt is due and destroyIfRated is set. Start picks the reward from coins when the
 * config allows it. A click opens rating and records exitTime, and OnApplicationPause later
 * decides on return whether to grant the reward.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using System;

namespace Welrinor
{
	[RequireComponent(typeof(Button))]
	public class RateCoinsButton : WelrinorButtonBase
	{
		public Text coinsText;
		public int[] coins;
		public bool destroyIfRated = true;
		private int offeredCoins = 0;

		private bool addCoinsOnAppResume = false;
		DateTime exitTime;

		new void Awake()
		{
			base.Awake();
			if(!UniRate.Instance.ShouldPromptForRating() && destroyIfRated)
			{
				gameObject.SetActive(false);
				Destroy(gameObject);
			}
		}

		void OnEnable()
		{
			base.OnEnable();
			button.interactable = true;
		}

		// Use this for initialization
		void Start () 
		{
			if(ConfigDownloader.Config.Setting.CAN_AWARD_RATE)
			{
				if(coins != null && coins.Length > 0)
				{
					offeredCoins = WelrinorRandom.pickRandom(coins);
				}
			}

			if(coinsText != null && ConfigDownloader.Config.Setting.CAN_SHOW_AWARD_RATE)
			{
				coinsText.text = offeredCoins.ToString();
			}
		}
		
		protected override void OnClick()
		{
			base.OnClick();
			GoogleAnalytics.Client.SendEventHit("Button", "Rate Me", "", offeredCoins);
			UniRate.Instance.RateIfNetworkAvailable();
			exitTime = DateTime.UtcNow;
			button.interactable = false;
		}

		void AddingCoins()
		{
			if(HeadingCanvas.HasInstance)
			{
				HeadingCanvas.Instance.globalCoinsUI.AddCoinsDefault(Currency.DIAMOND, offeredCoins);
			}
		}

		void AwardCoins()
		{
			WelrinorLog.Info("awarding: "+ offeredCoins);
			// Zero means no reward was picked, either because the config disallowed it or because
			// coins was empty.
			if(offeredCoins == 0)
			{
				return;
			}
			MobileNativeMessage message = new MobileNativeMessage("Thank you","Added "+offeredCoins+" coins.");
			message.OnComplete += ()=>
			{
				AddingCoins();
			};
		}

		void OnApplicationPause(bool pause)
		{
			button.interactable = true;
			if(offeredCoins == 0)
			{
				return;
			}
			
			if(pause)
			{
				// Only a pause within 10 seconds of the click counts as leaving to rate; later
				// pauses set nothing.
				if(DateTime.UtcNow.Subtract(exitTime).TotalSeconds < 10)
				{
					WelrinorLog.Dbg("Adding  addCoinsOnAppResume");
					addCoinsOnAppResume = true;
				}
			}
			if(!pause && addCoinsOnAppResume)
			{
				// Example with RATE_ME_DELAY 30: a click at 0 and a pause at 3 set the flag.
				// Resuming at 40 awards, marks this version rated and hides the button. Resuming
				// at 20 only shows the review notice. Either way the flag is cleared.
				if(DateTime.UtcNow.Subtract(exitTime).TotalSeconds > ConfigDownloader.Config.Setting.RATE_ME_DELAY)
				{
					WelrinorLog.Dbg("Giving coins ");
					AwardCoins();
					UniRate.Instance.ratedThisVersion = true;
					gameObject.SetActive(false);
				}
				else
				{
					WelrinorLog.Dbg("faking  coins ");
					SA_Singleton<UM_NotificationController>.instance.ShowNotificationPoup("","Please give a good review");
					UniRate.Instance.ratedThisVersion = false;
				}
				WelrinorLog.Dbg("removing  addCoinsOnAppResume");
				addCoinsOnAppResume = false;
			}
		}
	}
}

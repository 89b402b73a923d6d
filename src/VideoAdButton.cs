/*
 * Rewarded-video button: on enable, it picks a coin offer from coins and shows it. On click, it
 * plays the click sound and asks AdvManager for a rewarded video, passing RewardPlayer as the
 * reward callback. The local VIDEO_AD_VIEWED counter rises on every click, whether or not a video
 * is shown.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Welrinor;

[RequireComponent (typeof(Button))]
public class VideoAdButton : WelrinorButtonInteractable
{
    public Text coinsText;
    public int[] coins;
    public UnityEvent reward;

    private int offeredCoins;

    void RewardPlayer ()
    {
		// Gold is added only for a positive offer, and the reward event runs either way.
		if (offeredCoins > 0)
		{
			HeadingCanvas.Instance.globalCoinsUI.AddCoinsDefault (Currency.GOLD, offeredCoins, 0, 0.5f, false);
		}
		
		if (reward != null)
		{
			reward.Invoke ();
		}
	}

    void OnEnable ()
    {
		base.OnEnable ();
		// When coins is null or empty, offeredCoins keeps its last value, which is 0 if it was
		// never set.
		if (coins != null && coins.Length > 0)
		{
			offeredCoins = WelrinorRandom.pickRandom<int> (coins);
		}
		if (coinsText != null)
		{
			coinsText.text = offeredCoins.ToString ();
		}
	}

    protected override void OnClick ()
    {
		WelrinorLog.Dbg ("ShowRewardedVideo clicked");
		if (AudioManager.HasInstance)
		{
			AudioManager.Instance.Clicked ();
		}
		
		if (AdvManager.HasInstance)
		{
			AdvManager.Instance.ShowRewardedVideo (
				new System.Action (() => RewardPlayer ())
			);
		}

		if (LocalAnalytics.HasInstance)
		{
			LocalAnalytics.Instance.getEvent (LocalAnalytics.ProfilerEventType.VIDEO_AD_VIEWED).Increment ();
		}
	}

	/// <summary>
	/// Extra debug buttons at x 500, shown only while AdvManager.test is set.
	/// </summary>
	void OnGUI ()
	{
		if (AdvManager.HasInstance && AdvManager.Instance.test)
		{
			int w = 200;
			int h = 100;
			int x = 500;
			int y = 20;
			int yOffset = 150;
				
			if (GUI.Button (new Rect (x, y, w, h), "chartboost video") && AdvManager.Instance.CBInited)
			{
				ChartboostSDK.Chartboost.showRewardedVideo (ChartboostSDK.CBLocation.Default);
			}
			else if (GUI.Button (new Rect (x, y + yOffset, w, h), "unity video"))
			{
				UnityAdsState.Instance.ShowRewardedVideo ();
			}
		}
	}

}

/*
 * A button that destroys itself for premium users when enabled and shows a random badge number. On
 * click, it plays the click sound, shows an interstitial without Chartboost and, 0.6 seconds
 * later, asks AdvManager for the more-apps screen.
 */
using UnityEngine;
using UnityEngine.UI;

using Welrinor;

[RequireComponent (typeof(Button))]
public class MoreAppsAdButton : WelrinorButtonInteractable
{
    public Text badgeCountText;

    void HandlePurchaseUpdated ()
    {
		if (AdvManager.Instance.IsPremiumUser ())
		{
			Destroy (gameObject);
		}
	}

    void OnEnable ()
    {
		base.OnEnable ();
		HandlePurchaseUpdated ();
		if (badgeCountText != null)
		{
			badgeCountText.text = WelrinorRandom.pickRandom<int> (3, 5, 2, 6).ToString ();
		}
	}

    public bool HasAd ()
    {
		if (AdvManager.Instance.CBInited)
		{
			return ChartboostSDK.Chartboost.hasMoreApps (ChartboostSDK.CBLocation.Default);
		}
		return false;
	}

    protected override void OnClick ()
    {
		if (AudioManager.HasInstance)
		{
			AudioManager.Instance.Clicked ();
		}
		
		AdvManager.Instance.ShowInterstitial (true);
		
		LeanTween.delayedCall (gameObject, 0.6f, () =>
			{
				AdvManager.Instance.ShowMoreApps ();
			}
		);
	}

    void OnDestroy ()
    {
		// Cancels the delayed more-apps call tied to this object so it can't run after the button
		// is gone.
		LeanTween.cancel (gameObject);
	}
}

/*
 * Keeps an iAd interstitial loaded through the iAdBannerController singleton. Start subscribes to
 * its load and finish events and requests the first ad. The ready flag turns on when an ad loads
 * and off when one finishes, and finishing requests another ad. ShowInterstitial also schedules a
 * reload five seconds after showing.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Welrinor;

public class IAdState : WelrinorSingletonSafe<IAdState>
{
	private bool isInterstitialLoaded = false;

	private void Start() {
		iAdBannerController.instance.InterstitialAdDidLoadAction += () => {
			isInterstitialLoaded=true;
		};
		iAdBannerController.instance.InterstitialAdDidFinishAction += InterstitialFinished;
		iAdBannerController.instance.LoadInterstitialAd ();
	}

	public bool IsInterstitialReady() {
		return isInterstitialLoaded;
	}

	public void ShowInterstitial() {
		iAdBannerController.instance.ShowInterstitialAd ();
		WelrinorLog.Dbg ("IAdState.ShowInterstitial: Hiding Game: ");
		LeanTween.delayedCall(gameObject, 5.0f, () => {
			iAdBannerController.instance.LoadInterstitialAd();
		});
	}

	private void InterstitialFinished() {
		isInterstitialLoaded=false;
		iAdBannerController.instance.LoadInterstitialAd();
	}

	private void OnDestroy() {
		base.OnDestroy ();
		LeanTween.cancel (gameObject);
	}

	
}

// Stand-in for Stan's Assets' iAdBannerController: an interstitial is ready at once and "shown" at once.
using System;

public class iAdBannerController : SA_Singleton<iAdBannerController> {
	public Action InterstitialAdDidLoadAction = delegate {}, InterstitialAdDidFinishAction = delegate {};

	public void LoadInterstitialAd() { InterstitialAdDidLoadAction(); }

	public void ShowInterstitialAd() {
		Console.WriteLine("iAd: interstitial shown");
		InterstitialAdDidFinishAction();
	}
}

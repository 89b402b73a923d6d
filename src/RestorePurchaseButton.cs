/*
 * Button that restores in-app purchases and exists only on iOS players.
 */
using UnityEngine;

public class RestorePurchaseButton : WelrinorButtonInteractable {

	void Awake () {
		base.Awake ();
		if(Application.platform != RuntimePlatform.IPhonePlayer) {
			// On any other platform the button destroys itself, so it never shows there.
			Destroy(gameObject);
		}
	}

	protected override void OnClick () {
		base.OnClick ();

		UM_InAppPurchaseManager.instance.RestorePurchases();
	}
}

/*
 * Starts a Facebook login on click, but only when the SDK is initialized and no user is logged in.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class FbLoginButton : WelrinorButtonBase {
	protected override void OnClick () {
		base.OnClick ();
		
		if (FB.IsInitialized && !FB.IsLoggedIn) {
			FacebookManager.Instance.Login ();
		}
	}
}

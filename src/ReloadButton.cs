/*
 * Button that reloads the scene currently loaded when it is clicked.
 */
using UnityEngine;
using Welrinor;

[RequireComponent(typeof(UnityEngine.UI.Button))]
public class ReloadButton : WelrinorButtonBase {

	protected override void OnClick () {
		base.OnClick ();
		Application.LoadLevel(Application.loadedLevel);
	}
}

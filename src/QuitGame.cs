/*
 * While enabled, this component is registered with the escape handler. When escape fires while the
 * main canvas is active, it asks whether to exit. Yes quits the app and More opens a store search.
 */
using UnityEngine;

using System.Collections.Generic;
using Welrinor;

public class QuitGame : MonoBehaviour, IEscape {
	public CanvasUI main;


	void IEscape.Escaped ()
	{
		if (main.isActive)
			Close ();
	}

	void OnEnable(){
		WelrinorEscape.Instance.Add( this );
	}
	
	void OnDisable(){
		if (WelrinorEscape.HasInstance)
			WelrinorEscape.Instance.Remove( this );
	}

	void Close()
	{
		WelrinorDialog.Instance.Show ("Do you want to exit?", "Bollywood Games", new string[]{"Yes", "More"}, true, null, false)
			.Closed += ((buttonText) => {

				if (buttonText == "Yes"){
					Application.Quit();
				}else if (buttonText == "More"){
					Application.OpenURL("market://search?q=pub:gamestudio.example");
				}
			});
	}


}

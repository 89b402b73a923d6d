/*
 * Button that stores its configured celebrity as the player's choice and then loads the welcome
 * scene.
 */
using UnityEngine;

public class SelectClanButton : WelrinorButtonInteractable {
	public Celebrity celeb;

	protected override void OnClick () {
		base.OnClick ();
		AppData.Instance.SetMyCelebrity(celeb);
		Application.LoadLevel(Constants.Levels.WELCOME);
	}
}

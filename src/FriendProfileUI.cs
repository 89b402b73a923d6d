/*
 * Opens another user's profile. Ask and poke buttons appear only when logged in and that user's
 * Facebook id is in the loaded friend ids. Each button targets that id through
 * FbAppRequestManager.
 */
using UnityEngine;
using System;
using Welrinor;

public class FriendProfileUI : CanvasUISingletonSafe<FriendProfileUI> {
	public PlayerProfileUI playerToShow;
	public GameObject fbBegButtons;

	public void Initialize (WelrinorUser user) {
		Show ();
		playerToShow.InitializeUI (user, false);
		// Hidden first so buttons shown for an earlier profile do not stay visible.
		fbBegButtons.SetActive (false);

		if(FB.IsLoggedIn 
			&& !string.IsNullOrEmpty(user.FacebookId)
			&& SPFacebook.HasInstance 
			&& SPFacebook.instance.friendsIds.Contains(user.FacebookId)) 
		{
			fbBegButtons.SetActive (true);
		}
	}

	public void AskGold () {
		FbAppRequestManager.Instance.AskItem (FbAppRequestManager.Item.GOLD, playerToShow.user.FacebookId);
	}

	public void AskDiamond () {
		FbAppRequestManager.Instance.AskItem (FbAppRequestManager.Item.DIAMOND, playerToShow.user.FacebookId);
	}

	public void Poke () {
		FbAppRequestManager.Instance.Poke(playerToShow.user.FacebookId);
	}
}

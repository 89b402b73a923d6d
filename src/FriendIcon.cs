/*
 * Shows one friend's name, level and photo and passes clicks back through delegates. Initialize
 * fills the row from a user. InitializeDummy shows a placeholder with no user, so callbacks then
 * receive null. Users with a Facebook id hide the device-only marker and may show a new-friend
 * gift button; users without one show the marker and never the gift button.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class FriendIcon : PhotoUIBase {
	public Image icon;
	public Text playerNameText;
	public Text levelText;
	public WelrinorButtonAnimated newFriendGift;

	public GameObject deviceOnly;

	public delegate void OnFriendIconClicked (WelrinorUser user);
	public delegate void OnNewFriendGiftIconClicked (WelrinorUser user, UnityEngine.Transform giftParent);

	OnFriendIconClicked onClick;
	OnNewFriendGiftIconClicked onGiftClick;

	public void InitializeDummy(OnFriendIconClicked onClick = null, OnNewFriendGiftIconClicked onGiftClick = null)
	{
		playerNameText.text = "...";
		levelText.text = "";
		this.user = null;
		this.onClick = onClick;
		this.onGiftClick = onGiftClick;
	}

	public void Initialize (WelrinorUser user, bool newFriend = false, OnFriendIconClicked onClick = null, OnNewFriendGiftIconClicked onGiftClick = null) {
		base.Initialize (user);
		levelText.text = Welrinor.WelrinorStringLib.getNumberString (user.Level);
		this.onClick = onClick;
		this.onGiftClick = onGiftClick;

		if (!string.IsNullOrEmpty (user.FacebookId)) {
			deviceOnly.SetActive(false);
			
			if (newFriend) {
				newFriendGift.gameObject.SetActive (true);
				newFriendGift.ShowHelp (true);
			} 
			else {
				newFriendGift.gameObject.SetActive (false);
			}
		} 
		else {
			deviceOnly.SetActive(true);
			newFriendGift.gameObject.SetActive (false);
		}
	}

	protected override void SetName (string name) {
		base.SetName (name);
		// Empty names leave the previous text; other names are shortened by
		// WelrinorStringLib.Truncate with 10.
		if(this != null && playerNameText != null && !string.IsNullOrEmpty(name)) playerNameText.text = WelrinorStringLib.Truncate(name, 10);
	}
	
	protected override void SetPlayerAvtaar (Texture2D image) {
		base.SetPlayerAvtaar (image);
		if(this != null && image != null) icon.sprite = WelrinorUILib.spriteFromTexture2d(image);
	}

	public void FriendGiftClicked () {
		// After InitializeDummy the callback gets a null user, and the gift button is hidden only
		// when a user is set.
		if (onGiftClick != null)
			onGiftClick (user, this.transform);
		if (user != null) {
			newFriendGift.gameObject.SetActive (false);
		}
	}

	public void IconClicked () {
		if(onClick != null) 
		{
			onClick(user);
		}
	}
}

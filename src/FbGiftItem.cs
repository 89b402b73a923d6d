/*
 * Shows one pending gift request as a row whose sprites follow its action type and gift id. The
 * name and photo come from the loaded friends list. If the sender is missing from it, the row
 * shows the request's own sender name and retries once friends finish loading. Clicking hands the
 * request to the callback, then marks the row completed and destroys it.
 */
using System;
using UnityEngine;
using Welrinor;
using UnityEngine.UI;

public class FbGiftItem : MonoBehaviour {
	public Image playerPhoto;
	public Text playerName;
	public Image actionImage;
	public Image bground;

	public Sprite acceptDiamond;
	public Sprite acceptGold;
	public Sprite sendDiamond;
	public Sprite sendGold;
	public Sprite completed;
	public Sprite acceptBg;
	public Sprite giveBg;

	Action<FBAppRequest> onAccept;

	FBAppRequest req;

	/// <summary>
	/// Requests without an Object are logged and ignored, leaving no request or callback set.
	/// </summary>
	public void Initialize(FBAppRequest req, Action<FBAppRequest> onAccept = null) {
		if (req.Object == null) {
			WelrinorLog.Error("FbGiftItem. Initialize Exception Request: " + req);
			return;
		}

		this.onAccept = onAccept;
		this.req = req;

		SetButtonImage();

		LoadContentFromFb();
	}

	void LoadContentFromFb()
	{
		FacebookUserInfo friend = null;
		if (SPFacebook.instance.friends != null && SPFacebook.instance.friends.TryGetValue(req.FromId, out friend)) {
			playerName.text = friend.name;
			DownloadImage.Instance.Download(friend.GetProfileUrl(FacebookProfileImageSize.normal), image => {
				// The row may be destroyed before the image arrives.
				if (playerPhoto != null)
					playerPhoto.overrideSprite = WelrinorUILib.spriteFromTexture2d(image);
			});
		}
		else
		{
			playerName.text = req.FromName;
			// FbFriendsLoaded unsubscribes before retrying, so each retry leaves at most one
			// handler attached.
			SPFacebook.instance.OnFriendsDataRequestCompleteAction += FbFriendsLoaded;
		}

		playerName.GetComponent<TruncateName>().Refresh();
	}

	void FbFriendsLoaded(FBResult res)
	{
		SPFacebook.instance.OnFriendsDataRequestCompleteAction -= FbFriendsLoaded;
		if(string.IsNullOrEmpty(res.Error)) LoadContentFromFb();
	}

	void OnDestroy()
	{
		// A row destroyed before the friends list loads stops waiting for it.
		if(SPFacebook.HasInstance) SPFacebook.instance.OnFriendsDataRequestCompleteAction -= FbFriendsLoaded;
	}

	void SetButtonImage () {
		// AskFor rows get send sprites and the give background; SendTo rows get accept sprites. An
		// unknown id keeps the current action sprite but still sets the background.
		if (req.ActionType == FBAppRequestActionType.AskFor) {
			if (req.Object.Id == FbAppRequestManager.GoldId) {
				// P_GOLD
				actionImage.overrideSprite = sendGold;
			} else if (req.Object.Id == FbAppRequestManager.DiamondId) {
				// P_DIAMOND
				actionImage.overrideSprite = sendDiamond;
			}
			bground.overrideSprite = giveBg;
		} else if (req.ActionType == FBAppRequestActionType.SendTo) {
			if (req.Object.Id == FbAppRequestManager.GoldId) {
				// P_GOLD
				actionImage.overrideSprite = acceptGold;
			} else if (req.Object.Id == FbAppRequestManager.DiamondId) {
				// P_DIAMOND
				actionImage.overrideSprite = acceptDiamond;
			}
			bground.overrideSprite = acceptBg;
		}
	}

	public void ButtonClicked () {
		actionImage.GetComponent<Button>().interactable = false;
		if (onAccept != null) onAccept(req);
		// Both delayed callbacks check for Unity's destroyed-object null, since the row may
		// already be gone.
		LeanTween.delayedCall(0.1f, () => {
			if (this != null && actionImage != null)
				actionImage.overrideSprite = completed;
		});
		LeanTween.delayedCall(0.75f, () => {
			if (this != null && gameObject != null)
				Destroy(gameObject);
		});
	}
}

/*
 * Builds the gift panel from SPFacebook's app requests. Each load keeps requests that are not
 * deleted, carry a gold or diamond object, are past the cooldown and are not duplicates. It then
 * rebuilds the rows: AskFor rows go under sendParent and SendTo rows under acceptParent. Accepting
 * a request stores its cooldown time, sends the item back or credits currency, and deletes the
 * request. Hiding after the panel was opened while logged in first offers a give-all popup, unless
 * a give-all already happened or the popup was already shown.
 */
using System;
using System.Collections.Generic;
using Welrinor;

public class FbGiftsUI : CanvasUISingletonSafe<FbGiftsUI> {
	public FbGiftItem giftItemPrefab;
	public UnityEngine.Transform acceptParent;
	public UnityEngine.Transform sendParent;

	private List<FBAppRequest> pendingValidRequest = new List<FBAppRequest>();

	/// <summary>
	/// A request counts only when more than 10 hours have passed since the stored time for that
	/// sender, gift and action type.
	/// </summary>
	public const int MIN_GIFT_HOURS = 10;

	bool opened = false;
	bool givenAll = false;

	public bool SendGiftDialogShown;

	/// <summary>
	/// Flips on each GiveAll, so successive calls alternate between gold and diamond, starting with
	/// gold.
	/// </summary>
	bool toSendGold = true;

	/// <summary>
	/// Seconds between staggered credits in AcceptAll. Example: the third gold accept waits 2 *
	/// 0.12 = 0.24 s.
	/// </summary>
	const float DELTA_ACCEPT = 0.12f;

	void Awake() {
		base.Awake ();

		HeadingCanvas.Instance.fbGiftUI = this;
		HeadingCanvas.Instance.FbGiftsAvailable(false);

		SPFacebook.instance.OnAppRequestsLoaded += OnAppRequestsLoaded;
		// Builds the list at once from the requests already loaded, without waiting for the event.
		OnAppRequestsLoaded(null);
	}

	void OnDestroy()
	{
		// Cancels delayed calls tied to this object, which covers the AcceptAll refresh and the
		// pending credits.
		LeanTween.cancel(this.gameObject);
		if(SPFacebook.HasInstance) SPFacebook.instance.OnAppRequestsLoaded -= OnAppRequestsLoaded;
	}

	public void Show() {
		if (this == null)
			return;

		base.Show ();

		OnAppRequestsLoaded(null);

		opened = true;

		if(AudioManager.HasInstance) AudioManager.Instance.FbGiftUIOpen();
	}

	public void ShowFbGiftsPopup(Action onDecline = null)
	{
		// Set before the popup opens so Hide never offers it a second time.
		SendGiftDialogShown = true;
		var popup = WelrinorDialog.Instance.Show(Communicator.GetSendFbGiftPopupMessage(), 
			"Free Gifts", 
			new string[]{"Ok"}, true);
		popup.Closed += (string res) => {
			if(res == "Ok")
			{
				GiveAll();
			}
			else
            {
                if(onDecline != null) onDecline();
            }
		};
	}

	public void Hide () {
		if(!givenAll 
			&& !SendGiftDialogShown
			&& opened
			&& FB.IsLoggedIn) 
		{
			// Declining hides the panel through the callback; Ok runs GiveAll, and the panel stays
			// open.
			ShowFbGiftsPopup(() => base.Hide());
		}
		else
		{
			base.Hide ();
		}
	}

	void OnAppRequestsLoaded(FBResult result) {
		// Each pass starts a new list, so IsUniqueGiftRequest compares only against requests kept
		// earlier in the same pass.
		pendingValidRequest = new List<FBAppRequest>();
		foreach (FBAppRequest req in SPFacebook.instance.AppRequests) {
			if (req.State != FBAppRequestState.Deleted && req.Object != null) {
                if (req.ActionType == FBAppRequestActionType.AskFor && ValidTimedRequest(req) && IsUniqueGiftRequest(req)) {
					pendingValidRequest.Add (req);
				}
                else if (req.ActionType == FBAppRequestActionType.SendTo && ValidTimedRequest(req) && IsUniqueGiftRequest(req)) {
					pendingValidRequest.Add (req);
				}
			}
		}
		InitializeUI ();

		if(HeadingCanvas.HasInstance) HeadingCanvas.Instance.FbGiftsAvailable(pendingValidRequest.Count > 0);
	}

	/// <summary>
	/// A request is a duplicate when an earlier kept one has the same sender, action type and
	/// object id, so only the first of each group is shown.
	/// </summary>
	bool IsUniqueGiftRequest(FBAppRequest request)
	{
		foreach (FBAppRequest req in pendingValidRequest) {
			if(req.FromId == request.FromId 
				&& req.ActionType == request.ActionType 
				&& req.Object.Id == request.Object.Id
				&& req.State != FBAppRequestState.Deleted)
			{
				return false;
			}
		}
		return true;
	}
	
	bool ValidTimedRequest(FBAppRequest request)
	{
		// Unknown gift ids are rejected. Example: a stored time 11 hours ago gives 11 > 10 and is
		// valid; exactly 10 hours is not.
		DateTime dt = DateTime.MinValue;
		if (request.Object.Id == FbAppRequestManager.GoldId) {
			// P_GOLD
			dt = GiftStateManager.Instance.GetGoldTime(request.FromId, request.ActionType);
		} else if (request.Object.Id == FbAppRequestManager.DiamondId) {
			// P_DIAMOND
			dt = GiftStateManager.Instance.GetDiamondTime(request.FromId, request.ActionType);
		} else {
			return false;
		}
		
		return DateTime.UtcNow.Subtract(dt).TotalHours > MIN_GIFT_HOURS;
	}

	void InitializeUI () {
		// Destroys all existing rows, inactive ones included, before recreating them.
		foreach(FbGiftItem item in acceptParent.GetComponentsInChildren<FbGiftItem>(true)) {
			Destroy(item.gameObject);
		}
		foreach(FbGiftItem item in sendParent.GetComponentsInChildren<FbGiftItem>(true)) {
			Destroy(item.gameObject);
		}

		foreach (FBAppRequest req in pendingValidRequest) {
			UnityEngine.Transform parent = null;
			if (req.ActionType == FBAppRequestActionType.AskFor) {
				parent = sendParent;
			} else if (req.ActionType == FBAppRequestActionType.SendTo) {
				parent = acceptParent;
			} else {
				return;
			}

			FbGiftItem item = (FbGiftItem) Instantiate (giftItemPrefab);
			item.transform.SetParent (parent, false);
			item.Initialize (req, r => AcceptRequest (r));
		}
	}

	/// <summary>
	/// Only SendTo requests are accepted here. Gold and diamond keep separate counters, so the
	/// first of each kind is credited at once and the rest step by DELTA_ACCEPT.
	/// </summary>
	public void AcceptAll () {
		int countGold =  0;
		int countDiamond = 0;
		foreach (FBAppRequest req in pendingValidRequest) {
			if (req.ActionType == FBAppRequestActionType.SendTo) {
				if (req.Object.Id == FbAppRequestManager.GoldId) { /* P_GOLD */
					AcceptRequest (req, countGold++ * DELTA_ACCEPT);
				} else if (req.Object.Id == FbAppRequestManager.DiamondId) { /* P_DIAMOND */
					AcceptRequest (req, countDiamond++ * DELTA_ACCEPT);
				}
			}
		}

		// Rebuilds the list 5 s later; the call is tied to gameObject, so OnDestroy cancels it.
		LeanTween.delayedCall(this.gameObject, 5, () => {
			if(this != null) OnAppRequestsLoaded(null);
		});
	}

	public void GiveAll()
	{
		givenAll = true;
		FbAppRequestManager.Instance.SendItemToAll (toSendGold ? FbAppRequestManager.Item.GOLD : FbAppRequestManager.Item.DIAMOND);
		toSendGold = !toSendGold;

		// Not tied to gameObject, so OnDestroy does not cancel it; the this check stops it after
		// destroy.
		LeanTween.delayedCall(2, () => {
			if(this != null) OnAppRequestsLoaded(null);
		});

		HelpScreenConfig.Instance.CompletedFbGiftGiven();
	}

	void AcceptRequest(FBAppRequest req, float delay = 0f) {
		// Requests already marked Deleted are skipped entirely.
		if (req.State == FBAppRequestState.Deleted) {
			return;
		}

		// The cooldown time is stored before anything is sent or credited, so the next load hides
		// this sender's request for this gift and action type for 10 hours.
		if (req.ActionType == FBAppRequestActionType.AskFor) {
			if (req.Object.Id == FbAppRequestManager.GoldId) {
				// P_GOLD
				GiftStateManager.Instance.SetGoldTime (req.FromId, req.ActionType);
				FbAppRequestManager.Instance.SendItem (FbAppRequestManager.Item.GOLD, req.FromId);
			} else if (req.Object.Id == FbAppRequestManager.DiamondId) {
				// P_DIAMOND
				GiftStateManager.Instance.SetDiamondTime (req.FromId, req.ActionType);
				FbAppRequestManager.Instance.SendItem (FbAppRequestManager.Item.DIAMOND, req.FromId);
			}
		} else if (req.ActionType == FBAppRequestActionType.SendTo) {
			if (req.Object.Id == FbAppRequestManager.GoldId) {
				// P_GOLD
				GiftStateManager.Instance.SetGoldTime(req.FromId, req.ActionType);
				LeanTween.delayedCall(this.gameObject, delay, () => {
					// Credits 100 gold after the stagger delay, and only if HeadingCanvas still
					// exists.
					if(HeadingCanvas.HasInstance) HeadingCanvas.Instance.globalCoinsUI.AddCoinsDefault(Currency.GOLD, 100, 0, 0, false);
				});
			} else if (req.Object.Id == FbAppRequestManager.DiamondId) {
				// P_DIAMOND
				GiftStateManager.Instance.SetDiamondTime(req.FromId, req.ActionType);
				LeanTween.delayedCall(this.gameObject, delay, () => {
					if(HeadingCanvas.HasInstance) HeadingCanvas.Instance.globalCoinsUI.AddCoinsDefault(Currency.DIAMOND, 1, 0, 0, false);
				});
			}
		}
			
		// Runs for every request that reaches here, including ids that matched no branch above.
		req.Delete ();
	}
}

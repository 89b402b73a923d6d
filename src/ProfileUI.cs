/*
 * Runs the profile screen and its friends leaderboard strip. Awake registers the panel with
 * HeadingCanvas. Start and the ParseManager friend and user events all call Refresh, which
 * rebuilds the strip of FriendIcon slots from the loaded friends list. Each icon gets two
 * callbacks back into this class: one opens a friend's profile, and one claims a one-time diamond
 * gift. A null friend, which comes from a dummy slot, sends either callback into the Facebook
 * invite flow.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Welrinor;
using UnityEngine.UI;

public class ProfileUI : Welrinor.CanvasUISingletonSafe<ProfileUI> {

	/// <summary>
	/// Diamonds granted per friend gift; this is also the minimum number of leaderboard slots.
	/// </summary>
	public const int FREE_DIAMOND = 3;

	public FriendProfileUI friendProfileUI;
	public PlayerProfileUI playerToShow;
	public Transform leaderBoardParent;
	public FriendIcon leaderBoardPrefab;
	public Text newGiftDiamondValueText;

	void Awake () {
		base.Awake ();
		HeadingCanvas.Instance.profileUI = this;
	}

	// Use this for initialization
	void Start () {
		base.Start();
		// Data loaded before this object started would never raise the events below, so the strip
		// is built here once.
		if (ParseManager.Instance.HasUser && ParseManager.Instance.HasFriends) {
			Refresh ();
		}

		ParseManager.ParseFriendsLoaded += Refresh;
		ParseManager.UserDataLoaded += Refresh;
	}

	void OnDestroy () {
		// Unsubscribes from the static events so they no longer call Refresh on a destroyed panel.
		ParseManager.ParseFriendsLoaded -= Refresh;
		ParseManager.UserDataLoaded -= Refresh;
	}

	public void Show () {
		// The base panel is shown before the login check, so without a user the panel opens but
		// only a toast appears and the player card is left as it was.
		base.Show ();

		if(!ParseManager.Instance.HasUser) {
			WelrinorToast.Instance.Show("Please login with internet connection.");
			WelrinorLog.Warn("Parse User is not logged in..");
			return;
		}

		playerToShow.InitializeUI(ParseManager.Instance.User, true);

		newGiftDiamondValueText.text = string.Format("+{0}", FREE_DIAMOND);

		if (AudioManager.HasInstance) {
			AudioManager.Instance.ProfileOpen();
		}
	}
	
	void Refresh () {
		// Passing true also finds inactive icons, so every slot from an earlier Refresh is removed
		// before rebuilding.
		foreach(FriendIcon icon in leaderBoardParent.GetComponentsInChildren<FriendIcon>(true)) {
			Destroy(icon.gameObject);
		}

		// Slot count is the larger of FREE_DIAMOND and the friend count, so 1 friend gives 1 real
		// slot and 2 dummies, while 5 friends give 5 real slots and no dummy.
		int max = FREE_DIAMOND;
		if (ParseManager.Instance.HasFriends)
			max = Mathf.Max(max, ParseManager.Instance.Friends.Count);

		for (int i = 0; i < max; i++) {
			GameObject g = (GameObject) Instantiate(leaderBoardPrefab.gameObject);
			g.transform.SetParent(leaderBoardParent, false);

			if(ParseManager.Instance.HasFriends && i < ParseManager.Instance.Friends.Count){ 
				// A friend whose username is already in FriendIdsBonus has had the gift claimed,
				// so the reward is hidden for that icon.
				bool canShowReward  = true;  
				foreach(string id in GiftStateManager.Instance.FriendIdsBonus)
				{
					if(id == ParseManager.Instance.Friends[i].Username)
						{
						canShowReward = false;
						}
				}
				g.GetComponent<FriendIcon>().Initialize(ParseManager.Instance.Friends[i], canShowReward, FriendIconClicked, NewFriendGiftClicked);
			}
			else
				g.GetComponent<FriendIcon>().InitializeDummy(FriendIconClicked, NewFriendGiftClicked);
		}
	}

	public void FriendIconClicked (WelrinorUser friend) {
        if (friend == null)
        {
            FriendInviteClick();
            return;
        }

		Debug.Log("--showing friends profile: " + friend.ToString());
		if (friendProfileUI != null) {
			friendProfileUI.Initialize(friend);
		}
	}

    public void NewFriendGiftClicked(WelrinorUser friend, Transform parent)
    {
        if (friend == null)
        {
            FriendInviteClick();
            return;
        }

        Debug.Log("--showing friends profile: " + friend.ToString());
        // Recording the username is what makes later Refresh calls hide this friend's reward; the
        // diamonds fly from the clicked icon's position.
        GiftStateManager.Instance.FriendIdsBonus.Add(friend.Username);
        HeadingCanvas.Instance.globalCoinsUI.AddCoins(Currency.DIAMOND, parent.position, FREE_DIAMOND);
    }

    public void FriendInviteClick () {
			// Invites need a Facebook session, so logging in comes first and inviting needs a
			// second tap.
			if(!FB.IsLoggedIn)
				FacebookManager.Instance.Login();
			else
				FbAppRequestManager.Instance.SendInviteToAll();
	}
}

/*
 * Handles Facebook login and what follows it, plus a Twitter login analytics event. A login found
 * at SDK init or after Login goes to LoggedIn, which links the account through ParseLoginManager.
 * FbUserLinked then requests user data, up to 20 friends and permissions, passes user and friend
 * results to ParseManager, and may unlock the Facebook achievement. LoginReAuth is a separate
 * path: it runs a caller's callback after login and a permission reload, or straight after a
 * failed login.
 */
using UnityEngine;
using Welrinor;

public class FacebookManager : WelrinorSingleton<FacebookManager> {
	private const string ACHIEVEMENT_FB_ID = "Facebook";

	private System.Action onComplete;

	public void Initialize()
	{
		// OnInit removes itself on its first call, so only the first init completion can trigger
		// LoggedIn.
		SPFacebook.instance.OnInitCompleteAction += OnInit;
		SPFacebook.instance.OnFocusChangedAction += OnFocusChanged;
		SPFacebook.instance.Init();
		
		SPTwitter.instance.OnAuthCompleteAction += delegate(TWResult res) {
			if(res.IsSucceeded) {
				GoogleAnalytics.Client.SendEventHit("Login", "Twitter", string.Empty, -1);
			}
		};
		SPTwitter.instance.Init();
	}

	public void LoginReAuth(System.Action onComplete)
	{
		this.onComplete = onComplete;
		// Removing before adding keeps OnReAuth subscribed at most once if LoginReAuth is called
		// again before a reply. onComplete holds only the latest callback.
		SPFacebook.instance.OnAuthCompleteAction -= OnReAuth;
		SPFacebook.instance.OnAuthCompleteAction += OnReAuth;
		SPFacebook.instance.Login();
	}
	
	private void OnReAuth(FBResult result)
	{
		SPFacebook.instance.OnAuthCompleteAction -= OnReAuth;
		if(SPFacebook.instance.IsLoggedIn) {
			SPFacebook.instance.OnPermissionsLoaded += OnReAuthPermissions;
			SPFacebook.instance.LoadPermissions();
		}
		else {
			// This call passes null directly, so OnReAuthPermissions must not read its argument.
			OnReAuthPermissions(null);
		}
	}
	
	private void OnReAuthPermissions(FBResult result)
	{
		SPFacebook.instance.OnPermissionsLoaded -= OnReAuthPermissions;
		if(onComplete != null) {
			onComplete();
		}
		// Clearing the field makes each stored callback run once.
		onComplete = null;
	}


	#region Login

	public void Login() {
		if (SPFacebook.instance.IsLoggedIn == false) {
			
			// OnAuth never removes itself, so this remove-then-add is what keeps it to one
			// subscription across repeated Login calls.
			SPFacebook.instance.OnAuthCompleteAction -= OnAuth;
			SPFacebook.instance.OnAuthCompleteAction += OnAuth;
			
			SPFacebook.instance.Login();
			
		} else {
			LoggedIn();
		}
	}
	
	private void OnFocusChanged(bool focus)
	{
		Debug.LogError("Focus changed: " + focus);
	}
	private void OnInit()
	{
		SPFacebook.instance.OnInitCompleteAction -= OnInit;
		
		if(SPFacebook.instance.IsLoggedIn) {
			LoggedIn();
		}
	}
	
	private void OnAuth(FBResult result)
	{
		if(SPFacebook.instance.IsLoggedIn) {
			LoggedIn();
		}
		else {
			WelrinorLog.Warn("Failed to Facebook log in:" + result.Error, null);
		}
	}

	
	private void OnUserDataLoaded(FBResult result)
	{
		SPFacebook.instance.OnUserDataRequestCompleteAction -= OnUserDataLoaded;
		
		if (result.Error == null) {
			WelrinorLog.Info("Facebook User Data loaded successfully", null);
			ParseManager.Instance.UpdateMyFacebookInfo();
		} else {
			WelrinorLog.Error ("Failed to load Facebook user data: " + result.Error, null);
		}
	}

	private void OnFriendsDataLoaded(FBResult result)
	{
		SPFacebook.instance.OnFriendsDataRequestCompleteAction -= OnFriendsDataLoaded;
		
		if (result.Error == null) {
			ParseManager.Instance.LoadFriends(null, SPFacebook.instance.friendsIds, null);

		} else {
			WelrinorLog.Error ("Failed to load Facebook user friends data: " + result.Error, null);
		}
	}
	
	private void OnPermissionsLoaded(FBResult result)
	{
		SPFacebook.instance.OnPermissionsLoaded -= OnPermissionsLoaded;
		
		if (result.Error == null) {

		} else {
			WelrinorLog.Warn("Failed to load Facebook Permissions: " + result.Error, null);
		}
	}

	void LoggedIn() {
		// FbUserLinked is attached before the link starts and detaches itself on its first call.
		ParseLoginManager.ParseLoginCompleted += FbUserLinked;
		ParseLoginManager.Instance.LinkLoginWithFacebook ();

		GoogleAnalytics.Client.SendEventHit("Login", ACHIEVEMENT_FB_ID, string.Empty, -1);
	}

	void FbUserLinked() {
		ParseLoginManager.ParseLoginCompleted -= FbUserLinked;

		SPFacebook.instance.OnUserDataRequestCompleteAction += OnUserDataLoaded;
		SPFacebook.instance.OnFriendsDataRequestCompleteAction += OnFriendsDataLoaded;
		// Each of these three handlers removes itself when called, so only one response per load
		// below is handled.
		SPFacebook.instance.OnPermissionsLoaded += OnPermissionsLoaded;
		
		SPFacebook.instance.LoadUserData();
		SPFacebook.instance.LoadFrientdsInfo(20);
		SPFacebook.instance.LoadPermissions();

		FbAppRequestManager.Instance.Initialize ();

		// The achievement is unlocked only while LoginManager reports a connection and its
		// progress is not already 100.
		if (LoginManager.Instance.IsConnected && SA_Singleton<UM_GameServiceManager>.instance.GetAchievementProgress(ACHIEVEMENT_FB_ID) != 100f) {
			SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement (ACHIEVEMENT_FB_ID);
		}
		
	}
	#endregion

	public string GetProfileUrl(string id, FacebookProfileImageSize size)
	{
		return "https://graph.facebook.com/" + id + "/picture?type=" + size.ToString();
	}
}

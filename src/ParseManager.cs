/*
 * Keeps the signed-in Parse user's record and the game's local managers in step, and loads that
 * user's friends from Parse. After login, ParseUserLoggedIn fetches the user and its linked
 * cloud-data object and fills in missing defaults. StartSyncing then decides whether cloud or
 * local values win, and saves. Once the first save runs, change events from the coin, mana,
 * app-data, gift and inventory managers copy local values onto the user object, and a repeating
 * timer saves it. The LastSync date in player prefs is the shared marker used to compare against
 * the user's UpdatedAt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Parse;
using UnityEngine;
using Welrinor;
using SimpleJSON;

public class ParseManager : WelrinorSingleton<ParseManager>
{
	/// <summary>
	/// Player-prefs key holding the UTC time of the last copy of local values onto the user;
	/// compared with UpdatedAt to pick which side wins.
	/// </summary>
	public const string PP_KEY_LAST_SYNC = "LastSync";
	/// <summary>
	/// Seconds used both as the first delay and as the repeat interval of the InvokeRepeating auto
	/// save.
	/// </summary>
	private const float AUTO_SAVE_TIME = 90f;
	
	public static Action ParseFriendsLoaded = () => {};
	public static Action UserDataLoaded = () => {};
	
	public bool HasUser {
		get { return User!=null; }
	}
	
	/// <summary>
	/// Null when no one is logged in or when the current Parse user is not a WelrinorUser, so
	/// HasUser can be false while ParseUser.CurrentUser is not null.
	/// </summary>
	public WelrinorUser User {
		get { return ParseUser.CurrentUser as WelrinorUser; }
	}
	
	/// <summary>
	/// Stays null until the first successful friend load, which is what HasFriends reports; later
	/// loads add to it rather than replace it.
	/// </summary>
	private  List<WelrinorUser> userFriends;
	public bool HasFriends {
		get { return userFriends!=null; }
	}
	public List<WelrinorUser> Friends {
		get { return userFriends; }
	}
	
	/// <summary>
	/// Each non-empty id list adds a query on its own field, and the queries are joined with Or, so
	/// a user matching any list is found; null or empty lists are skipped. If all three are empty,
	/// no query runs and ParseFriendsLoaded is never raised.
	/// </summary>
	public void LoadFriends(List<string> googleId = null, List<string> facebookId = null, List<string> gameCenterId = null){
		WelrinorLog.Info("--Loading Friends from Parse--");
		//build query
		ParseQuery<WelrinorUser> query = null;
		if(googleId!=null && googleId.Count > 0){
			ParseQuery<WelrinorUser> q = new ParseQuery<WelrinorUser>().WhereContainedIn("googleId",googleId);
			if(query==null){ query = q; }
			else{ query = query.Or( new ParseQuery<WelrinorUser>[] { q } ); }
		}
		if(facebookId!=null && facebookId.Count > 0){
			ParseQuery<WelrinorUser> q = new ParseQuery<WelrinorUser>().WhereContainedIn("facebookId",facebookId);
			if(query==null){ query = q; }
			else{ query = query.Or( new ParseQuery<WelrinorUser>[] { q } ); }
		}
		if(gameCenterId!=null && gameCenterId.Count > 0){
			ParseQuery<WelrinorUser> q = new ParseQuery<WelrinorUser>().WhereContainedIn("gameCenterId",gameCenterId);
			if(query==null){ query = q; }
			else{ query = query.Or( new ParseQuery<WelrinorUser>[] { q } ); }
		}
		
		//fetch query result
		if(query!=null){
			// The 30-day, 50-row and level-order limits apply to the combined query, so several id
			// lists share the same 50 rows, highest level first.
			query = query.WhereGreaterThan("updatedAt",DateTime.UtcNow.AddDays(-30));
			query = query.Include("userFromCloudData");
			query = query.Limit(50).OrderByDescending("level");
			WelrinorQuick.Instance.Execute<WelrinorUser>(query.FindAsync(),(t) => {
				if(t.IsFaulted || t.IsCanceled || t.Result==null){
					WelrinorLog.Error( "Error finding friends from parse." + WelrinorQuick.GetExceptionDetails(t.Exception));
					return;
				}
				WelrinorLog.Info("User Parse Friends have loaded successfully.....");
				if(userFriends == null){ userFriends = new List<WelrinorUser>();}
				foreach(WelrinorUser friend in t.Result){
					// Merging by ObjectId keeps repeated or overlapping LoadFriends calls from
					// listing one friend twice.
					bool duplicate = false;
					foreach(WelrinorUser existingFriend in userFriends){
						if(friend.ObjectId == existingFriend.ObjectId){
							duplicate = true;
							break;
						}
					}
					if(!duplicate)
						userFriends.Add(friend);
				}
				
				ParseFriendsLoaded();
			});
		}
	}
	
	/// <summary>
	/// In practice this runs once: after it sets FacebookUser, the null check fails on later calls.
	/// It also needs a Facebook login, a Parse user linked to Facebook, and no login in progress.
	/// </summary>
	public void UpdateMyFacebookInfo(){
		if(HasUser && FB.IsLoggedIn
				&& User.FacebookUser == null 
				&& SPFacebook.instance.userInfo != null 
				&& ParseFacebookUtils.IsLinked(ParseUser.CurrentUser)
				&& !ParseLoginManager.Instance.IsLogging
				)
		{	
			WelrinorLog.Info("Updating my facebook info to Parse for "+User.ObjectId);
			User.FacebookUser = new FacebookUser{
				Name = SPFacebook.instance.userInfo.name,
				Email = SPFacebook.instance.userInfo.email,
				PlayerId = SPFacebook.instance.userInfo.id
			};
			// The Facebook name replaces the display name, including the default Guest, unless
			// Facebook returned none.
			if(!string.IsNullOrEmpty(User.FacebookUser.Name))
				User.Name = User.FacebookUser.Name;
			
			User.FacebookUser.ACL = new ParseACL(ParseUser.CurrentUser);
			User.FacebookUser.WelrinorUser = User;
			User.FacebookId = SPFacebook.instance.UserId;
			SaveUser("UpdateMyFacebookInfo:");
		}
		else {
			WelrinorLog.Info("Not Updating my facebook info to Parse..");
		}
	}
	
	/// <summary>
	/// Expects User and its GoogleUser to exist, which InitializeDefaultParseUser ensures.
	/// </summary>
	public void SaveMyNativeInfoToCloud(){
		if(string.IsNullOrEmpty(User.Name)) User.Name = User.GoogleUser.Name;
		User.GoogleId = User.GoogleUser.PlayerId;
		WelrinorLog.Info("Linking with GoogleUser: " + User.GoogleUser);
		SaveUser("SaveMyNativeInfoToCloud");
	}
	
	/// <summary>
	/// With a usable user, this fetches the user, then its cloud data, then calls StartSyncing;
	/// missing or unfetchable cloud data is rebuilt with defaults first. If CurrentUser exists but
	/// is not a WelrinorUser, it retries every second. With no user, it raises UserDataLoaded at
	/// once so waiting code continues.
	/// </summary>
	public void ParseUserLoggedIn()
	{
		if(HasUser){
			// Defaults are applied before the fetch as well as after; only null or empty fields
			// are filled, so repeating it is harmless.
			InitializeDefaultParseUser();
			// refetch the user data from the cloud
			WelrinorQuick.Instance.Execute(User.FetchAsync(),(t) => {
				WelrinorLog.Warn("Parse user loggin in successfully : "+User.Username);
				
				if(User.UserFromCloudData == null){
					WelrinorLog.Warn("Creating cloudData as it is null");
					InitializeDefaultParseUser();
					StartSyncing();
				}
				else{
					WelrinorQuick.Instance.Execute(User.UserFromCloudData.FetchAsync(),(d) => {
						if(d.IsFaulted || d.IsCanceled){
							WelrinorLog.Warn("Failed to fetch UserFromCloudData from Parse, creating new UserFromCloudData");
							// Clearing the reference makes InitializeDefaultParseUser build a
							// fresh cloud-data object.
							User.UserFromCloudData = null;
							InitializeDefaultParseUser();
						}
						
						StartSyncing();
					});
				}
			});
		}
		else if(ParseUser.CurrentUser!=null){ // try to login again
			WelrinorLog.Warn("Parse User cannot be logged in... "+ParseUser.CurrentUser.IsDataAvailable);
			LeanTween.delayedCall(1f,() => {
				ParseUserLoggedIn();
			});
		}
		else{
			UserDataLoaded();
		}
	}
	
	#region Syncing
	/// <summary>
	/// Facebook info is attached before the sync saves, and UserDataLoaded fires only after
	/// managers may have been loaded from the cloud.
	/// </summary>
	private void StartSyncing(){
		WelrinorLog.Info("---  StartSyncing --- ");
		UpdateMyFacebookInfo();
		SyncUserDataWithParse();
		UserDataLoaded();
	}

	private void InitializeDefaultParseUser()
	{
		if(!HasUser) return;
		
		if(User.GoogleUser == null){
			User.GoogleUser = new GoogleUser();
			User.GoogleUser.WelrinorUser = User;
			User.GoogleUser.ACL = new ParseACL(ParseUser.CurrentUser);
		}
		if(string.IsNullOrEmpty(User.Name)) User.Name = "Guest";
		if(User.FriendIdsBonus == null) User.FriendIdsBonus = new List<string>();
		
		if(User.UnlockedHost == null) User.UnlockedHost = new List<int> ();
		if(User.UnlockedVehicle == null) User.UnlockedVehicle = new List<int> ();
		
		if(User.UserFromCloudData == null){
			User.UserFromCloudData = new UserFromCloudData();
			User.UserFromCloudData.AdminMessage = string.Empty;
			User.UserFromCloudData.Rank = 0; // default rank is lowest = 0
			User.UserFromCloudData.OverrideClientData = false; 
			User.UserFromCloudData.WelrinorUser = User;
			// Anyone can read the cloud data, but only the owner can write it.
			User.UserFromCloudData.ACL = new ParseACL(ParseUser.CurrentUser){ PublicReadAccess = true, PublicWriteAccess = false };
		}
	}
	
	/// <summary>
	/// An admin override, or a cloud UpdatedAt newer than LastSync, loads cloud values into the
	/// managers; the save then still runs and writes them back. For example, LastSync 10:00 and
	/// UpdatedAt 10:05 means cloud wins. Otherwise local wins, unless the local level is more than
	/// 20 above the user's: local 45 against 20 gives 25, so cloud values load and nothing is saved
	/// or submitted.
	/// </summary>
	private void SyncUserDataWithParse(){
		//always check user obj
		if(!CheckUser("SyncUserDataWithParse")) return;
		
		//always check if admin have messed up with the data
		if(User.UserFromCloudData.OverrideClientData){
			WelrinorLog.Warn("Admin Overriding client data from cloud ");
			RetrieveUserDataFromCloud();
			// Reset in memory so the following save stores false and the override applies once.
			User.UserFromCloudData.OverrideClientData = false;
		}
		else {
			// by right user's UpdatedAt should always be greater than LastSync time
			// if it is lesser, it indicates another local device have overwritten it. Therefore, retrieve data from cloud
			// always save to cloud if cannot retrieve  updatedAt
			if(User.UpdatedAt.HasValue && User.UpdatedAt.Value > WelrinorPlayerPrefs.GetDate(PP_KEY_LAST_SYNC)){
				RetrieveUserDataFromCloud();
			}
			else {
				WelrinorLog.Info("Saving Local Data to Cloud..");
				if(ManaManager.Instance.Level - User.Level > 20) // user more than 20 levels ahead of cloud, refuse to save 
				{
					WelrinorLog.Error("Force Overriding Data:" + User.Username + " Cloud: "+ManaManager.Instance.Level + " , Local: "+User.Level);	
					WelrinorToast.Instance.Show("Reverting to last saved state.");
					RetrieveUserDataFromCloud();
					return;
				}
			}
		}
		
		// upload to cloud by default
		SaveUserDataToCloud();
		
		//submit level score
		ScoreManager.Instance.SubmitLevelScore();
	}
	
	/// <summary>
	/// Only copies existing managers' values onto the User object and stamps LastSync; nothing
	/// reaches Parse until SaveUser runs.
	/// </summary>
	private void SyncUserDataToCloud(){
		
		//always check user obj
		if(!CheckUser("SyncUserDataToCloud")) return;
		
		if(DiamondManager.HasInstance) User.Diamond = DiamondManager.Instance.GetCoins();
		if(GoldManager.HasInstance) User.Gold = GoldManager.Instance.GetCoins();
		if(ManaManager.HasInstance){
			User.Mana = ManaManager.Instance.Mana;
			User.Level = ManaManager.Instance.Level;
		}
		
		
		//AppData (shopItems)
		if(AppData.HasInstance){
			User.Celebrity = (int)AppData.Instance.MyCelebrity;
			User.Vehicle = (int)AppData.Instance.MyVehicle;
			User.Host = (int)AppData.Instance.MyHost;
			User.Theme = (int)AppData.Instance.MyTheme;		
		}
		
		//GiftState
		if(GiftStateManager.HasInstance){
			User.GoldFbGiftGiven = GiftStateManager.Instance.GetGoldGiftGiven();
			User.DiamondFbGiftGiven = GiftStateManager.Instance.GetDiamondGiftGiven();
			User.FriendIdsBonus = GiftStateManager.Instance.FriendIdsBonus;
		}
		
		//InventoryManager
		if(InventoryManager.HasInstance){
			User.UnlockedHost = InventoryManager.Instance.unlockedHost;
			User.UnlockedVehicle = InventoryManager.Instance.unlockedVehicles;
		}
		
		//local settings
		WelrinorPlayerPrefs.SetDate(PP_KEY_LAST_SYNC,DateTime.UtcNow);
	}
	
	/// <summary>
	/// InvokeRepeating in AddEvents calls this by name, so renaming it stops the auto save.
	/// </summary>
	public void SaveUserDataToCloud() {
		if(!CheckUser("SaveUserDataToCloud")) return;
		
		SyncUserDataToCloud();
		
		AddEvents();
		
		SaveUser("SaveUserDataToCloud");
		
	}
	#endregion
	
	
	
	/// <summary>
	/// Unlike SyncUserDataToCloud, this does not check HasInstance, so each manager must exist.
	/// Stored ints are cast back to the game's enums.
	/// </summary>
	private void RetrieveUserDataFromCloud()
	{
		WelrinorLog.Warn("-- Force Retrieving Data from Cloud as user have made some progress on cloud..");
		//always retrieve fresh data from cloud.
		//mana
		DiamondManager.Instance.Set(User.Diamond);
		GoldManager.Instance.Set(User.Gold);
		ManaManager.Instance.Set(User.Mana,User.Level);
		//AppData (shopItems)
		AppData.Instance.SetMyCelebrity((Celebrity)User.Celebrity);
		AppData.Instance.SetMyHost((Host)User.Host);
		AppData.Instance.SetMyTheme((Theme)User.Theme);
		AppData.Instance.SetMyVehicle((Vehicle)User.Vehicle);
		//GiftState
		GiftStateManager.Instance.SetGoldGiftGiven(User.GoldFbGiftGiven);
		GiftStateManager.Instance.SetDiamondGiftGiven(User.DiamondFbGiftGiven);
		GiftStateManager.Instance.SetFriendIdsBonus(User.FriendIdsBonus);
		//InventoryManager
		InventoryManager.Instance.unlockedHost = new List<int>(User.UnlockedHost);
		InventoryManager.Instance.unlockedVehicles = new List<int>(User.UnlockedVehicle);
		InventoryManager.Instance.SaveNow();
	}
	
	/// <summary>
	/// Failures are only logged, with no retry here; the repeating timer saves again later.
	/// </summary>
	private void SaveUser(string logInfo = ""){
		WelrinorQuick.Instance.Execute(User.SaveAsync(),(t) => {
			if(t.IsFaulted || t.IsCanceled) WelrinorLog.Warn(logInfo + " Failed to save user data to Parse" + WelrinorQuick.GetExceptionDetails(t.Exception));
			else WelrinorLog.Info(logInfo+ " User Data saved to cloud successfully: "+ParseUser.CurrentUser);	
		});
	}
	
	#region valuechange event & auto save
	/// <summary>
	/// Guards AddEvents so the handlers and the repeating save are registered once per instance.
	/// </summary>
	private bool isAdded = false;
	private void AddEvents(){
		if(!isAdded){
			isAdded = true;
			if(DiamondManager.HasInstance) DiamondManager.Instance.NumCoinsChanged += SyncUserDataToCloud;
			if(GoldManager.HasInstance) GoldManager.Instance.NumCoinsChanged += SyncUserDataToCloud;
			ManaManager.ManaChanged += SyncUserDataToCloud;
			AppData.OnAppDataChanged += SyncUserDataToCloud;
			GiftStateManager.GiftStateChanged += SyncUserDataToCloud;
			InventoryManager.InventoryChanged += SyncUserDataToCloud;
			InvokeRepeating("SaveUserDataToCloud",AUTO_SAVE_TIME,AUTO_SAVE_TIME);
		}
	}
	
	/// <summary>
	/// Removes the handlers added in AddEvents so static events stop calling into this destroyed
	/// manager.
	/// </summary>
	void OnDestroy(){
		LeanTween.cancel(gameObject);
		if(DiamondManager.HasInstance) DiamondManager.Instance.NumCoinsChanged -= SyncUserDataToCloud;
		if(GoldManager.HasInstance) GoldManager.Instance.NumCoinsChanged -= SyncUserDataToCloud;
		ManaManager.ManaChanged -= SyncUserDataToCloud;
		AppData.OnAppDataChanged -= SyncUserDataToCloud;
		GiftStateManager.GiftStateChanged -= SyncUserDataToCloud;
		InventoryManager.InventoryChanged -= SyncUserDataToCloud;
	}
	#endregion
	
	/// <summary>
	/// Logs with the caller's tag when there is no usable user.
	/// </summary>
	private bool CheckUser(string logInfo = ""){
		if(!HasUser) WelrinorLog.Warn(logInfo+" : Parse User is not logged in");
		return HasUser;
	}
	
}

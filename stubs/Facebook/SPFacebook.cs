// Stand-in for Stan's Assets' SPFacebook (Mobile Social Plugin): signs in the stand-in player of the FACEBOOK_STANDIN JSON file (else one with no friends), keeps the sign-in across runs like the SDK's token, and keeps the requests sent and those deleted.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

public class SPFacebook : WelrinorSPFacebook {
	// The FACEBOOK_STANDIN file's form, e.g. {"id":"100","name":"Asha","friends":[{"id":"200","name":"Ravi"}],"invitable":[],
	// "requests":[{"id":"r1","fromId":"200","fromName":"Ravi","actionType":"SendTo","object":{"id":"652499051549276"}}]}
	public class Player {
		public string id = "100000000000000", name = "Stand-in Player", email = string.Empty;
		public List<FacebookUserInfo> friends = new List<FacebookUserInfo>(), invitable = new List<FacebookUserInfo>();
		public List<FBAppRequest> requests = new List<FBAppRequest>();
	}

	public static SPFacebook instance { get { return SA_Singleton<SPFacebook>.instance; } }
	public static bool HasInstance { get { return SA_Singleton<SPFacebook>.HasInstance; } }

	public Action OnInitCompleteAction = delegate {};
	public Action<bool> OnFocusChangedAction = delegate {};
	public Action<FBResult> OnAuthCompleteAction = delegate {}, OnUserDataRequestCompleteAction = delegate {},
		OnFriendsDataRequestCompleteAction = delegate {}, OnAppRequestsLoaded = delegate {}, OnPostingCompleteAction = delegate {};

	internal Player player;
	public bool IsInited { get; private set; }
	public bool IsLoggedIn { get; private set; }
	public string UserId { get { return IsLoggedIn ? player.id : string.Empty; } }
	public FacebookUserInfo userInfo;
	public Dictionary<string, FacebookUserInfo> friends = new Dictionary<string, FacebookUserInfo>();
	public List<string> friendsIds { get { return friends.Keys.ToList(); } }
	public List<FBAppRequest> AppRequests = new List<FBAppRequest>();
	// Stand-in only, for tests: the requests the game sent.
	public List<FBAppRequest> StandInSentRequests = new List<FBAppRequest>();

	// Like the SDK's kept token, a sign-in of an earlier run is restored at init; requests deleted are kept with it.
	const string SESSION_KEY = "StandIn.FacebookSession", DELETED_KEY = "StandIn.FacebookDeletedRequests";

	// Answers on the next frame, as the SDK does.
	public void Init() { StartCoroutine(InitNextFrame()); }

	IEnumerator InitNextFrame() {
		yield return null;
		IsInited = true;
		if (PlayerPrefs.HasKey(SESSION_KEY))
			SignIn();
		OnInitCompleteAction();
	}

	// Completes on the next frame, like the login dialog: MenuTrainer subscribes right after starting it.
	public void Login() { StartCoroutine(LoginNextFrame()); }

	/// <summary>
	/// Sign-in here never fails and is never cancelled, unlike the SDK's login dialog, so
	/// OnAuthCompleteAction always gets a result with no error.
	/// </summary>
	IEnumerator LoginNextFrame() {
		yield return null;
		SignIn();
		PlayerPrefs.SetInt(SESSION_KEY, 1);
		Console.WriteLine("FB: logged in as " + player.name);
		OnAuthCompleteAction(Result());
	}

	void SignIn() {
		if (player == null) {
			string file = Environment.GetEnvironmentVariable("FACEBOOK_STANDIN");
			player = string.IsNullOrEmpty(file) ? new Player() : JsonConvert.DeserializeObject<Player>(File.ReadAllText(file));
		}
		IsLoggedIn = true;
	}

	FBResult Result() { return IsLoggedIn ? new FBResult(string.Empty, null) : new FBResult(string.Empty, "User isn't authed"); }

	/// <summary>
	/// This load and the ones below answer within the call, where the SDK answers after a network
	/// request, so a handler added after the call misses the answer.
	/// </summary>
	public void LoadUserData() {
		if (IsLoggedIn) userInfo = new FacebookUserInfo { id = player.id, name = player.name, email = player.email };
		OnUserDataRequestCompleteAction(Result());
	}

	public void LoadFrientdsInfo(int limit) {
		if (IsLoggedIn) friends = player.friends.Take(limit).ToDictionary(f => f.id);
		OnFriendsDataRequestCompleteAction(Result());
	}

	public FacebookUserInfo GetFriendById(string id) {
		FacebookUserInfo friend;
		return id != null && friends.TryGetValue(id, out friend) ? friend : null;
	}

	public void LoadPendingRequests() {
		if (IsLoggedIn) AppRequests = player.requests.Where(r => !DeletedIds().Contains(r.Id)).ToList();
		OnAppRequestsLoaded(Result());
	}

	string[] DeletedIds() { return PlayerPrefs.GetString(DELETED_KEY, string.Empty).Split('\n'); }

	internal void Delete(FBAppRequest request) {
		AppRequests.Remove(request);
		PlayerPrefs.SetString(DELETED_KEY, string.Join("\n", DeletedIds().Append(request.Id)));
	}

	public void AskGift(string title, string message, string objectId, string data, string[] to) { Send(FBAppRequestActionType.AskFor, message, objectId, data, to); }

	public void SendGift(string title, string message, string objectId, string data, string[] to) { Send(FBAppRequestActionType.SendTo, message, objectId, data, to); }

	public void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients, string data, string title) {
		Send(FBAppRequestActionType.None, message, null, data, to);
	}

	/// <summary>
	/// Requests are only recorded and printed: no dialog opens, the title and the filters are
	/// ignored, and nothing reaches the recipients.
	/// </summary>
	void Send(FBAppRequestActionType type, string message, string objectId, string data, string[] to) {
		StandInSentRequests.Add(new FBAppRequest { FromId = UserId, ActionType = type, Message = message, Data = data, To = to,
			Object = objectId == null ? null : new FBObject { Id = objectId } });
		Console.WriteLine("FB: request " + type + " " + objectId + " to " + (to == null ? "(player picks)" : string.Join(",", to)) + ": " + message);
	}

	public void PostWithAuthCheck(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string actionName, string actionLink, string reference) {
		Console.WriteLine("FB: post to " + toId + ": " + linkName + " " + link);
		OnPostingCompleteAction(Result());
	}

	public void PostImage(string caption, Texture2D image) {
		Console.WriteLine("FB: post image: " + caption);
		OnPostingCompleteAction(Result());
	}

	/// <summary>
	/// Only prints; the score is not posted to Facebook.
	/// </summary>
	public void SubmitScore(int score) { Console.WriteLine("FB: score " + score); }
}

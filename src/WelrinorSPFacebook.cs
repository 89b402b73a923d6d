/*
 * Loads the logged-in user's invitable friends and permissions from the Facebook Graph API and
 * exposes them as collections. Each Load method sends one request when SPFacebook reports a login;
 * otherwise it fires its callback at once with an error result. Each response goes to a handler
 * that parses the JSON only when there is no error, then always raises the matching public Action.
 * CanPost reads the permission list that parsing fills.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ANMiniJSON;
using System;
using UnionAssets.FLE;

public class WelrinorSPFacebook : EventDispatcher
{
	public Action<FBResult> OnPermissionsLoaded = delegate(FBResult a){};
	public List<Permission> askedPermissions = new List<Permission>();
	/// <summary>
	/// Holds the names of granted permissions only; askedPermissions keeps every entry from the
	/// response.
	/// </summary>
	public List<string> permissions = new List<string>();


	#region Invitable Friends
	public Action<FBResult> OnInvitableFriendsLoaded = delegate(FBResult a){};
	[SerializeField]
	private Dictionary<string,FacebookUserInfo> _invitableFriends = new Dictionary<string, FacebookUserInfo>();
	public bool CanPost { get { 
			return FB.IsLoggedIn && permissions.Contains ("publish_actions");
	} }
	public Dictionary<string,FacebookUserInfo> invitableFriends  {
		get {
			return _invitableFriends; 
		}
	}
	/// <summary>
	/// Gets the profile URL of a user by id
	/// </summary>
	/// <returns>The profile URL.</returns>
	/// <param name="userId">User identifier.</param>
	/// <param name="size">Size.</param>
	public static string GetProfileUrl(string userId,FacebookProfileImageSize size)
	{
		// Puts the id and the enum member name of size into a Graph picture request.
		return "https://graph.facebook.com/"+userId+"/picture?type="+size.ToString();
	}
	
	/// <summary>
	/// Both list properties build a new list on every read; the tokens are the dictionary keys,
	/// which are the friends' ids.
	/// </summary>
	public List<string> invitableFriendsTokens 
	{
		get {
			List<string> results = new List<string>();
			foreach (var item in _invitableFriends)
			{
				results.Add (item.Key);
			}
			return results;
		}
	}
	public List<FacebookUserInfo>invitableFriendsList
	{
		get {
			List<FacebookUserInfo> results = new List<FacebookUserInfo>();
			foreach (var item in _invitableFriends)
			{
				results.Add (item.Value);
			}
			return results;
		}
	}
	public void LoadInvitableFriends(int limit,List<string> excludedIds)
	{
		if(SPFacebook.instance.IsLoggedIn)
		{
			// Excluded ids are quoted and comma-joined, so ["a","b"] becomes
			// exclude_ids=['a','b'].
			FB.API("/me/invitable_friends?limit="+limit.ToString()+"&fields=id,name&exclude_ids=['"+string.Join("','",excludedIds.ToArray())+"']",Facebook.HttpMethod.GET,InvitableFriendsDataCallBack);
		}
		else
		{
			Debug.LogWarning("Auth user before loadin data, fail event generated");
			OnInvitableFriendsLoaded(new FBResult(string.Empty,"User isn't authed"));
		}
	}
	void InvitableFriendsDataCallBack(FBResult result)
	{
		// On error the previously loaded friends are kept, but listeners are notified either way.
		if(result.Error!=null)
		{
			WelrinorLog.Warn (result.Error);
		}
		else
		{
			ParseInvitableFriendsData(result.Text);
		}
		OnInvitableFriendsLoaded(result);
	}
	void ParseInvitableFriendsData(string data)
	{
		try
		{
			// The dictionary is replaced before parsing, so a failure midway, such as a repeated
			// id making Add throw, leaves only the entries read before it.
			_invitableFriends  = new Dictionary<string, FacebookUserInfo>();
			var resultObject = Json.Deserialize(data) as IDictionary;
			IList members = resultObject["data"] as IList;
			for(int i=0;i<members.Count;i++)
			{
				var friendInfo = new FacebookUserInfo(members[i] as IDictionary);
				_invitableFriends.Add(friendInfo.id,friendInfo);
			}
		}
		catch (Exception e)
		{
			Debug.LogWarning("[ParseInvitableFriendsData]: Error"+e.Message);
		}
	}
	#endregion
	#region Permissions
	public class Permission
	{
		public Permission()
		{
			value = string.Empty;
			status = false;
		}
		public Permission(System.Collections.IDictionary json)
		{
			value = string.Empty;
			status = false;
			
			if (json.Contains("permission"))
			{
				value = Convert.ToString(json["permission"]);
			}
			if (json.Contains("status"))
			{
				// Any status other than "granted" counts as not granted.
				status = Convert.ToString(json["status"])=="granted";
			}
		}
		public string value{get;set;}
		public bool status{get;set;}
		
		public override string ToString()
		{
			return string.Format("[Permission: value={0}, status={1}]", value, status);
		}
	}
	
	public void LoadPermissions()
	{
		if(SPFacebook.instance.IsLoggedIn)
		{
			FB.API("/me/permissions/",Facebook.HttpMethod.GET,PermissionsCallback);
		}
		else
		{
			Debug.LogWarning("Auth user before loadin data, fail event generated");
			OnPermissionsLoaded(new FBResult(string.Empty,"User isn't authed"));
		}
	}
	
	void PermissionsCallback(FBResult result)
	{
		if(result.Error!=null)
		{
			WelrinorLog.Warn (result.Error);
		}
		else
		{
			ParsePermissionsData(result.Text);
		}
		OnPermissionsLoaded(result);
	}
	void ParsePermissionsData(string data)
	{
		try
		{
			askedPermissions = new List<Permission>();
			permissions = new List<string>();
			// Example: entries for email granted and publish_actions declined give two
			// askedPermissions, a permissions list holding only email, and CanPost false.
			var resultObject = Json.Deserialize(data) as IDictionary;
			IList members = resultObject["data"] as IList;
			for(int i=0;i<members.Count;i++)
			{
				Permission per = new Permission(members[i] as IDictionary);
				askedPermissions.Add (per);
				if(per.status)
				{
					permissions.Add (per.value);
				}
			}
		}
		catch (Exception e)
		{
			Debug.LogWarning("[ParsePermissionsData]: "+data+ "Error"+e.Message);
		}
		
	}
	#endregion
}

/*
 * Wraps SPFacebook gift, request, poke and invite calls for two gift kinds, each mapped to a fixed
 * object id. Initialize starts loading pending requests and invitable friends and resets the
 * first-invite flag. The bulk senders take their recipients from ToFbArray, which can return null.
 * Null recipients are also passed when no single friend id is given.
 */
using UnityEngine;
using System;
using Welrinor;
using System.Collections.Generic;

public class FbAppRequestManager : WelrinorSingleton<FbAppRequestManager> {
	public const string GoldId = "652499051549276";
	public const string DiamondId = "771103246291987";

	public enum Item
	{
		GOLD,
		DIAMOND,
	}

	const int MAX_FRIENDS = 50;

	/// <summary>
	/// True until the first ToFbArray call that passes the level check, so that call keeps the
	/// token order and later calls shuffle the tokens.
	/// </summary>
	bool initialInvite = true;

	public void Initialize() {
		SPFacebook.instance.LoadPendingRequests();
		SPFacebook.instance.LoadInvitableFriends(200, new List<string>{});

		initialInvite = true;
	}

	/// <summary>
	/// A null or empty friendId leaves the recipient array null.
	/// </summary>
	public void AskItem(Item item, string friendId = null) {
		string[] to = null;
		if(!string.IsNullOrEmpty(friendId)) {
			to = new string[]{friendId};
		}
		SPFacebook.instance.AskGift("Help me", "Please help me by giving " + GetItemName(item), GetItemId(item), string.Empty, to);
	}

	/// <summary>
	/// Only null leaves recipients unset here; an empty string is still wrapped as a one-element
	/// array.
	/// </summary>
	public void SendItem(Item item, string friendId = null) {
		string[] to = null;
		if(friendId != null) {
			to = new string[]{friendId};
		}
		SPFacebook.instance.SendGift("Enjoy the gift", "Here is my exclusive gift only for you", GetItemId(item), string.Empty, to);
	}

	public void Poke(string friendId) {
		SPFacebook.instance.PostWithAuthCheck(friendId, "http://game.example", "Team " + AppData.Instance.MyCelebrity, "I support Team " + AppData.Instance.MyCelebrity.ToString(), "Team " + AppData.Instance.MyCelebrity.ToString() + " will win with my support. !!!!", string.Empty, string.Empty, string.Empty, string.Empty);
	}

	public void SendItemToAll(Item item) {
		SPFacebook.instance.SendGift("Special gift for you", "Here is " + GetItemName(item) + " for you to rock the bollywood", GetItemId(item), string.Empty, ToFbArray(true));
	}

	public void AskItemToAll(Item item) {
		SPFacebook.instance.AskGift("Help me", "Please give me " + GetItemName(item) + " to support Team " + AppData.Instance.GetHeroName(), GetItemId(item), string.Empty, ToFbArray(true));
	}

	public void SendInviteToAll() {
		Debug.Log("Inviting: " + SPFacebook.instance.invitableFriendsTokens.Count);
		SPFacebook.instance.AppRequest("Play with me", ToFbArray(false), (List<object>)null, (string[])null, null, "Play with me", "Invite friends");
	}

	/// <summary>
	/// Puts friend ids first when includeFriends is true, then invitable tokens, and keeps the
	/// first MAX_FRIENDS. Example: 30 friends and 40 tokens give 70 entries, cut to 50, so only 20
	/// tokens are kept.
	/// </summary>
	string[] ToFbArray(bool includeFriends) {
		// Outside dev builds, players below the configured FbAutoSelect level get null, leaving
		// recipients unset.
		if(!AppConfig.DEV && ManaManager.Instance.Level < ParseConfigDownloader.Instance.config.FbAutoSelect) {
			return null;
		}

		List<string> list = null;
		if(includeFriends) {
			list = new List<string>(SPFacebook.instance.friendsIds);
		} else {
			list = new List<string>();
		}
		List<string> temp = SPFacebook.instance.invitableFriendsTokens;
		if(!initialInvite) {
			temp.Shuffle();
		}
		initialInvite = false;
		list.AddRange(temp);
		if(list.Count > MAX_FRIENDS) {
			list = list.GetRange(0, MAX_FRIENDS);
		}
		return list.ToArray();
	}

	/// <summary>
	/// Enum values with no case fall back to an empty string, as in GetItemId.
	/// </summary>
	string GetItemName(Item item) {
		switch(item) {
		case Item.GOLD: return "gold";
		case Item.DIAMOND: return "diamond";
		}
		return string.Empty;
	}

	string GetItemId(Item item) {
		switch(item) {
		case Item.GOLD: return GoldId;
		case Item.DIAMOND: return DiamondId;
		}
		return string.Empty;
	}
}

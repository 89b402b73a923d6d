// Stand-in for Stan's Assets' Facebook data types (FBAppRequest and its enums, FacebookUserInfo, FacebookProfileImageSize); also the JSON form of FACEBOOK_STANDIN's entries.
using System;
using System.Collections;

public enum FBAppRequestActionType { None, AskFor, SendTo }
public enum FBAppRequestState { Pending, Deleted }
public enum FacebookProfileImageSize { normal, LARGE, VERY_SMALL }

public class FBObject {
	public string Id;
}

public class FBAppRequest {
	public string Id, FromId, FromName, Message, Data;
	public FBAppRequestActionType ActionType;
	public FBAppRequestState State;
	public FBObject Object;
	public string[] To;

	// Removes it from the stand-in player's pending requests, for later runs too.
	public void Delete() {
		State = FBAppRequestState.Deleted;
		Console.WriteLine("FB: delete request " + Id);
		if (SPFacebook.HasInstance) SPFacebook.instance.Delete(this);
	}

	public override string ToString() { return "[FBAppRequest " + Id + " " + ActionType + " " + (Object != null ? Object.Id : "-") + " from " + FromId + "]"; }
}

public class FacebookUserInfo {
	public string id, name, email;

	public FacebookUserInfo() {}

	public FacebookUserInfo(IDictionary json) {
		id = json.Contains("id") ? Convert.ToString(json["id"]) : string.Empty;
		name = json.Contains("name") ? Convert.ToString(json["name"]) : string.Empty;
	}

	public string GetProfileUrl(FacebookProfileImageSize size) { return WelrinorSPFacebook.GetProfileUrl(id, size); }
}

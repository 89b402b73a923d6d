/*
 * Parse object subclasses for the game's player data. WelrinorUser extends the built-in _User
 * class with profile, currency and unlock fields, and links to GoogleUser, GameCenterUser,
 * FacebookUser and UserFromCloudData records, each of which points back through its own
 * WelrinorUser field. Every property reads and writes through ParseObject GetProperty and
 * SetProperty: ParseFieldName gives the stored field name, while the string argument names the C#
 * property. The ToString overrides list scalar and list fields for logging.
 */
using Parse;
using UnityEngine;
using System.Collections.Generic;

[ParseClassName("_User")]
public class WelrinorUser : ParseUser
{
	/// <summary>
	/// Parse builds subclass instances through a parameterless constructor, so each class here
	/// keeps an empty one.
	/// </summary>
	public WelrinorUser ()
	{
	}
	/// <summary>
	/// The string passed to GetProperty and SetProperty must match the C# property name, here
	/// GoogleId, which the SDK maps to the stored field googleId; renaming the property without
	/// changing the string breaks the mapping.
	/// </summary>
	[ParseFieldName("googleId")]
	public string GoogleId
	{
		get { return GetProperty<string>("GoogleId"); }
		set { SetProperty<string>(value,"GoogleId"); }
	}


	[ParseFieldName("facebookId")]
	public string FacebookId
	{
		get { return GetProperty<string>("FacebookId"); }
		set { SetProperty<string>(value,"FacebookId"); }
	}


	[ParseFieldName("gameCenterId")]
	public string GameCenterId
	{
		get { return GetProperty<string>("GameCenterId"); }
		set { SetProperty<string>(value,"GameCenterId"); }
	}

	/// <summary>
	/// These are pointers to the per-service identity records, each of which points back to this
	/// user through its own WelrinorUser field.
	/// </summary>
	[ParseFieldName("googleUser")]
	public GoogleUser GoogleUser {
		get { return GetProperty<GoogleUser>("GoogleUser"); }
		set { SetProperty<GoogleUser>(value,"GoogleUser"); }
	}

	[ParseFieldName("gameCenterUser")]
	public GameCenterUser GameCenterUser {
		get { return GetProperty<GameCenterUser>("GameCenterUser"); }
		set { SetProperty<GameCenterUser>(value,"GameCenterUser"); }
	}

	[ParseFieldName("facebookUser")]
	public FacebookUser FacebookUser {
		get { return GetProperty<FacebookUser>("FacebookUser"); }
		set { SetProperty<FacebookUser>(value,"FacebookUser"); }
	}

	[ParseFieldName("name")]
	public string Name
	{
		get { return GetProperty<string>("Name"); }
		set { SetProperty<string>(value,"Name"); }
	}

	/// <summary>
	/// Celebrity, Vehicle, Host, Theme and Level are stored as ints; the single Host and Vehicle
	/// values are kept apart from the UnlockedHost and UnlockedVehicle lists below.
	/// </summary>
	[ParseFieldName("celebrity")]
	public int Celebrity
	{
		get { return GetProperty<int>("Celebrity"); }
		set { SetProperty<int>(value,"Celebrity"); }
	}

	[ParseFieldName("vehicle")]
	public int Vehicle {
		get { return GetProperty<int>("Vehicle"); }
		set { SetProperty<int>(value,"Vehicle"); }
	}

	[ParseFieldName("host")]
	public int Host {
		get {  return GetProperty<int>("Host"); }
		set {  SetProperty<int>(value,"Host"); }
	}

	[ParseFieldName("theme")]
	public int Theme {
		get { return GetProperty<int>("Theme"); }
		set { SetProperty<int>(value,"Theme"); }
	}

	[ParseFieldName("level")]
	public int Level {
		get { return GetProperty<int>("Level"); }
		set { SetProperty<int>(value,"Level"); }
	}

	/// <summary>
	/// Currency balances live on the user record itself, so saving the user writes them along with
	/// the rest of the profile.
	/// </summary>
	[ParseFieldName("mana")]
	public int Mana {
		get { return GetProperty<int>("Mana"); }
		set { SetProperty<int>(value,"Mana"); }
	}

	[ParseFieldName("diamond")]
	public int Diamond {
		get { return GetProperty<int>("Diamond"); }
		set { SetProperty<int>(value,"Diamond"); }
	}

	[ParseFieldName("gold")]
	public int Gold {
		get { return GetProperty<int>("Gold"); }
		set { SetProperty<int>(value,"Gold"); }
	}

	/// <summary>
	/// These are lists stored as Parse arrays: ints for unlocked hosts and vehicles, and strings
	/// for FriendIdsBonus.
	/// </summary>
	[ParseFieldName("unlockedHost")]
	public IList<int> UnlockedHost
	{
		get { return GetProperty<IList<int>>("UnlockedHost"); }
		set { SetProperty<IList<int>>(value, "UnlockedHost"); }
	}

	[ParseFieldName("unlockedVehicle")]
	public IList<int> UnlockedVehicle
	{
		get { return GetProperty<IList<int>>("UnlockedVehicle"); }
		set { SetProperty<IList<int>>(value, "UnlockedVehicle"); }
	}

	[ParseFieldName("friendIdsBonus")]
	public IList<string> FriendIdsBonus
	{
		get { return GetProperty<IList<string>>("FriendIdsBonus"); }
		set { SetProperty<IList<string>>(value, "FriendIdsBonus"); }
	}

	/// <summary>
	/// Both gift-given fields are strings, not flags.
	/// </summary>
	[ParseFieldName("goldFbGiftGiven")]
	public string GoldFbGiftGiven {
		get { return GetProperty<string>("GoldFbGiftGiven"); }
		set { SetProperty<string>(value, "GoldFbGiftGiven"); }
	}

	[ParseFieldName("diamondFbGiftGiven")]
	public string DiamondFbGiftGiven {
		get { return GetProperty<string>("DiamondFbGiftGiven"); }
		set { SetProperty<string>(value, "DiamondFbGiftGiven"); }
	}

	/// <summary>
	/// Pointer to the separate UserFromCloudData record; ToString below leaves it out.
	/// </summary>
	[ParseFieldName("userFromCloudData")]
	public UserFromCloudData UserFromCloudData {
		get { return GetProperty<UserFromCloudData>("UserFromCloudData"); }
		set { SetProperty<UserFromCloudData>(value, "UserFromCloudData"); }
	}
	
	/// <summary>
	/// Prints the twenty properties from GoogleId to DiamondFbGiftGiven; pointer fields appear as
	/// their object's ToString and null values print as empty.
	/// </summary>
	public override string ToString ()
	{
		return string.Format ("[WelrinorUser: GoogleId={0}, FacebookId={1}, GameCenterId={2}, GoogleUser={3}, GameCenterUser={4}, FacebookUser={5}, Name={6}, Celebrity={7}, Vehicle={8}, Host={9}, Theme={10}, Level={11}, Mana={12}, Diamond={13}, Gold={14}, UnlockedHost={15}, UnlockedVehicle={16}, FriendIdsBonus={17}, GoldFbGiftGiven={18}, DiamondFbGiftGiven={19}]", GoogleId, FacebookId, GameCenterId, GoogleUser, GameCenterUser, FacebookUser, Name, Celebrity, Vehicle, Host, Theme, Level, Mana, Diamond, Gold, UnlockedHost, UnlockedVehicle, FriendIdsBonus, GoldFbGiftGiven, DiamondFbGiftGiven);
	}
}






/// <summary>
/// Server-side data kept apart from the user so it can hold rank and admin fields next to a back
/// pointer to WelrinorUser.
/// </summary>
[ParseClassName("UserFromCloudData")]
public class UserFromCloudData : ParseObject
{
	public UserFromCloudData ()
	{
	}

	[ParseFieldName("rank")]
	public int Rank {
		get { return GetProperty<int>("Rank"); }
		set { SetProperty<int>(value, "Rank"); }
	}
	
	/// <summary>
	/// Percentile is the only float field in these classes.
	/// </summary>
	[ParseFieldName("percentile")]
	public float Percentile {
		get { return GetProperty<float>("Percentile"); }
		set { SetProperty<float>(value, "Percentile"); }
	}
	
	/// <summary>
	/// OverrideClientData and AdminMessage sit on this record rather than on the user.
	/// </summary>
	[ParseFieldName("overrideClientData")]
	public bool OverrideClientData {
		get { return GetProperty<bool>("OverrideClientData"); }
		set { SetProperty<bool>(value, "OverrideClientData"); }
	}
	
	[ParseFieldName("adminMessage")]
	public string AdminMessage {
		get { return GetProperty<string>("AdminMessage"); }
		set { SetProperty<string>(value, "AdminMessage"); }
	}
	
	/// <summary>
	/// Back pointer to the owning user; ToString below leaves it out and prints only the four
	/// scalar fields.
	/// </summary>
	[ParseFieldName("welrinorUser")]
	public WelrinorUser WelrinorUser
	{
		get { return GetProperty<WelrinorUser>("WelrinorUser"); }
		set { SetProperty<WelrinorUser>(value,"WelrinorUser"); }
	}

	public override string ToString ()
	{
		return string.Format ("[UserFromCloudData: Rank={0}, Percentile={1}, OverrideClientData={2}, AdminMessage={3}]", Rank, Percentile, OverrideClientData, AdminMessage);
	}
}


/// <summary>
/// One record per linked Google identity, pointing back to its WelrinorUser through WelrinorUser.
/// </summary>
[ParseClassName("GoogleUser")]
public class GoogleUser : ParseObject
{
	public GoogleUser()
	{
		
	}


	[ParseFieldName("name")]
	public string Name {
		get { return GetProperty<string>("Name"); }
		set { SetProperty<string>(value, "Name"); }
	}

	[ParseFieldName("playerId")]
	public string PlayerId {
		get { return GetProperty<string>("PlayerId"); }
		set { SetProperty<string>(value, "PlayerId"); }
	}

	[ParseFieldName("email")]
	public string Email {
		get { return GetProperty<string>("Email"); }
		set { SetProperty<string>(value, "Email"); }
	}

	/// <summary>
	/// AllAccounts is the only list on GoogleUser, and the other identity classes have none.
	/// </summary>
	[ParseFieldName("allAccounts")]
	public IList<string> AllAccounts {
		get { return GetProperty<IList<string>>("AllAccounts"); }
		set { SetProperty<IList<string>>(value, "AllAccounts"); }
	}

	[ParseFieldName("deviceId")]
	public string DeviceId {
		get { return GetProperty<string>("DeviceId"); }
		set { SetProperty<string>(value, "DeviceId"); }
	}

	[ParseFieldName("advertiserId")]
	public string AdvertiserId {
		get { return GetProperty<string>("AdvertiserId"); }
		set { SetProperty<string>(value, "AdvertiserId"); }
	}

	[ParseFieldName("welrinorUser")]
	public WelrinorUser WelrinorUser {
		get { return GetProperty<WelrinorUser>("WelrinorUser"); }
		set { SetProperty<WelrinorUser>(value, "WelrinorUser"); }
	}

	public override string ToString ()	{
		return string.Format ("[GoogleUser: Name={0}, PlayerId={1}, Email={2}, AllAccounts={3}, DeviceId={4}, AdvertiserId={5}]", Name, PlayerId, Email, AllAccounts, DeviceId, AdvertiserId);
	}
}
[ParseClassName("GameCenterUser")]
public class GameCenterUser : ParseObject
{
	public GameCenterUser()
	{
		
	}

	[ParseFieldName("name")]
	public string Name {
		get { return GetProperty<string>("Name"); }
		set { SetProperty<string>(value, "Name"); }
	}

	[ParseFieldName("playerId")]
	public string PlayerId {
		get { return GetProperty<string>("PlayerId"); }
		set { SetProperty<string>(value, "PlayerId"); }
	}

	[ParseFieldName("email")]
	public string Email {
		get { return GetProperty<string>("Email"); }
		set { SetProperty<string>(value, "Email"); }
	}

	/// <summary>
	/// GameCenterUser keeps two advertiser ids as separate strings and has no DeviceId or
	/// AllAccounts.
	/// </summary>
	[ParseFieldName("advertiserId")]
	public string AdvertiserId {
		get { return GetProperty<string>("AdvertiserId"); }
		set { SetProperty<string>(value, "AdvertiserId"); }
	}

	[ParseFieldName("advertiserIdUnity")]
	public string AdvertiserIdUnity {
		get { return GetProperty<string>("AdvertiserIdUnity"); }
		set { SetProperty<string>(value, "AdvertiserIdUnity"); }
	}

	[ParseFieldName("welrinorUser")]
	public WelrinorUser WelrinorUser {
		get { return GetProperty<WelrinorUser>("WelrinorUser"); }
		set { SetProperty<WelrinorUser>(value, "WelrinorUser"); }
	}

	public override string ToString ()
	{
		return string.Format ("[GameCenterUser: Name={0}, PlayerId={1}, Email={2}, AdvertiserId={3}, AdvertiserIdUnity={4}]", Name, PlayerId, Email, AdvertiserId, AdvertiserIdUnity);
	}
}

[ParseClassName("FacebookUser")]
public class FacebookUser : ParseObject
{
	public FacebookUser()
	{
		
	}

	[ParseFieldName("name")]
	public string Name {
		get { return GetProperty<string>("Name"); }
		set { SetProperty<string>(value, "Name"); }
	}

	[ParseFieldName("playerId")]
	public string PlayerId {
		get { return GetProperty<string>("PlayerId"); }
		set { SetProperty<string>(value, "PlayerId"); }
	}

	[ParseFieldName("email")]
	public string Email {
		get { return GetProperty<string>("Email"); }
		set { SetProperty<string>(value, "Email"); }
	}

	
	/// <summary>
	/// Apart from this back pointer, FacebookUser carries only name, player id and email.
	/// </summary>
	[ParseFieldName("welrinorUser")]
	public WelrinorUser WelrinorUser {
		get { return GetProperty<WelrinorUser>("WelrinorUser"); }
		set { SetProperty<WelrinorUser>(value, "WelrinorUser"); }
	}

	public override string ToString ()
	{
		return string.Format ("[FacebookUser: Name={0}, PlayerId={1}, Email={2}]", Name, PlayerId, Email);
	}
}

/*
 * Registers the seven ParseObject subclasses with the Parse SDK at Start, so objects of those
 * classes come back as these types. It needs to run before they are queried.
 */
using UnityEngine;
using Parse;

public class ParseDataInitializer : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
		//Register all subclasses in here
		ParseObject.RegisterSubclass<WelrinorUser>();
		ParseObject.RegisterSubclass<GoogleUser>();
		ParseObject.RegisterSubclass<FacebookUser>();
		ParseObject.RegisterSubclass<GameCenterUser>();
		ParseObject.RegisterSubclass<ParseRanking>();
        ParseObject.RegisterSubclass<UserFromCloudData>();
		ParseObject.RegisterSubclass<ParsePurchase>();
	}
}

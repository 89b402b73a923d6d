/*
 * Facebook gifting actions for buttons. Start initializes FacebookManager. The actions that check
 * FB.IsLoggedIn start a login instead of sending when logged out. SendMe returns after that login,
 * so its gift goes out only on a later tap made while logged in.
 */
using UnityEngine;
using Welrinor;

public class DummyFbGift : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
        FacebookManager.Instance.Initialize();
	}

    public void SendButton()
    {
        if (!FB.IsLoggedIn)
        {
            FacebookManager.Instance.Login();
        }
        else
            FbAppRequestManager.Instance.SendItem(FbAppRequestManager.Item.DIAMOND);
    }

    public void SendMe()
    {
        if (!FB.IsLoggedIn)
        {
            FacebookManager.Instance.Login();
            return;
        }
        SPFacebook.instance.SendGift("My gold ", "goldy message", "YOUR_FB_OBJECT_ID", "my data",new string[]{"100000000000001", "100000000000002"});
    }
    public void InviteAll()
    {
        FbAppRequestManager.Instance.SendInviteToAll();
    }
    public void SendAll()
    {
        FbAppRequestManager.Instance.SendItemToAll(FbAppRequestManager.Item.GOLD);
    }
}

/*
 * On click, requests itemToAsk through FbAppRequestManager when the user is logged in to Facebook;
 * otherwise shows a yes/no prompt and calls Login only when it closes with yes.
 */
using UnityEngine;
using Welrinor;

public class AskFacebookGiftButton : WelrinorButtonBase
{
    public FbAppRequestManager.Item itemToAsk;

    protected override void OnClick()
    {
        base.OnClick();
        if (!FB.IsLoggedIn)
        {
            WelrinorDialog.Instance.ShowYesNo("Play with friends by connecting with facebook.", "Facebook", null, true).Closed += (buttonText) => {
                if (buttonText == "yes")
                    FacebookManager.Instance.Login();
            };
        }
        else
            FbAppRequestManager.Instance.AskItemToAll(itemToAsk);
    }
}

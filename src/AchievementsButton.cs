/*
 * On click, opens the achievements screen when logged in; otherwise it starts a login.
 */
using UnityEngine;
using Welrinor;

public class AchievementsButton : WelrinorButtonInteractable 
{
	protected override void OnClick()
	{
		base.OnClick();
		if(LoginManager.Instance.IsConnected)
		{
			SA_Singleton<UM_GameServiceManager>.instance.ShowAchievementsUI();
		}
		else
		{
			LoginManager.Instance.Connect();
		}
	}
}

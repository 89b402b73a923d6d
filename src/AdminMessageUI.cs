/*
 * Runs one check at Start that shows notices. A per-user admin message comes from the cloud user
 * record. An announcement dialog and a toast message come from the downloaded config. Each config
 * text is compared with the last text kept in PlayerPrefs, so a given text keeps appearing until
 * it is recorded. The toast message is recorded as soon as it shows, but the announcement is
 * recorded only once its dialog closes.
 */
using UnityEngine;
using Welrinor;

public class AdminMessageUI : MonoBehaviour 
{
	private const string PP_ANNOUNCEMENT = "LastAnnouncement";
	private const string PP_MESSAGE = "LastMessage";
	/// <summary>
	/// Never set or read.
	/// </summary>
	static System.Action ahh;
	// Use this for initialization
	void Start () 
	{
		Check();
	}
	
	void Check()
	{
		WelrinorLog.Info(gameObject.name + " Checking for admin message in Bollywood");
		if(ParseManager.Instance.HasUser)
		{
			if(ParseManager.Instance.User.UserFromCloudData != null)
			{
				MobileNativeMessage userMessage;
				if(!string.IsNullOrEmpty(ParseManager.Instance.User.UserFromCloudData.AdminMessage))
				{
					userMessage = new MobileNativeMessage("Admin Message", 
					                                      ParseManager.Instance.User.UserFromCloudData.AdminMessage);
					// Completing the native message clears the admin text and saves the user, so
					// later checks find it empty and skip it.
					userMessage.OnComplete += () => 
					{
						ParseManager.Instance.User.UserFromCloudData.AdminMessage = string.Empty;
						ParseManager.Instance.SaveUserDataToCloud();
					};
				}
			}
		}
		
		if(!string.IsNullOrEmpty(ParseConfigDownloader.Instance.config.Announcement))
		{

			if(PlayerPrefs.GetString(PP_ANNOUNCEMENT, string.Empty) != ParseConfigDownloader.Instance.config.Announcement)
			{
				WelrinorDialog.Instance.Closed += DialogClosed;
				WelrinorDialog.Instance.Show(ParseConfigDownloader.Instance.config.Announcement);
			}
		}
		if(!string.IsNullOrEmpty(ParseConfigDownloader.Instance.config.Message))
		{
			
			if(PlayerPrefs.GetString(PP_MESSAGE, string.Empty) != ParseConfigDownloader.Instance.config.Message)
			{
				WelrinorToast.Instance.Show(ParseConfigDownloader.Instance.config.Message);
				PlayerPrefs.SetString(PP_MESSAGE, ParseConfigDownloader.Instance.config.Message);
			}
		}
	}

	void DialogClosed(string origText, string buttonText)
	{
		// Unsubscribing first makes the handler run once per shown announcement rather than piling
		// up across checks.
		WelrinorDialog.Instance.Closed -= DialogClosed;
		PlayerPrefs.SetString(PP_ANNOUNCEMENT, ParseConfigDownloader.Instance.config.Announcement);
	}
}

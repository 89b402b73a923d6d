/*
 * Boots the app. It copies inspector test flags into global settings, initializes the managers,
 * and waits for user data to load before picking the first scene. The login buttons call the two
 * click handlers, which log an analytics event and start a Facebook or guest login.
 */
using System;
using Welrinor;
using Parse;
using UnityEngine;

public class Loader : MonoBehaviour
{
	public LoginButtonUI loginButtonUI;

	public bool AppConfigDev;

	public bool testLogin;

	public bool SkipTraining;

	public bool TestQuizCsv;

	public Loader()
	{
	}

	public void FbClicked()
	{
		GoogleAnalytics.Client.SendEventHit("Button", "FacebookLogin", string.Empty, -1);
		FacebookManager.Instance.Login();
	}

	public void GuestLoginClicked()
	{
		GoogleAnalytics.Client.SendEventHit("Button", "GuestLogin", string.Empty, -1);
		ParseLoginManager.Instance.LoginParseUser();
	}

	/// <summary>
	/// The flags are copied before anything else runs, so the later initialization sees the DEV and
	/// test settings.
	/// </summary>
	private void Start()
	{
		AppConfig.DEV = this.AppConfigDev;
		if (this.SkipTraining)
		{
			HelpScreenConfig.Instance.SetTrainingComplete(this.SkipTraining);
		}
		if (this.TestQuizCsv)
		{
			AppConfig.Quiz.PLAY_TIME = 500f;
			QuizUI.TEST_MODE = true;
		}
		// -1 is Unity's never-sleep value.
		Screen.sleepTimeout = -1;
		// The subscription is made before the managers start, so a data load they trigger is not
		// missed.
		ParseManager.UserDataLoaded += OnParseUserLoaded;
		SA_Singleton<ImmersiveMode>.instance.EnableImmersiveMode();
		AppData.Instance.Initialize();
		FacebookManager.Instance.Initialize();
		BillingManager.Instance.Initialize();
		OneSignalPushNotifications.Instance.Initialize();
		LocalNotifications.Instance.Initialize();
		ScoreManager.Instance.Initialize();
		CardSprites.Instance.Initialize();
		GoldManager.Instance.Initialize();
		DiamondManager.Instance.Initialize();
		// Reading `name` touches each singleton's `Instance` during startup. The log text itself
		// is secondary.
		WelrinorLog.Info(string.Concat(new string[]
		{
			"Initializing : ",
			WelrinorTween.Instance.name,
			HelpScreenConfig.Instance.name,
			GiftStateManager.Instance.name,
			InventoryManager.Instance.name,
			ManaManager.Instance.name,
			ParseConfigDownloader.Instance.name,
			BuyDialog.Instance.name
		}), null);
		GoogleAnalytics.Client.SetCustomDimension(Constants.Analytics.CustomDimensions.SESSION_COUNT, LocalAnalytics.Instance.GetAppSessionCount().ToString());
		if (ParseUser.CurrentUser != null)
		{
			WelrinorLog.Info("ParseUser is cached: " + ParseUser.CurrentUser.Username, null);
			WelrinorUser welrinorUser = ParseUser.CurrentUser as WelrinorUser;
			if (welrinorUser != null)
			{
				WelrinorLog.Info("ParseUser : " + welrinorUser.ToString(), null);
			}
			// A cached user is logged in again automatically only when `testLogin` is set.
			if (this.testLogin)
			{
				this.GuestLoginClicked();
			}
		}
	}

	private void OnDestroy()
	{
		ParseManager.UserDataLoaded -= OnParseUserLoaded;
	}

	private void OnParseUserLoaded()
	{
		// The handler removes itself so it routes only once. `OnDestroy` also removes it, and
		// removing an absent handler does nothing.
		ParseManager.UserDataLoaded -= OnParseUserLoaded;
		// Routing order: pick a celebrity first, then a host (through the welcome scene, flagged
		// to jump to host selection), otherwise the pre-main scene.
		if (AppData.Instance.MyCelebrity == MyCelebrityState.NotDefined)
		{
			Application.LoadLevel(Constants.Levels.PICK_CELEBRITY);
		}
		else if (AppData.Instance.MyHost == MyHostState.NotDefined)
		{
			AppData.Instance.TransitionWelcomeJumpToHost = true;
			Application.LoadLevel(Constants.Levels.WELCOME);
		}
		else
		{
			Application.LoadLevel(Constants.Levels.PRE_BOLLYWOOD);
		}
	}
}

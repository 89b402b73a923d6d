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
		WelrinorSingleton<FacebookManager>.Instance.Login();
	}

	public void GuestLoginClicked()
	{
		GoogleAnalytics.Client.SendEventHit("Button", "GuestLogin", string.Empty, -1);
		WelrinorSingleton<ParseLoginManager>.Instance.LoginParseUser();
	}

	private void Start()
	{
		// The inspector flag overrides the static dev setting for the whole session.
		AppConfig.DEV = this.AppConfigDev;
		if (this.SkipTraining)
		{
			WelrinorSingleton<HelpScreenConfig>.Instance.SetTrainingComplete(this.SkipTraining);
		}
		if (this.TestQuizCsv)
		{
			AppConfig.Quiz.PLAY_TIME = 500f;
			QuizUI.TEST_MODE = true;
		}
		// -1 keeps the screen from sleeping.
		Screen.sleepTimeout = -1;
		// Subscribed before the services start so a fast user-data load is not missed.
		ParseManager.UserDataLoaded += new Action(this.OnParseUserLoaded);
		SA_Singleton<ImmersiveMode>.instance.EnableImmersiveMode();
		WelrinorSingleton<AppData>.Instance.Initialize();
		WelrinorSingleton<FacebookManager>.Instance.Initialize();
		WelrinorSingleton<BillingManager>.Instance.Initialize();
		WelrinorSingleton<OneSignalPushNotifications>.Instance.Initialize();
		WelrinorSingleton<LocalNotifications>.Instance.Initialize();
		WelrinorSingleton<ScoreManager>.Instance.Initialize();
		WelrinorSingleton<CardSprites>.Instance.Initialize();
		GoldManager.Instance.Initialize();
		DiamondManager.Instance.Initialize();
		// Reading each name forces these singletons to be created at startup; the log text itself
		// is incidental.
		WelrinorLog.Info(string.Concat(new string[]
		{
			"Initializing : ",
			WelrinorSingleton<WelrinorTween>.Instance.name,
			WelrinorSingleton<HelpScreenConfig>.Instance.name,
			WelrinorSingleton<GiftStateManager>.Instance.name,
			WelrinorSingleton<InventoryManager>.Instance.name,
			WelrinorSingleton<ManaManager>.Instance.name,
			WelrinorSingleton<ParseConfigDownloader>.Instance.name,
			WelrinorSingletonSafe<BuyDialog>.Instance.name
		}), null);
		GoogleAnalytics.Client.SetCustomDimension(11, WelrinorSingleton<LocalAnalytics>.Instance.GetAppSessionCount().ToString());
		// A cached user only triggers an automatic guest login when testLogin is set.
		if (ParseUser.CurrentUser != null)
		{
			WelrinorLog.Info("ParseUser is cached: " + ParseUser.CurrentUser.Username, null);
			WelrinorUser welrinorUser = ParseUser.CurrentUser as WelrinorUser;
			if (welrinorUser != null)
			{
				WelrinorLog.Info("ParseUser : " + welrinorUser.ToString(), null);
			}
			if (this.testLogin)
			{
				this.GuestLoginClicked();
			}
		}
	}

	private void OnDestroy()
	{
		ParseManager.UserDataLoaded -= new Action(this.OnParseUserLoaded);
	}

	private void OnParseUserLoaded()
	{
		// Unsubscribes at once so a second load event cannot start another scene change.
		ParseManager.UserDataLoaded -= new Action(this.OnParseUserLoaded);
		// Scene order: 1 picks a celebrity, 2 picks a host, 3 is the main game.
		if (WelrinorSingleton<AppData>.Instance.MyCelebrity == MyCelebrityState.NotDefined)
		{
			Application.LoadLevel(1);
		}
		else if (WelrinorSingleton<AppData>.Instance.MyHost == MyHostState.NotDefined)
		{
			WelrinorSingleton<AppData>.Instance.TransitionWelcomeJumpToHost = true;
			Application.LoadLevel(2);
		}
		else
		{
			Application.LoadLevel(3);
		}
	}
}

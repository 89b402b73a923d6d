using Welrinor;

/// <summary>
/// Signs in to the game services, and remembers that the player turned down the Facebook prompt.
/// </summary>
public class LoginManager : WelrinorSingleton<LoginManager>
{
	const string PP_FB_PROMPT_REJECTED = "FbPromptRejected";

	public bool IsConnected { get; private set; }

	void Awake()
	{
		base.Awake();
		UM_GameServiceManager.OnPlayerConnected += PlayerConnected;
	}

	void OnDestroy()
	{
		base.OnDestroy();
		UM_GameServiceManager.OnPlayerConnected -= PlayerConnected;
	}

	void PlayerConnected()
	{
		IsConnected = true;
	}

	public void Connect()
	{
		if (!IsConnected)
			SA_Singleton<UM_GameServiceManager>.instance.Connect();
	}

	public bool CanPromptForFBLogin()
	{
		return !WelrinorPlayerPrefs.GetBool(PP_FB_PROMPT_REJECTED, false);
	}

	public void FbPromptRejected()
	{
		WelrinorPlayerPrefs.SetBool(PP_FB_PROMPT_REJECTED, true);
	}
}

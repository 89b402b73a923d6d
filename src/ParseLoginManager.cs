/*
 * Signs the device into Parse, either with an account whose generated credentials are kept in
 * ObscuredPrefs or through a Facebook session. Login paths end in LogInCompleted whether they
 * succeed or fail. LogInCompleted clears IsLogging, reports the Parse id to analytics when a user
 * is present, notifies ParseManager and fires ParseLoginCompleted, so listeners must check
 * ParseUser.CurrentUser rather than assume success. Failed sign-ups discard the generated
 * credentials and retry a limited number of times.
 */
using System;
using System.Threading.Tasks;

using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

using Parse;

using Welrinor;

public class ParseLoginManager : WelrinorSingleton<ParseLoginManager> 
{
	/// <summary>
	/// Both events start as empty delegates, so they can be invoked when nothing has subscribed.
	/// </summary>
	public static Action ParseLoginStarted = () => {};
	public static Action ParseLoginCompleted = () => {};
	
	int failCount;
	
	public bool IsLogging;
	
	string ppKeyUN = "uname";
	string ppKeyPW = "pname";
	
	public void LoginParseUser()
	{
		// An existing session skips LoginStarted and the network and completes at once.
		if(ParseUser.CurrentUser != null)
		{
			LogInCompleted();
			return;
		}
		
		LoginStarted();
		
		// Both keys are required; if either is missing, both are regenerated and a new account is
		// signed up.
		if(!ObscuredPrefs.HasKey(ppKeyUN) || !ObscuredPrefs.HasKey(ppKeyPW))
		{
			// The username is "L:" followed by a random GUID, and the password is a separate GUID;
			// both are saved before the sign-up request.
			ObscuredPrefs.SetString(ppKeyUN, "L:" + Guid.NewGuid());
			ObscuredPrefs.SetString(ppKeyPW, Guid.NewGuid().ToString());

			WelrinorUser user = new WelrinorUser
			{
				Username = ObscuredPrefs.GetString(ppKeyUN),
				Password = ObscuredPrefs.GetString(ppKeyPW)
			};
						
			WelrinorLog.Info("Signing up, creating new user in Parse", null);
						
			WelrinorQuick.Instance.Execute(user.SignUpAsync(), OnSignUp);
		}
		else
		{
			WelrinorLog.Warn("-- Login in with existing local saved credentials to Parse", null);
			WelrinorQuick.Instance.Execute<ParseUser>(ParseUser.LogInAsync(ObscuredPrefs.GetString(ppKeyUN), ObscuredPrefs.GetString(ppKeyPW)), new Action<Task<ParseUser>>(OnLoggedIn));
		}
	}
	
	public void LinkLoginWithFacebook()
	{
		// Returns without calling LoginStarted or LogInCompleted.
		if(!FB.IsLoggedIn)
		{
			WelrinorLog.Error(gameObject.name + " ConnectFb: Fb User not logged in...", null);
			return;
		}
		
		LoginStarted();
		
		if(ParseUser.CurrentUser != null) 
		{
			if(!ParseFacebookUtils.IsLinked(ParseUser.CurrentUser))
			{
				WelrinorQuick.Instance.Execute(ParseFacebookUtils.LinkAsync(ParseUser.CurrentUser, FB.UserId, FB.AccessToken, FB.AccessTokenExpiresAt), (Task t) => 
				{
					if(t.IsFaulted || t.IsCanceled) 
					{
						WelrinorLog.Warn("Cannot link to facebook: " + WelrinorQuick.GetExceptionDetails(t.Exception), null);
						// Logout ends the session, so the retry one second later finds no current
						// user and logs into Parse with the Facebook account instead.
						Logout();
						LeanTween.delayedCall(1f, () => 
						{ 
							WelrinorLog.Warn("Overriding now", null);
							
							WelrinorToast.Instance.Show("Overriding local account from cloud facebook account");
							LinkLoginWithFacebook();
						});
					}
					else
					{
						WelrinorLog.Warn("[Success] Linked Facebook user to parse user", null);
						LogInCompleted();
					}
				});
			}
			else
			{
				WelrinorLog.Info("[Success] User is already logged into parse and linked to facebook account", null);
				LogInCompleted();				
			}
		}
		else
		{
			WelrinorLog.Warn("Logging into Parse using facebook account", null);
	
			WelrinorQuick.Instance.Execute<ParseUser>(ParseFacebookUtils.LogInAsync(FB.UserId, FB.AccessToken, FB.AccessTokenExpiresAt), (Task<ParseUser> t) => 
			{
				if(t.IsFaulted || t.IsCanceled)
				{
					// On this failure the login completes without an account.
					WelrinorLog.Error("Cannot login via facebook: " + WelrinorQuick.GetExceptionDetails(t.Exception), null);
					LogInCompleted();
				}
				else
				{
					WelrinorLog.Warn("[Success] Logged into Parse via Facebook", null);			
					LogInCompleted();
				}
			});
		}
	}
	
	void OnSignUp(Task t)
	{
		if(t.IsCanceled || t.IsFaulted)
		{
			WelrinorLog.Warn("OnSignUp is cancelled or Faulted: " + t.IsCanceled + " , " + t.IsFaulted + " : " + WelrinorQuick.GetExceptionDetails(t.Exception), null);
			
			// Deleting both keys makes the retry generate a fresh username and password.
			ObscuredPrefs.DeleteKey(ppKeyUN);
			ObscuredPrefs.DeleteKey(ppKeyPW);
			failCount++;
			
			// Worked case: the first failure sets the count to 1 and retries, the second sets it
			// to 2 and retries, and the third sets it to 3 and gives up. The count is not reset in
			// the code here.
			if(failCount <= 2)
			{
				LoginParseUser();
			}
			else
			{
				WelrinorLog.Warn("Cannot login into parse, moving forward without parse login.", null);
				WelrinorToast.Instance.Show("Error during login, please check internet");
				LogInCompleted();
			}
		}
		else
		{
			WelrinorLog.Info("Successfully signed up into parse.", null);
			// The sign-up task is passed on as a login; OnLoggedIn sees it as completed.
			OnLoggedIn(t);
		}
	}
	
	void OnLoggedIn(Task t)
	{
		// Cancelled or faulted logins show a toast and then complete without an account, as a
		// sign-up that gives up does.
		if(t.IsCanceled)
		{
			WelrinorLog.Warn("OnLoggedIn is cancelled: ", null);
			WelrinorToast.Instance.Show("Error logging in : Cancelled");
			LogInCompleted();
		}
		else if(t.IsFaulted)
		{
			WelrinorLog.Warn("OnLoggedIn is IsFaulted: ", null);
			WelrinorToast.Instance.Show("Error logging in : Faulted");
			LogInCompleted();
		}
		else
		{			
			LogInCompleted();
		}
	}
	
	
	
	void LoginStarted()
	{
		IsLogging = true;
		ParseLoginStarted();
	}

	void LogInCompleted()
    {
		IsLogging = false;
		// The analytics event is sent only when a user exists, carrying the user's ObjectId as a
		// custom dimension.
		if(ParseUser.CurrentUser != null)
		{
			
			GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
			GoogleAnalytics.Client.SetCustomDimension(Constants.Analytics.CustomDimensions.PARSE_ID, ParseUser.CurrentUser.ObjectId);
			GoogleAnalytics.Client.SetEventCategory("Login");
			GoogleAnalytics.Client.SetEventAction("Parse");
			GoogleAnalytics.Client.Send();
		}
		
		ParseManager.Instance.ParseUserLoggedIn();
		ParseLoginCompleted();
    }
	
	void Logout()
	{
		// The last-sync key is removed together with the Parse session.
		ObscuredPrefs.DeleteKey(ParseManager.PP_KEY_LAST_SYNC);
		ParseUser.LogOut();
	}
}

/*
 * Manages the login screen buttons. Guest and Facebook buttons are hidden at first. The guest
 * button appears after 1 s unless a Facebook login is already known. The Facebook button appears
 * once Facebook is initialized. While a login runs, the buttons are swapped for a progress
 * indicator, and they are restored 15 s later by a timed call.
 */
using System;
using Welrinor;
using UnityEngine;

public class LoginButtonUI : MonoBehaviour
{
	public GameObject guestLogin;

	public GameObject facebookButton;

	public GameObject progressObj;

	private CanvasGroup cg;

	/// <summary>
	/// Cleared once Facebook reports a login, so the delayed reveal in `Start` leaves the guest
	/// button hidden.
	/// </summary>
	private bool canShowGuestLogin = true;

	public LoginButtonUI()
	{
	}

	private void Awake()
	{
		this.facebookButton.SetActive(false);
		this.guestLogin.SetActive(false);
		this.progressObj.SetActive(false);
		this.cg = GetComponent<CanvasGroup>();
		SPFacebook.instance.OnInitCompleteAction += FbOnInit;
		SPFacebook.instance.OnAuthCompleteAction += OnAuth;
		ParseLoginManager.ParseLoginStarted += LoggingIntoParse;
	}

	private void OnDestroy()
	{
		// Checked so that shutting down does not touch a Facebook instance that is already gone.
		// The login event is static and is always removed.
		if (SPFacebook.HasInstance)
		{
			SPFacebook.instance.OnInitCompleteAction -= FbOnInit;
			SPFacebook.instance.OnAuthCompleteAction -= OnAuth;
		}
		ParseLoginManager.ParseLoginStarted -= LoggingIntoParse;
	}

	private void Start()
	{
		LeanTween.delayedCall(1f, delegate()
		{
			if (this.canShowGuestLogin && this.guestLogin != null)
			{
				this.guestLogin.SetActive(true);
			}
		});
		// If Facebook was initialized before `Awake` subscribed, the event will not fire again, so
		// it is handled here.
		if (SPFacebook.instance.IsInited)
		{
			this.FbOnInit();
		}
	}

	private void FbOnInit()
	{
		if (this.facebookButton != null)
		{
			this.facebookButton.SetActive(true);
		}
		this.CheckFbLoggedIn();
	}

	private void OnAuth(FBResult res)
	{
		this.CheckFbLoggedIn();
	}

	private void CheckFbLoggedIn()
	{
		if (FB.IsLoggedIn)
		{
			this.guestLogin.SetActive(false);
			this.canShowGuestLogin = false;
		}
	}

	private void ParseFailed()
	{
		this.cg.interactable = true;
		this.progressObj.SetActive(false);
		this.guestLogin.SetActive(true);
		this.facebookButton.SetActive(true);
	}

	public void LoggingIntoParse()
	{
		this.cg.interactable = false;
		this.progressObj.SetActive(true);
		this.guestLogin.SetActive(false);
		this.facebookButton.SetActive(false);
		// The call is made by name, so renaming `ParseFailed` breaks it without a compile error.
		base.Invoke("ParseFailed", 15f);
	}
}

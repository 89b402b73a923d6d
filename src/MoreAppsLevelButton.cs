/*
 * Shows a button to other apps, but only outside training and only within an hour of its last
 * click or more than 50 hours after it. A click records the time, shows a toast and moves the
 * vehicle canvas to a destination, then opens an interstitial and the more-apps page.
 */
using System;
using UnityEngine;
using Welrinor;

public class MoreAppsLevelButton : WelrinorButtonInteractable 
{
	/// <summary>
	/// PlayerPrefs key holding the UTC time of the last click.
	/// </summary>
	const string PP = "MoreAppClick";
	
	public PrefabSpawner 		spawnerClick;
	public PrefabSpawner 		spawner;
	public Transform			destination;

	// Use this for initialization
	void Start () 
	{
		Check();
	}
	
	public void Check()
	{
		bool show = false;
		
		if(!HelpScreenConfig.Instance.IsTrainingActive())
		{
			// If the button was never clicked, MinValue gives a huge hour count, so it is shown.
			// If clicked 30 hours ago, 30 is neither above 50 nor below 1, so it is hidden. If
			// clicked 20 minutes ago, 0.33 is below 1, so it is shown.
			DateTime lastClicked = Welrinor.WelrinorPlayerPrefs.GetDate(PP, DateTime.MinValue);
			if(DateTime.UtcNow.Subtract(lastClicked).TotalHours > 50d || 
				DateTime.UtcNow.Subtract(lastClicked).TotalHours < 1d) 
			{
				show = true;
			}
		}
		
		gameObject.SetActive(show);
		
		if(show)
		{
			// The call is tied to gameObject, so OnDestroy's cancel drops it if the button goes
			// away within the 10 seconds.
			LeanTween.delayedCall(gameObject, 10f, () => 
			{ 
				if(this != null && spawner != null) { spawner.Spawn(); }
			});
		}
	}
	
	void OnDestroy()
	{
		LeanTween.cancel(gameObject);
	}

	protected override void OnClick()
	{
		base.OnClick();
		Welrinor.WelrinorPlayerPrefs.SetDate(PP, DateTime.UtcNow);
		
		if(spawnerClick != null)
		{
			spawnerClick.Spawn();
		}

		WelrinorToast.Instance.Show(Communicator.LevelUnlocked());
		
		VehicleCanvas.Instance.Move(destination.position, () => 
		{ 
			AdvManager.Instance.ShowInterstitial(true);
			// The more-apps page opens 0.6 seconds after the interstitial is requested.
			LeanTween.delayedCall(gameObject, 0.6f, () => 
			{
				AdvManager.Instance.ShowMoreApps(); 
			});
		});
	}
}

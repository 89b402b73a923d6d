/*
 * Marked obsolete, this button shows itself only while logged in to Facebook, checked after each
 * level load, and opens the gift panel when clicked.
 */
using System;
using UnityEngine;
using Welrinor;
[System.Obsolete("Deprecated")]
public class FbGiftButton : WelrinorButtonAnimated {
	public FbGiftsUI fbGiftsUI;
	
	void OnLevelWasLoaded(int levelName) {
		Debug.LogWarning("--- " + gameObject.name + " 0-0----");
		this.gameObject.SetActive(FB.IsLoggedIn);
	}
	
	protected override void OnClick () {
		base.OnClick ();
		
		fbGiftsUI.Show();
	}

	public void Animate () {
		Debug.Log("I've messages");
	}
}

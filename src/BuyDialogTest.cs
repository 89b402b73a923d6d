/*
 * Button whose click, after base handling, calls AdvManager.ShowingAd.
 */
using UnityEngine;
using Welrinor;

public class BuyDialogTest : WelrinorButtonBase
{
	protected override void OnClick ()
	{
		base.OnClick ();
		AdvManager.Instance.ShowingAd();
	}
}

/*
 * Button whose click does only the base WelrinorButtonInteractable handling.
 */
using UnityEngine;

	public class SettingButton : WelrinorButtonInteractable
	{
		protected override void OnClick ()
		{
			base.OnClick();

		}
	}

/*
 * A button that flips the assigned object's active state on each click.
 */
using UnityEngine;

namespace Welrinor
{
	public class ToggleActiveButton : WelrinorButtonBase
	{
		public GameObject obj;
		protected override void OnClick()
		{
			obj.SetActive(!obj.activeSelf);
		}
	}
}

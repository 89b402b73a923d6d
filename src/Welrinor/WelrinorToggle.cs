/*
 * Shows a boolean state either by swapping valueImage's sprite or, when valueImage is null, by
 * activating onObj or offObj; OnEnable reapplies the stored value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Welrinor {
	public class WelrinorToggle : MonoBehaviour
	{
		public Sprite on;
		public Sprite off;
		public Image valueImage;
		public GameObject onObj;
		public GameObject offObj;
		public bool value;

		void OnEnable() {
			SetToggle (value);
		}

		public void SetToggle(bool value) {
			this.value = value;
			if (valueImage != null) {
				if (value) {
					valueImage.overrideSprite = on;
				} else {
					valueImage.overrideSprite = off;
				}
			} else {
				onObj.SetActive (value);
				offObj.SetActive (!value);
			}
		}

		public void Toggle() {
			SetToggle (!value);
		}
	}
}

/*
 * Binds a Toggle to one of three user setting flags chosen by toggleType. On enable it subscribes
 * and sets isOn from the stored flag, and later changes write back. The sound toggle also sets the
 * global audio volume. The Image is tinted by type once, in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

	[RequireComponent(typeof(Toggle)), RequireComponent(typeof(Image))]
	[ExecuteInEditMode]
	public class SettingToggle : MonoBehaviour
	{
		public enum ToggleType
		{
			NONE,
			SOUND,
			NOTIFICATION,
			ANIMATION
		}

	public ToggleType toggleType;

	Toggle toggle;

	/// <summary>
	/// A float, so that divisions such as 204 / MAX give fractions.
	/// </summary>
	float MAX = 255;

	void Awake ()
		{
			toggle = GetComponent<Toggle> ();
			SetColor ();
		}

		void OnEnable ()
		{
			// The listener is added before isOn is assigned. If the assignment changes the value,
			// ToggleValueChanged fires and writes the same value back, and for sound it also
			// applies the volume.
			toggle.onValueChanged.AddListener (ToggleValueChanged);
			toggle.isOn = GetInitialValue ();
		}

		void OnDisable ()
		{
			if (toggle != null && toggle.onValueChanged != null) {
				toggle.onValueChanged.RemoveListener (ToggleValueChanged);
			}
		}

		void ToggleValueChanged (bool value)
		{
			switch (toggleType) {
			case ToggleType.SOUND:
				WelrinorSetting.Instance.userSetting.soundOn = value;
				// Sound on gives full volume (1) and off mutes (0). There are no in-between
				// levels.
				AudioListener.volume = value ? 1 : 0;
			break;
			case ToggleType.NOTIFICATION:
				WelrinorSetting.Instance.userSetting.notificationOn = value;
				break;
		case ToggleType.ANIMATION:
				WelrinorSetting.Instance.userSetting.animationOn = value;
				break;
			default:
				// NONE or an unknown type stores nothing and only logs.
				WelrinorLog.Error (name + " : Invalid toggle type: " + toggleType);
				return;
			}
		}

		bool GetInitialValue ()
		{
			switch (toggleType) {
			case ToggleType.SOUND:
				return WelrinorSetting.Instance.userSetting.soundOn;
			case ToggleType.NOTIFICATION:
				return WelrinorSetting.Instance.userSetting.notificationOn;
			case ToggleType.ANIMATION:
				return WelrinorSetting.Instance.userSetting.animationOn;
			default:
				WelrinorLog.Error (name + " : Invalid toggle type: " + toggleType);
				// An unknown type starts the toggle off.
				return false;
			}
		}

		void SetColor ()
		{
			switch (toggleType) {
			case ToggleType.SOUND:
				// 204/255 is about 0.8, a muted red. The other two cases give a purple and a
				// green.
				GetComponent<Image> ().color = new Color (204 / MAX, 80 / MAX, 80 / MAX);
				break;
			case ToggleType.NOTIFICATION:
				GetComponent<Image> ().color = new Color (137 / MAX, 118 / MAX, 227 / MAX);
				break;
			case ToggleType.ANIMATION:
				GetComponent<Image> ().color = new Color (79 / MAX, 212 / MAX, 84 / MAX);
				break;
			default:
				WelrinorLog.Error (name + " : Invalid toggle type: " + toggleType);
				return;
			}
		}
	}

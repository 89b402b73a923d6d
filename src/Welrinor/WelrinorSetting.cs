namespace Welrinor
{
	/// <summary>
	/// The player's settings, all on until changed; each change is stored at once in PlayerPrefs,
	/// so it survives a restart.
	/// </summary>
	public class WelrinorSetting : WelrinorSingleton<WelrinorSetting>
	{
		public class UserSetting
		{
			public bool soundOn
			{
				get { return WelrinorPlayerPrefs.GetBool("Setting.soundOn", true); }
				set { WelrinorPlayerPrefs.SetBool("Setting.soundOn", value); }
			}

			public bool notificationOn
			{
				get { return WelrinorPlayerPrefs.GetBool("Setting.notificationOn", true); }
				set { WelrinorPlayerPrefs.SetBool("Setting.notificationOn", value); }
			}

			public bool animationOn
			{
				get { return WelrinorPlayerPrefs.GetBool("Setting.animationOn", true); }
				set { WelrinorPlayerPrefs.SetBool("Setting.animationOn", value); }
			}
		}

		public UserSetting userSetting = new UserSetting();
	}
}

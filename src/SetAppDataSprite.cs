/*
 * Puts a sprite from AppData on the attached Image. spriteName chooses which lookup is used, and
 * the matching inspector field is passed to it. The sprite is set at Start and again whenever
 * AppData raises its change event. The handler is removed on destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

	[RequireComponent(typeof(Image))]
	public class SetAppDataSprite : MonoBehaviour
	{
		public enum SpriteName
		{
			HOST,
			VEHICLE,
			CLAN
		}

	public SpriteName spriteName;
	public Host hostToSet;
	public Vehicle vehicleToSet;
	public Celebrity heroToSet;

	Image img;

	void Awake ()
		{
			img = GetComponent<Image> ();
			AppData.OnAppDataChanged += Refresh;
		}


		void Start ()
		{
			Refresh ();
		}

		void OnDestroy ()
		{
			AppData.OnAppDataChanged -= Refresh;
		}

		void Refresh ()
		{
			switch (spriteName) {
			case SpriteName.HOST:
				// overrideSprite is used, so the Image's own sprite field stays as authored.
				img.overrideSprite = AppData.Instance.GetHostButtonSprite (hostToSet);
				break;
			case SpriteName.VEHICLE:
				img.overrideSprite = AppData.Instance.GetVehicleSprite (vehicleToSet);
				break;
			case SpriteName.CLAN:
				img.overrideSprite = AppData.Instance.GetHeroSprite (heroToSet, AppData.HeroSpriteType.CLAN_ICON);
				break;
			}
		}
	}

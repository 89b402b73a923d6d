/*
 * Shows one of two sprites according to AppData's theme. It refreshes at Start and on each AppData
 * change, and hides the Image when the chosen sprite is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

	[ExecuteInEditMode]
	[RequireComponent(typeof(Image))]
	public class SetThemeImage : MonoBehaviour
	{
		Image img;

		public Sprite redSweet;
		public Sprite greenLeaves;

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
			switch (AppData.Instance.MyTheme) {
			case Theme.RED_SWEET:
			// Any theme other than GREEN_LEAVES falls through to the red sprite.
			default:
				img.sprite = redSweet;
				break;
			case Theme.GREEN_LEAVES:
				img.sprite = greenLeaves;
				break;
			}
			img.enabled = img.sprite != null;
		}
	}

/*
 * Styles the Text according to fontClass, using fonts assigned in the inspector. When
 * SetThemeColor is on, it also applies theme colors and outline. Styling is applied at Start and
 * on every AppData change, in edit mode too. Every class ends with best-fit text sizing capped at
 * 100.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

	[RequireComponent(typeof(Text))]
	[ExecuteInEditMode]
	public class SetFont : MonoBehaviour
	{
		/// <summary>
		/// Channel maximum for turning 0–255 values into Color's 0–1 range.
		/// </summary>
		const int MAX = 255;

		public enum FontClass
		{
			PageTitle,
			PopupCurvedTitle,
			HighlightedText,
			NormalText,
			NormalStylishText,
			ButtonText,
			NumberText
		}

		public FontClass fontClass;
		public bool SetThemeColor;
		public Font blackcherry;
		public Font courgette;
		public Font handlee;
		public Font indieflower;
		public Font comfortaBold;
		public Font arial;

		Text text;
		Outline outline;


		void Awake ()
		{
			text = GetComponent<Text> ();
			outline = GetComponent<Outline>();
			// Removing the handler before adding it keeps this instance subscribed once, even if
			// Awake runs again.
			AppData.OnAppDataChanged -= Refresh;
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

		/// <summary>
		/// Only the two listed themes change the color. Any other theme, or SetThemeColor off,
		/// leaves the color untouched.
		/// </summary>
		void SetColor ()
		{
			if (SetThemeColor) {
				switch (AppData.Instance.MyTheme) {
				case Theme.RED_SWEET:
					// 20/255 is about 0.078 per channel, giving a near-black gray.
					text.color = new Color (20f / MAX, 20f / MAX, 20f / MAX); // 20,20,20
					break;
				case Theme.GREEN_LEAVES:
					text.color = new Color (255 / MAX, 255 / MAX, 255 / MAX); // 255,255,255
					break;
				}
			}
		}

		void Refresh ()
		{
			switch (fontClass) {
			case FontClass.ButtonText:
				text.font = handlee;
				text.alignment = TextAnchor.MiddleCenter;
				SetColor ();
				break;
			case FontClass.HighlightedText:
				text.font = indieflower;
				if (SetThemeColor) {
					text.color = Color.black;
				}
				break;
			case FontClass.NormalText:
				text.font = handlee;
				SetColor ();
				break;
			case FontClass.NormalStylishText:
				text.font = courgette;
				SetColor ();
				break;
			case FontClass.NumberText:
				text.font = arial;
				break;
			case FontClass.PopupCurvedTitle:
				text.font = comfortaBold;
				// The popup title forces white text. Outline changes apply only if an Outline
				// component was found in Awake.
				if (SetThemeColor) {
					text.color = Color.white;
					switch (AppData.Instance.MyTheme) {
					case Theme.RED_SWEET:
						if(outline != null) {
							outline.effectColor = Color.red;
							outline.effectDistance = new Vector2(1,-1);
						}
						break;
					case Theme.GREEN_LEAVES:
						if(outline != null) {
							// The green theme uses a 5-unit outline offset here, against 2 for
							// page titles.
							outline.effectColor = Welrinor.WelrinorUILib.newColor(27, 137, 249);
							outline.effectDistance = new Vector2(5,-5);
						}
						break;
					}
				}
				break;
			case FontClass.PageTitle:
				text.font = courgette; 
				if (SetThemeColor) {
					switch (AppData.Instance.MyTheme) {
					case Theme.RED_SWEET:
						if(outline != null) {
							outline.effectColor = Color.red;
							outline.effectDistance = new Vector2(1,-1);
						}
						break;
					case Theme.GREEN_LEAVES:
						if(outline != null) {
							outline.effectColor = Welrinor.WelrinorUILib.newColor(27, 137, 249);
							outline.effectDistance = new Vector2(2,-2);
						}
						break;
					}
				}
				break;
			}
			// Applied after every case, including classes that set only a font.
			text.resizeTextForBestFit = true;
			text.resizeTextMaxSize = 100;
		}
	}

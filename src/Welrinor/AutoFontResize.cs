/// <summary>
/// resize font to fit with the screen's height.
/// so that it can display 25 lines of text.
/// use with margin.
/// </summary>
using UnityEngine;

namespace Welrinor
{
	public class AutoFontResize : MonoBehaviour {
		public bool portrait=true;
		public int heightRatio = 25;
		public int MaxCharPerLine = 20;
		public bool changeOnGui;
		public bool BreakLine;

		private int widthRatio;

		// Use this for initialization
		void Start () {

			// Falls back to a 2:3 aspect when the screen height reads as zero.
			float aspectRatio = 2.0f/3.0f;

			if (Screen.height > 0) {
				aspectRatio =  Screen.width /(float) Screen.height;
			}

			// With a height ratio of 25 on a 1080 by 1920 screen, the aspect is 0.5625 and
			// widthRatio comes out as 14.
			widthRatio = (int)(heightRatio * aspectRatio);
		}

		void OnEnable(){

			float aspectRatio = 2.0f/3.0f;

			if (Screen.height > 0) {
				aspectRatio =  Screen.width /(float) Screen.height;
			}
			
			widthRatio = (int)(heightRatio * aspectRatio);

			if (BreakLine) {
				guiText.text = WelrinorStringLib.Break(guiText.text, MaxCharPerLine);
			}
		}

		void OnGUI()
		{
			if (BreakLine) {
				// Break runs on every OnGUI call, each time on text that is already broken.
				guiText.text = WelrinorStringLib.Break(guiText.text, MaxCharPerLine);
			}

			// Uses the smaller of width per column and height per line, with a minimum of 1;
			// 1080/14 = 77 and 1920/25 = 76, so the size is 76.
			guiText.fontSize = Mathf.Min(Mathf.Max(1, Screen.width / widthRatio), Mathf.Max(1, Screen.height / heightRatio));
		}
	}
}

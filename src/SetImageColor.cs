/*
 * Colors its Image on Start according to the chosen role. The button background color is static
 * and is picked at random from a small palette by the first instance to wake, so every button in
 * the session shares it. The plane background has its own fixed color, and every other role,
 * HeaderBackground included, gets white.
 */
using UnityEngine;
using UnityEngine.UI;

using Welrinor;

[ExecuteInEditMode]
[RequireComponent (typeof (Image))]
public class SetImageColor : MonoBehaviour {
    /// <summary>
    /// Byte channel values are divided by this to reach the 0 to 1 range that Color uses.
    /// </summary>
    private const float MAX = 255.0f;
    public enum ImageColor {
        PlaneBackground,
        HeaderBackground,
        ButtonBackground,
        ScreenshotButtonBackground,
        HelpText
    }
    public ImageColor imageColor;

    private Color planeBackgroundColor = new Color(0xF9/ MAX, 0xEA / MAX, 0xE0/MAX);

    private static Color buttonBackgroundColor = Color.white;
    private Color[] buttonBackgroundColorArr = new Color[]{
        new Color(0xF0/MAX, 0xF0 / MAX, 0xF0/MAX),  //grey 1
        new Color(0xe6/MAX, 0xe6 / MAX, 0xe6/MAX),  //grey 2
        new Color(0xff/MAX, 0xff / MAX, 0xff/MAX),  //white  
        new Color(0xff/MAX, 0xeb / MAX, 0x0a/MAX),  //yellow   
        new Color(0x4b/MAX, 0xff / MAX, 0x2e/MAX),  //green   
        new Color(0x12/MAX, 0x7b / MAX, 0xff/MAX),  //blue   
    };

    /// <summary>
    /// Static, so the random pick happens once for all instances rather than once for each.
    /// </summary>
    private static volatile bool initialized = false;
    void Awake() {
        if(!initialized ) { 
            initialized =true;
            // Later instances skip this and keep the first pick.
            buttonBackgroundColor = WelrinorRandom.pickRandom(buttonBackgroundColorArr);
        }
    }

    // Use this for initialization
    void Start() {
        GetComponent<Image>().color = GetColor();
    }

    public Color GetColor() {
        if (this.imageColor == ImageColor.PlaneBackground) {
            return planeBackgroundColor;
        } else if (this.imageColor == ImageColor.ButtonBackground) {
            return buttonBackgroundColor;
        } else if(this.imageColor == ImageColor.ScreenshotButtonBackground) {
            return Color.white;
        } else if(this.imageColor == ImageColor.HelpText) {
            return Color.white;
        }
        return Color.white;
    }

                
}

/*
 * Tints the attached Image with one color picked at random from ten fixed colors when the
 * component starts, including in edit mode.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

[ExecuteInEditMode]
public class RandomColor : MonoBehaviour {

    public Color[] colors;
    private Image img;

    void Awake() {
        // Awake rebuilds the array, so any colors set in the inspector are replaced.
        colors = new Color[] {
            newColor(  0f,  66f, 255f),
            newColor( 30f,  82f, 245f),
            newColor(247f, 104f, 100f),
            newColor(231f,  44f, 247f),
            newColor(124f, 116f,  53f),
            newColor( 80f,  80f,  80f),
            newColor(169f,  46f, 183f),
            newColor( 25f,  25f,  25f),
            newColor(242f, 124f,  81f),
            newColor(84f,  170f, 241f),
        };

        img = GetComponent<Image>();
    }

    // Use this for initialization
	void Start () {
        img.color = WelrinorRandom.pickRandom(colors);
	}

    private Color newColor(float r, float g, float b) {
        // Converts 0 to 255 channel values to Unity's 0 to 1 range, for example 66 becomes about
        // 0.259. Alpha stays at 1.
        return new Color(r / 255f, g / 255f, b / 255f);
    }
}

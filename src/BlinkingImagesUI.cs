/*
 * Cycles an Image's override sprite through a list, switching once every blinkTime seconds.
 */
using UnityEngine;

using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class BlinkingImagesUI : MonoBehaviour {

    public Sprite[] spritesToBlink = null;
    public float blinkTime = 1.0f;

    Image img = null;
    float changeTime;
    int currentIndex;

	void Awake () {
        img = GetComponent<Image>();

        currentIndex = 0;
        changeTime = Time.time;
	}
	
	void Update () {
        if (Time.time > changeTime)
        {
            changeTime = Time.time + blinkTime;
            img.overrideSprite = getNextSprite();
        }
	}

    Sprite getNextSprite() {

        // With no sprites it returns null, which clears the override so the Image's base sprite
        // shows.
        if (spritesToBlink == null || spritesToBlink.Length == 0)
            return null;

        // The index is pre-incremented, so the first swap shows element 1, not 0; with three
        // sprites the order runs 1, 2, 0, 1 and so on.
        return spritesToBlink[++currentIndex % spritesToBlink.Length];
    }
}

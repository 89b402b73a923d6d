/*
 * Animates an Image's fill as a looping fake progress bar, adding 0.1 every half second after it
 * is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class FakeProgressImage : MonoBehaviour {
	private const float INTERVAL = 0.5f;
	private const float ADDON = 0.1f;
	Image img;
	float startTime;

	// Use this for initialization
	void Awake () {
		img = GetComponent<Image>();
	}

	void OnEnable() {
		startTime = Time.time;
		img.fillAmount = 0;
	}

	void Update() {
		if(Time.time-startTime>INTERVAL) {	


			startTime = Time.time;
			IncrementFillAmount();
		}
	}

	void IncrementFillAmount() {
		// A full fill wraps to 0, then gains the step at once.
		if(img.fillAmount==1f) img.fillAmount = 0;
		img.fillAmount += ADDON;
	}
}

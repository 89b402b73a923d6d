/*
 * When activated, fills two help lines with the hero and opponents names and shows itself; a click
 * or five seconds later hands off to gameController.StartGameNow and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BalloonPopperHelpScreen : MonoBehaviour {
	const float MAX_TIME = 5f;
	public	Text		firstLine;
	public	Text		secondLine;
	float	startTime;
	public BalloonGameController gameController;

	// Update is called once per frame
	void Update () {
		if (Time.time - startTime > MAX_TIME) {
			Clicked ();
		}
	}

	public bool Activate () {
		// Unity's null check catches a destroyed component or object, so false means nothing was
		// shown.
		if (this == null || gameObject == null) {
			return false;
		}

		firstLine.text = string.Format ("Support {0} to reach the top", AppData.Instance.GetHeroName());
		secondLine.text = string.Format ("Pop {0} by tapping them", AppData.Instance.GetOpponentsName ());
		startTime = Time.time;
		gameObject.SetActive (true);

		return true;
	}

	public void Clicked () {
		gameController.StartGameNow (false);
		gameObject.SetActive (false);
	}
}

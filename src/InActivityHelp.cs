/*
 * Once the component has been enabled for more than maxTime seconds, shows the help hint on each
 * listed button, and hides the hints when it is disabled.
 */
using UnityEngine;
using Welrinor;

public class InActivityHelp : MonoBehaviour {

	float screenTime; bool isShowing;
	public WelrinorButtonAnimated[] buttonToShowHelp;
	public float maxTime = 15;

	void Awake(){
		if(!HelpScreenConfig.Instance.CanShowTraining){
			enabled = false;
			return;
		}
	}

	void OnEnable(){
		// Each enable restarts the timer and lets the hints show again.
		screenTime = Time.time;
		isShowing = false;
	}

	void OnDisable(){
		foreach(WelrinorButtonAnimated btn in buttonToShowHelp){
			if(btn != null) btn.HideHelp();
		}
	}

	void Update(){
		if(Time.time - screenTime > maxTime && !isShowing)
		{
			isShowing = true;
			foreach(WelrinorButtonAnimated btn in buttonToShowHelp){
				if(btn != null) btn.ShowHelp(true);
			}
		}
	}
}

/*
 * After maxTime seconds enabled, shows the help hint on the HeadingCanvas home button once and
 * hides it on disable, checking HasInstance before each use.
 */
using UnityEngine;
using Welrinor;

public class InActivityHomeHelp : MonoBehaviour {

	float screenTime; bool isShowing;
	public float maxTime = 15;

	void Awake(){
		if(!HelpScreenConfig.Instance.CanShowTraining){
			enabled = false;
			return;
		}
	}

	void OnEnable(){
		screenTime = Time.time;
		isShowing = false;
	}

	void OnDisable(){
		if(HeadingCanvas.HasInstance)
			HeadingCanvas.Instance.home.HideHelp();
	}

	void Update(){
		if(Time.time - screenTime > maxTime && !isShowing)
		{
			isShowing = true;
			if(HeadingCanvas.HasInstance)
				HeadingCanvas.Instance.home.ShowHelp(true);
		}
	}
}

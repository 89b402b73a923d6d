/*
 * Shows a "Logging in" label whose trailing dots grow from one to five, advancing about every 0.35
 * seconds; OnEnable restarts at one dot.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class AnimateProgress : MonoBehaviour 
{
	string[] progressString = {"." , ".." , "...", "....", "....."};
	
	Text progressText;
	Image background;
	int i;
	float switchTime = 0;

	void Awake()
	{
		background = GetComponent<Image>();
		progressText = GetComponentInChildren<Text>();
	}

	void OnEnable()
	{
		switchTime = Time.time;
		i=0;
	}

	void Update () 
	{
		background.enabled = true;
		progressText.text = string.Format("Logging in {0}", progressString[i]);
		if(Time.time > switchTime)
		{
			// After the fifth string the index wraps back to 0, one dot.
			i = (i+1)%progressString.Length;
			switchTime = Time.time + 0.35f;
		}
	}
}

/*
 * When the trigger field set in the inspector changes, plays that host animation once, and for
 * Talk also shows a random line on the left.
 */
using UnityEngine;
using Welrinor;

public class HostTest : MonoBehaviour {

	public HostTriggerNames trigger;
	/// <summary>
	/// Starts at the enum's default value, so a trigger left at that value plays nothing until it
	/// changes.
	/// </summary>
	HostTriggerNames prevTrigger;

	void Update(){
		if(trigger != prevTrigger)
		{
			prevTrigger = trigger;

			if(trigger == HostTriggerNames.Talk)
			{
				HostCanvas.Instance.ShowAnim(HostTriggerNames.Talk, HostPosition.RANDOM, AnimCharacter.HOST);
				HostCanvas.Instance.Talk(WelrinorRandom.pickRandom("hellooooooooooo, how are you..","I know that you are Salman's biggest fan..","We will win, keep supporting us..."), 
				                         HostPosition.LEFT, AnimCharacter.HOST, 100);
			}
			else
			{
				HostCanvas.Instance.ShowAnim(trigger,HostPosition.LEFT, AnimCharacter.HOST);
			}
		}
	}
}

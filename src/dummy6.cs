/*
 * At startup, logs the WelrinorStringLib.GetDaysString text for six sample long values, each
 * tagged with its input.
 */
using UnityEngine;
using Welrinor;

public class dummy6 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		long[] testMillis = new long[]{5, 1000, 1200, 4500000, 24344545, 32211134};

		foreach(long l in testMillis){
			Debug.Log("["+l +"]: " +  WelrinorStringLib.GetDaysString(l));
		}

	}
	
}

/*
 * Singleton that turns a GameObject off and back on across the end of a frame, so its disable and
 * enable handlers run again.
 */
using UnityEngine;
using System.Collections;

using Welrinor;

public class RefreshMe : WelrinorSingleton<RefreshMe> {
    public void Refresh(GameObject go) {
        go.SetActive(false);
        StartCoroutine("RefreshMyselfCoroutine", go);
    }
    IEnumerator RefreshMyselfCoroutine(GameObject go) {
        WelrinorLog.Dbg("RefreshGridCoroutine is called.");

        // Reactivation waits for the end of the frame, so the object stays inactive through that
        // frame's rendering.
        yield return new WaitForEndOfFrame();
        go.SetActive(true);
        yield return null;
        WelrinorLog.Dbg("RefreshGridCoroutine is finished.");
    }


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

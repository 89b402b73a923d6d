using UnityEngine;
using Welrinor;

/// <summary>
/// Empty placeholder component.
/// </summary>
public class dummyShareButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

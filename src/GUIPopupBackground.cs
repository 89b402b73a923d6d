/*
 * Declares a Unity component whose Start and Update callbacks have empty bodies.
 */
using UnityEngine;

public class GUIPopupBackground : MonoBehaviour {

	void Start () {
		
	}

	void Update () {
	
	}
}

/*
 * Draws the current Parse user's object id on screen once ParseManager exists and has a user.
 */
using UnityEngine;
using Welrinor;

public class ShowUserId : MonoBehaviour {
	
	void OnGUI () {
		if (ParseManager.HasInstance && ParseManager.Instance.HasUser) {
			GUI.Label (new Rect (100, 200, 500, 200), ParseManager.Instance.User.ObjectId); 
		}
	}
}

/*
 * Tells any balloon that collides with this object that it hit the top.
 */
using UnityEngine;

public class UpperWall : MonoBehaviour {
	void OnCollisionEnter2D (Collision2D other) {
		Balloon balloon = other.gameObject.GetComponent<Balloon>();
		if(balloon != null) {
			balloon.HitTopWall();
		}
	}
}

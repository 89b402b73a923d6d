/*
 * On Awake, if hostAnimator is unassigned, it uses an Animator found on this object or its
 * children.
 */
using UnityEngine;

public class HostPrefab : MonoBehaviour {
	public Animator hostAnimator;
	public Host host;

	void Awake() {
		if (hostAnimator == null) {
			hostAnimator = GetComponentInChildren<Animator>();
		}
	}
}

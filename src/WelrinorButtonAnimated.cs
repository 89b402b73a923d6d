/*
 * Adds animated feedback and a help arrow to a button. Start picks either the Animator-driven
 * transition or a plain color tint from the user's animation setting. The Help, Happy and Normal
 * triggers fire only while the Animator is active.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(Animator),typeof(Button))]
public class WelrinorButtonAnimated : WelrinorButtonInteractable {
	public Mode mode;
	public GameObject arrowPrefab;
	public RuntimeAnimatorController buttonController;
	Animator anim;
	[SerializeField]
	private GameObject helpArrow;
	public bool IsHappyOnEnable;
	public enum Mode
	{
		UP,DOWN,NONE
	};
	protected override void  Awake()
	{
		base.Awake ();
		anim = GetComponent<Animator> ();
	}

	void Start()
	{
		if (Welrinor.WelrinorSetting.Instance.userSetting.animationOn) {
			anim.enabled = true;
			button.transition = Selectable.Transition.Animation;
		} else {
			button.transition = Selectable.Transition.ColorTint;
			anim.enabled = false;
		}
	}
	/// <summary>
	/// The parameter shadows the anim field, so the Animator is reached through this.anim.
	/// </summary>
	public void ShowHelp(bool anim=true)
	{
		if (anim && this.anim.isActiveAndEnabled) {
			this.anim.SetTrigger ("Help");
		}
		// The arrow is created from the prefab once and reused. Its pivot is at its top edge, so
		// UP hangs it from the button's bottom center, and DOWN rotates it half a turn at the top
		// center.
		if (helpArrow == null && mode!= Mode.NONE) {
			helpArrow = (GameObject)UnityEngine.Object.Instantiate (arrowPrefab);
			helpArrow.transform.SetParent (this.transform,false);
			RectTransform rt = helpArrow.GetComponent<RectTransform> ();
			rt.pivot = new Vector2 (0.5f, 1);
			if (mode == Mode.UP) {
				rt.anchorMin = new Vector2 (0.5f, 0);
				rt.anchorMax = new Vector2 (0.5f, 0);
			} else if (mode == Mode.DOWN) {
				rt.rotation = Quaternion.Euler(new Vector3(0,0,180));
				rt.anchorMin = new Vector2 (0.5f, 1);
				rt.anchorMax = new Vector2 (0.5f, 1);
			}
		}
		if (helpArrow != null) {
			helpArrow.SetActive (true);
		}
	}

	void OnEnable()
	{
		base.OnEnable ();
		if (IsHappyOnEnable) {
			ShowHappy ();
		}
	}

	public void ShowHappy()
	{
		if (anim && anim.isActiveAndEnabled) {
			anim.SetTrigger ("Happy");
		}
	}
	
	public void HideHelp()
	{
		if (anim && anim.isActiveAndEnabled) {
			anim.SetTrigger ("Normal");
		}
		if (helpArrow != null) {
			helpArrow.SetActive (false);
		}
	}

	public void FireClick()
	{
		button.onClick.Invoke ();
	}

}

/*
 * Base for buttons that hooks OnClick onto the required Button while enabled. On each click it
 * logs the click and plays the audio manager's click sound when one exists. It then runs the
 * actions added through AddOnClick, in the order they were added.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

namespace Welrinor
{
	[RequireComponent(typeof(Button))]
	public class WelrinorButtonBase : MonoBehaviour {
	
		protected Button button;

		private List<System.Action> dynamicActions = new List<System.Action>();

		// Use this for initialization
		protected virtual void Awake () 
		{
			button = GetComponent<Button>();
		}

		protected void OnEnable()
		{
			if (button == null)
				button = GetComponent<Button>();

			if (button == null)
				WelrinorLog.Error(gameObject.name + " - please attach button");

			// The matching removal in OnDisable keeps repeated enable cycles from stacking
			// listeners.
			button.onClick.AddListener(OnClick);
		}

		protected void OnDisable()
		{
			if (button != null && button.onClick != null)
				button.onClick.RemoveListener(OnClick);
		}

		protected virtual void OnClick()
		{
			WelrinorLog.Dbg(gameObject.name + " button is clicked");

			if (AudioManager.HasInstance) {

				AudioManager.Instance.Clicked();
			}

			foreach (var act in dynamicActions)
			{
				if (act != null)
					act();
			}
		}

		/// <summary>
		/// The same action can be added twice and then runs twice; each RemoveOnClick call removes
		/// one copy.
		/// </summary>
		public void AddOnClick(System.Action toAct)
		{
			if (toAct != null)
				dynamicActions.Add(toAct);
		}

		public void RemoveOnClick(System.Action toAct)
		{
			if (toAct != null)
				dynamicActions.Remove(toAct);
		}
	}
}

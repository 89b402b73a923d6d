/*
 * Singleton that spawns dialogs from prefabs under itself and reports when they close. Show and
 * ShowYesNo share one flow. Each shows the dialog canvas, instantiates the prefab and disables the
 * optional parent CanvasGroup. It then initialises the WelrinorDialogUI and hooks its Closed
 * event. That hook hides the canvas, re-enables the parent and raises this class's Closed with the
 * dialog text and the pressed button. The returned UI lets a caller listen to that single dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using Welrinor;

public class WelrinorDialog : WelrinorSingletonSafe<WelrinorDialog> {

	public GameObject dialogUIPrefab;
	public GameObject dialogUIPrefabYesNo;
	public delegate void ClosedDelegate(string origText, string buttonText);
	public event ClosedDelegate Closed;

	private object myLock = new object();

	public WelrinorDialogUI Show (string text, string title="", string[] buttonsText=null, bool showClose=true, Sprite icon=null, bool animate = true, CanvasGroup parent = null, GameObject dialogPrefab = null){

		lock (myLock) {
			DialogCanvasUI.Instance.Show();

			if (dialogPrefab == null){
				dialogPrefab = dialogUIPrefab;
			}

			var go = (GameObject) GameObject.Instantiate(dialogPrefab);
			go.transform.SetParent(transform, false);


			var ui = go.GetComponent<WelrinorDialogUI>();

			if (parent != null)
				parent.interactable = false;

			ui.Initialize(title, text, showClose, animate, buttonsText, icon);

			ui.Closed += (buttonText => {

				DialogCanvasUI.Instance.Hide();

				if (parent != null)
					parent.interactable = true;

				if (Closed != null) {
					Closed(text, buttonText);
				}
			});

			return ui;
		}
	}

	public WelrinorDialogUI ShowYesNo (string text, string title="", Sprite icon=null, bool animate = true, CanvasGroup parent = null){

		lock (myLock) {

			DialogCanvasUI.Instance.Show();


			var go = (GameObject) GameObject.Instantiate(dialogUIPrefabYesNo);
			go.transform.SetParent(transform, false);


			var ui = go.GetComponent<WelrinorDialogUI>();

			if (parent != null)
				parent.interactable = false;

			// The close control is always shown and no button texts are passed, so Initialize adds
			// no buttons.
			ui.Initialize(title, text, true, animate, null, icon);

			ui.Closed += (buttonText => {

				DialogCanvasUI.Instance.Hide();

				if (parent != null)
					parent.interactable = true;

				if (Closed != null) {
					Closed(text, buttonText);
				}
			});

			return ui;
		}
	}

	void Start()
	{
		// If it has no parent, the dialog host attaches itself to the first Canvas found.
		if (transform.parent == null)
			transform.SetParent(FindObjectOfType<Canvas>().transform);

	}


}

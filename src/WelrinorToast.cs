/*
 * Shows short messages either as a native Android toast through Show or as an in-game toast
 * through ShowWelrinor. In-game messages wait in a queue. Update starts one Toasting coroutine
 * whenever isToasting is false, and the coroutine clears that flag after its fade-out. As a
 * result, toasts appear one at a time in the order they were queued.
 */
using UnityEngine;
using System.Collections.Generic;
using Welrinor;

public class WelrinorToast : WelrinorSingletonSafe<WelrinorToast> {

	class ToastMessage
	{
		public string message;
		public float time;

		public ToastMessage(string message, float time = SHOW_TIME)
		{
			this.message = message;
			this.time = time;
		}
	}


	private const float APPEAR_TIME = 0.5f;
	private const float DISAPPEAR_TIME = 0.2f;
	private const float SHOW_TIME = 4f;

	public UnityEngine.UI.Text textUI;
	public CanvasGroup canvasGroup;

	private volatile bool isToasting;


	private Queue<ToastMessage> pendingToast = new Queue<ToastMessage>();



	public void Show(string text){
		SA_Singleton<AndroidNotificationManager>.instance.ShowToastNotification (text);
	}

	public void ShowWelrinor (string text, float time = SHOW_TIME){

		ShowWelrinor(new ToastMessage(text, time));
	}

	void ShowWelrinor(ToastMessage toastMessage)
	{
		// Contains compares references, since ToastMessage does not override Equals, so the same
		// text queued twice shows twice. Null or empty text is dropped.
		if (toastMessage != null && !string.IsNullOrEmpty(toastMessage.message) 
		    && pendingToast.Contains(toastMessage) == false){

			pendingToast.Enqueue(toastMessage);
		}
	}

	void Start()
	{
		if (canvasGroup != null && canvasGroup.gameObject != null)
			canvasGroup.gameObject.SetActive(false);
	}

	System.Collections.IEnumerator Toasting(ToastMessage toastMessage)
	{	
		if (canvasGroup != null && canvasGroup.gameObject != null)
			canvasGroup.gameObject.SetActive(true);
		else
			WelrinorLog.Error("CanvasGroup is null");

		textUI.text = toastMessage.message;

		LeanTween.value(canvasGroup.gameObject, (float v) => {
			
			canvasGroup.alpha = v;
		}, 0, 1, APPEAR_TIME);
		
		// The wait covers the fade-in plus the message time. With the default 4 s, the toast is on
		// screen for 4.7 s in all, including the 0.2 s fade-out.
		yield return new WaitForSeconds(toastMessage.time + APPEAR_TIME);

		LeanTween.value(canvasGroup.gameObject, (float v) => {
			
			canvasGroup.alpha = v;
		}, 1, 0, DISAPPEAR_TIME);

		yield return new WaitForSeconds(DISAPPEAR_TIME);
		textUI.text = string.Empty;
		isToasting = false;

		if (canvasGroup != null && canvasGroup.gameObject != null)
			canvasGroup.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {

		if (isToasting == false && pendingToast.Count > 0) {

			isToasting = true;

			StartCoroutine(Toasting(pendingToast.Dequeue()));
		}
	}
	
}

/*
 * Each time the object is enabled, sets its attached UI Text to "Take " plus the app's session
 * count.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class SetTakeText:MonoBehaviour
{
	private UnityEngine.UI.Text text;

	public SetTakeText ()
	{
	}

	private void Awake()
	{
		// Awake runs before the first OnEnable, so the Text is cached before OnEnable uses it.
		text = GetComponent<UnityEngine.UI.Text>();
	}
	
	private void OnEnable ()
	{
		text.text = "Take " + WelrinorStringLib.getNumberString(LocalAnalytics.Instance.GetAppSessionCount(), true);
	}
}

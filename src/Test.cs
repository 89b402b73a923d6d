/*
 * Sets logging to INFO on Awake, logs a debug greeting at Start, and offers methods that show a
 * sample dialog and toast.
 */
using UnityEngine;
using Welrinor;

public class Test : MonoBehaviour 
{
	void Awake()
	{
		WelrinorLog.SetLoggingLevel(WelrinorLog.LoggingLevel.INFO);
	}
	void Start () 
	{
		WelrinorLog.Dbg("hello");
	}

	public void ShowDialog()
	{
		WelrinorDialog.Instance.Show ("myText", "myTitle");
	}

	public void ShowToast()
	{
		WelrinorToast.Instance.Show ("myToast");
	}

	// Update is called once per frame
	void Update () 
	{

	}
}

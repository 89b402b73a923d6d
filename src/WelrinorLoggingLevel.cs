/*
 * Sets WelrinorLog's level from the Inspector value when this component wakes.
 */
using UnityEngine;

public class WelrinorLoggingLevel : MonoBehaviour {
	public WelrinorLog.LoggingLevel level;
	void Awake()
	{
		WelrinorLog.SetLoggingLevel (level);
	}
}

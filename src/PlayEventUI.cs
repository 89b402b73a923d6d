/*
 * Drives a progress image and timer text from one PlayEvent each frame. When the event becomes
 * available, it fires onCompletion once and optionally restarts the countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Welrinor;

public class PlayEventUI : MonoBehaviour
{
	public PlayEventManager.Event eventType = PlayEventManager.Event.None;
	public Image progressImage = null;
	public Text timerText = null;
   public UnityEvent onCompletion = null;
   public bool autoReset = false;

   [SerializeField()]
   public string readyText = "Ready";

   PlayEventManager.PlayEvent playEvent = null;
	bool bonusReady = false;
	
   void Start()
   {
      if (eventType != PlayEventManager.Event.None)
      {
         playEvent = PlayEventManager.Instance[eventType];
      }
      else
      {
         WelrinorLog.Error(gameObject.name + " Event Type is none for level: " + Application.loadedLevel);
         // Disabling the component stops Update, which would otherwise use a null playEvent.
         this.enabled = false;
      }
   }

	void Update ()
	{
		if (!playEvent.IsAvailable())
		{
			bonusReady = false;
			
			if (progressImage != null)
			{
				progressImage.fillAmount = playEvent.CompletedRatio();
			}
			
			if(timerText != null)
			{
				timerText.text = playEvent.GetRemainingTimeString(readyText);
			}
		}
		else if(!bonusReady)
		{
			bonusReady = true;
			
			if (progressImage != null)
			{
				progressImage.fillAmount = 1.0f;
			}

         if (onCompletion != null)
         {
            onCompletion.Invoke();
         }

         if(autoReset)
         {
            // After a reset the event is no longer available, so the next frame clears bonusReady
            // and counts down again.
            playEvent.Reset();
         }
		}
	}
}

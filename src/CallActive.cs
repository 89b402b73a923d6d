/*
 * Invokes UnityEvents on enable and disable and sets optional Animator triggers, the enable
 * trigger after onEnableAnimDelay seconds. isStarted is set in Start, and Unity calls the first
 * OnEnable before Start, so events fire only on toggles after startup.
 */
using UnityEngine;
using UnityEngine.Events;

public class CallActive : MonoBehaviour
{
	public UnityEvent onEnable;
	public UnityEvent onDisable;
	public float onEnableAnimDelay = 0;
	public string onEnableTrigger;
	public string onDisableTrigger;

	Animator anim;

	private bool isStarted = false;

	void Awake()
	{
		if(anim == null)
		{
			anim = GetComponent<Animator>();
		}
	}

	void Start()
	{
		isStarted = true;
	}

	void OnEnable()
	{
		if(!isStarted)
			return;
		if(onEnable != null)
			onEnable.Invoke();
		if(anim != null && !string.IsNullOrEmpty(onEnableTrigger))
		{
			// Invoke takes the method name as a string, so renaming KickOnEnableAnim must update
			// this call.
			Invoke("KickOnEnableAnim", onEnableAnimDelay);
		}
	}


	void KickOnEnableAnim()
	{
		// Rechecks the object's state and trigger because they can change during the delay.
		if(gameObject.activeInHierarchy && anim != null && !string.IsNullOrEmpty(onEnableTrigger))
		{
			anim.SetTrigger(onEnableTrigger);
		}
	}

	void OnDisable()
	{
		if(!isStarted)
			return;
		if(onDisable != null)
			onDisable.Invoke();
		if(anim != null && !string.IsNullOrEmpty(onDisableTrigger))
		{
			anim.SetTrigger(onDisableTrigger);
		}
	}
}

/*
 * Tweens a RectTransform's width or height between start and final. Show moves toward final and
 * Hide back toward start, either instantly or through a LeanTween spring ease. Each returns the
 * animation time, or 0 when not animated.
 */
using UnityEngine;

public class TweenSize : MonoBehaviour 
{
	public enum ToTween
	{
		Width,
		Height
	}

	public int final;
	public int start;
	public float time;
	public ToTween toTween;
	public bool tweenOnEnable = false;
	RectTransform rt;

	public void Awake()
	{
		rt = GetComponent< RectTransform >();
	}

	void OnEnable()
	{
		if(tweenOnEnable )
			Show(true);
	}

	public void Initialize()
	{
		// Fetches the RectTransform directly so the start size can be applied before Unity has
		// called Awake.
		Awake();
		SetVal(start);
	}

	public void ShowAnimated()
	{
		Show(true);
	}

	public void HideAnimated()
	{
		Hide(true);
	}

	void SetVal(float val)
	{
		// Unity reports a destroyed component as null, so a tween still running after destruction
		// does not touch the RectTransform.
		if(this != null)
		{
			switch(toTween)
			{
			case ToTween.Width:
			{
				rt.sizeDelta = new Vector2(val, rt.sizeDelta.y);
				break;
			}
			case ToTween.Height:
			{
				rt.sizeDelta = new Vector2(rt.sizeDelta.x, val);
				break;
			}
			}
		}
	}

	public float Show(bool animate = false)
	{
		// Cancelling any tween on this object first keeps Show and Hide from animating against
		// each other.
		LeanTween.cancel(gameObject);
		if(rt == null)
		{
			Awake();
		}
		if(animate)
		{
			LeanTween.value(gameObject, ( val ) => 
			{
				SetVal(val);
			}
			, start, final, time).setUseEstimatedTime(true).setEase(LeanTweenType.easeSpring);
			return time;
		}
		SetVal(final);
		return 0;
	}

	public float Hide(bool animate = false)
	{
		LeanTween.cancel(gameObject);
		if(animate)
		{
			LeanTween.value(gameObject, ( val ) => 
			{
				SetVal(val);
			}
			, final, start, time).setUseEstimatedTime(true).setEase(LeanTweenType.easeSpring) ;
			return time;
		}
		SetVal(start);
		return 0;
	}
}

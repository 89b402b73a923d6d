// Stand-in for the LeanTween plug-in's LTDescr (one running tween and its set* options) and LeanTweenType.
using System;
using UnityEngine;

public enum LeanTweenType { linear, easeOutExpo, easeSpring, easeShake, punch }

public class LTDescr
{
	internal readonly GameObject target;
	internal bool unscaled, dead;
	readonly float time;
	readonly Action<float> update;
	Action start, onComplete;
	float delay, passed;
	LeanTweenType ease = LeanTweenType.linear;

	internal LTDescr(GameObject target, float time, Action<float> update, Action start)
	{
		this.target = target;
		this.time = time;
		this.update = update;
		this.start = start;
	}

	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setUseEstimatedTime(bool useEstimatedTime) { unscaled = useEstimatedTime; return this; }
	public LTDescr setIgnoreTimeScale(bool ignoreTimeScale) { unscaled = ignoreTimeScale; return this; }

	// Runs one frame of dt seconds; false once the tween is over (finished, cancelled, or its object destroyed).
	internal bool Step(float dt)
	{
		if (dead || target == null)
			return false;
		passed += dt;
		if (passed < delay)
			return true;
		if (start != null)
		{
			start();
			start = null;
		}
		float p = time <= 0 ? 1 : Math.Min(1, (passed - delay) / time);
		if (update != null)
			update(Ease(p));
		if (p < 1)
			return true;
		dead = true;
		if (onComplete != null)
			onComplete();
		return false;
	}

	// Simple curves; shake and punch swing out towards the target and come back to the start.
	float Ease(float p)
	{
		switch (ease)
		{
			case LeanTweenType.easeOutExpo: return p >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * p);
			case LeanTweenType.easeSpring: return 1 - (1 - p) * (1 - p) * (float)Math.Cos(p * Math.PI * 2.5);
			case LeanTweenType.easeShake: return (float)Math.Sin(p * Math.PI * 4) * (1 - p);
			case LeanTweenType.punch: return (float)Math.Sin(p * Math.PI * 3) * (1 - p);
			default: return p;
		}
	}
}

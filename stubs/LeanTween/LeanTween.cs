// Stand-in for the LeanTween plug-in's LeanTween class: tweens run over the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static Runner runner;

	// Advances the tweens each frame; lives on a hidden object kept across scenes.
	class Runner : MonoBehaviour
	{
		void Update()
		{
			foreach (LTDescr t in tweens.ToArray())
				if (!t.Step(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime))
					tweens.Remove(t);
		}
	}

	/// <summary>
	/// The number of running tweens has no limit here, unlike LeanTween, which by default allows a
	/// fixed number at once.
	/// </summary>
	static LTDescr Add(GameObject target, float time, Action<float> update, Action start = null)
	{
		if (runner == null)
		{
			// First use, or the engine was reset: start over with a new driver.
			tweens.Clear();
			GameObject go = new GameObject("~LeanTween");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
		}
		LTDescr t = new LTDescr(target ?? runner.gameObject, time, update, start);
		tweens.Add(t);
		return t;
	}

	public static LTDescr delayedCall(float delay, Action callback)
	{
		return delayedCall(null, delay, callback);
	}

	public static LTDescr delayedCall(GameObject go, float delay, Action callback)
	{
		return Add(go, delay, null).setOnComplete(callback);
	}

	public static LTDescr value(GameObject go, Action<float> callback, float from, float to, float time)
	{
		return Add(go, time, e => callback(from + (to - from) * e));
	}

	public static LTDescr value(GameObject go, Action<Color> callback, Color from, Color to, float time)
	{
		return Add(go, time, e => callback(from + (to - from) * e));
	}

	public static LTDescr move(GameObject go, Vector3 to, float time)
	{
		Vector3 from = Vector3.zero;
		return Add(go, time, e => go.transform.position = from + (to - from) * e, () => from = go.transform.position);
	}

	public static LTDescr scale(GameObject go, Vector3 to, float time)
	{
		Vector3 from = Vector3.zero;
		return Add(go, time, e => go.transform.localScale = from + (to - from) * e, () => from = go.transform.localScale);
	}

	public static LTDescr rotateY(GameObject go, float to, float time)
	{
		return Rotate(go, to, time, 1);
	}

	public static LTDescr rotateZ(GameObject go, float to, float time)
	{
		return Rotate(go, to, time, 2);
	}

	static LTDescr Rotate(GameObject go, float to, float time, int axis)
	{
		Vector3 from = Vector3.zero;
		return Add(go, time, e => {
			Vector3 a = go.transform.localEulerAngles;
			float f = axis == 1 ? from.y : from.z, v = f + (to - f) * e;
			go.transform.localEulerAngles = axis == 1 ? new Vector3(a.x, v, a.z) : new Vector3(a.x, a.y, v);
		}, () => from = go.transform.localEulerAngles);
	}

	// Tweens the colour of the UI graphic (Image, Text) on the object.
	public static LTDescr color(RectTransform rt, Color to, float time)
	{
		Graphic g = rt.GetComponent<Graphic>();
		Color from = to;
		return Add(rt.gameObject, time, e => { if (g != null) g.color = from + (to - from) * e; },
			() => { if (g != null) from = g.color; });
	}

	public static void cancel(GameObject go)
	{
		foreach (LTDescr t in tweens)
			if (t.target == go)
				t.dead = true;
		tweens.RemoveAll(t => t.dead);
	}
}

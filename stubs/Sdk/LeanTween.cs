// Stand-in for the LeanTween tweening library: move and scale of RectTransforms over frames, with the
// eases the game uses, delay and endless ping-pong, run by a hidden DontDestroyOnLoad runner object.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only five eases exist here. The real LeanTweenType has many more, such as easeInQuad and
/// easeOutBack.
/// </summary>
public enum LeanTweenType { linear, easeInSine, easeOutQuad, easeInOutSine, easeSpring }

public class LTDescr
{
	internal RectTransform target;
	internal bool isMove, pingPong, started;
	internal Vector3 from, to;
	internal float time, delay, elapsed;
	internal LeanTweenType ease;

	public LTDescr setEase(LeanTweenType e) { ease = e; return this; }
	public LTDescr setDelay(float d) { delay = d; return this; }
	public LTDescr setLoopPingPong() { pingPong = true; return this; }

	Vector3 Value
	{
		get { return isMove ? (Vector3)target.anchoredPosition : target.localScale; }
		set { if (isMove) target.anchoredPosition = value; else target.localScale = value; }
	}

	internal static float Ease(LeanTweenType e, float t)
	{
		switch (e)
		{
			case LeanTweenType.easeInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
			case LeanTweenType.easeOutQuad: return t * (2f - t);
			case LeanTweenType.easeInOutSine: return (1f - (float)Math.Cos(t * Math.PI)) / 2f;
			// Damped spring: overshoots 1 and settles on it exactly at t = 1.
			case LeanTweenType.easeSpring: return 1f - (1f - t) * (1f - t) * (float)Math.Cos(2.5 * Math.PI * t);
			default: return t;
		}
	}

	// Advances by dt; returns false once the tween is over.
	internal bool Step(float dt)
	{
		if (delay > 0f) { delay -= dt; if (delay > 0f) return true; dt = -delay; delay = 0f; }
		if (!started) { started = true; from = Value; }
		elapsed += dt;
		float p;
		if (pingPong)
		{
			float legs = time > 0f ? elapsed / time : 0f;
			int leg = (int)Math.Floor(legs);
			p = legs - leg;
			if (leg % 2 == 1) p = 1f - p;
		}
		else if (time <= 0f || elapsed >= time) { Value = to; return false; }
		else p = elapsed / time;
		float k = Ease(ease, p);
		Value = from + (to - from) * k;
		return true;
	}
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static Runner runner;

	public static LTDescr move(RectTransform rt, Vector3 to, float time) { return Add(rt, to, time, true); }
	public static LTDescr scale(RectTransform rt, Vector3 to, float time) { return Add(rt, to, time, false); }

	static LTDescr Add(RectTransform rt, Vector3 to, float time, bool isMove)
	{
		if (runner == null)
		{
			tweens.Clear();
			GameObject go = new GameObject("~LeanTween");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
		}
		LTDescr d = new LTDescr { target = rt, to = to, time = time, isMove = isMove };
		tweens.Add(d);
		return d;
	}

	class Runner : MonoBehaviour
	{
		void Update()
		{
			float dt = Time.deltaTime;
			foreach (LTDescr d in tweens.ToArray())
				if (d.target == null || !d.Step(dt)) tweens.Remove(d);
		}
	}
}

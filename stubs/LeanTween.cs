// Stand-in for the LeanTween tweening library: tweens of scale, local position and anchored position over scaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum LeanTweenType { linear, easeOutBack }

/// <summary>One tween: from where its value stood when it was made to the target, ending exactly on it.</summary>
public class LTDescr
{
	internal Vector3 from, to;
	internal float time, elapsed;
	internal Action<Vector3> apply;
	LeanTweenType ease = LeanTweenType.linear;

	public LTDescr setEase (LeanTweenType easeType)
	{
		ease = easeType;
		return this;
	}

	internal bool step (float dt)
	{
		elapsed += dt;
		float p = Math.Min (1f, elapsed / time), q = p - 1;
		float e = ease == LeanTweenType.easeOutBack ? 1 + 2.70158f * q * q * q + 1.70158f * q * q : p;
		apply (p < 1 ? from + (to - from) * e : to);
		return p >= 1;
	}
}

public static class LeanTween
{
	internal static readonly List<LTDescr> tweens = new List<LTDescr> ();

	static LTDescr add (Vector3 from, Vector3 to, float time, Action<Vector3> apply)
	{
		var d = new LTDescr { from = from, to = to, time = time, apply = apply };
		tweens.Add (d);
		return d;
	}

	public static LTDescr scale (GameObject gameObject, Vector3 to, float time)
	{
		return add (gameObject.transform.localScale, to, time, v => gameObject.transform.localScale = v);
	}

	public static LTDescr moveLocal (GameObject gameObject, Vector3 to, float time)
	{
		return add (gameObject.transform.localPosition, to, time, v => gameObject.transform.localPosition = v);
	}

	public static LTDescr move (RectTransform rectTransform, Vector2 to, float time)
	{
		Vector2 a = rectTransform.anchoredPosition;
		return add (new Vector3 (a.x, a.y, 0), new Vector3 (to.x, to.y, 0), time, v => rectTransform.anchoredPosition = new Vector2 (v.x, v.y));
	}

	/// <summary>Advances every tween by the frame's scaled time; the engine calls it after LateUpdate.</summary>
	internal static void update ()
	{
		tweens.Where (t => t.step (Time.deltaTime)).ToList ().ForEach (t => tweens.Remove (t));
	}
}

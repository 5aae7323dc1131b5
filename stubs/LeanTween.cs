// Working replacement of the LeanTween tween library (not served by NuGet), with only the calls the game
// makes: tweens of a GameObject's position and of an LTRect's position and alpha. Each frame they move by
// Time.deltaTime (so a paused game freezes them), eased, and call their on-complete once at the end.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum LeanTweenType { linear, easeOutQuad }

public class LTRect {
	public Rect rect;
	public float alpha = 1;

	public LTRect (float x, float y, float width, float height) {
		rect = new Rect(x, y, width, height);
	}
}

public class LTDescr {
	internal float time, delay, passed;
	internal bool begun;
	internal LeanTweenType ease;
	internal Action<float> apply;
	internal Action begin;
	Action<object> onComplete;
	object onCompleteParam;

	public LTDescr setEase (LeanTweenType easeType) {
		ease = easeType;
		return this;
	}

	public LTDescr setDelay (float delay) {
		this.delay = delay;
		return this;
	}

	public LTDescr setOnComplete (Action<object> onComplete) {
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setOnCompleteParam (object onCompleteParam) {
		this.onCompleteParam = onCompleteParam;
		return this;
	}

	// Moves the tween on by this frame's time; true once it has ended.
	internal bool Advance () {
		passed += Time.deltaTime;
		if (passed < delay)
			return false;
		if (!begun) {
			begun = true;
			begin();
		}
		float t = time <= 0 ? 1 : Mathf.Clamp01((passed - delay) / time);
		apply(ease == LeanTweenType.easeOutQuad ? -t * (t - 2) : t);
		if (t < 1)
			return false;
		if (onComplete != null)
			onComplete(onCompleteParam);
		return true;
	}
}

public class LeanTween {
	internal static List<LTDescr> tweens = new List<LTDescr>();

	internal static void Update () {
		foreach (LTDescr tween in tweens.ToList()) {
			if (tween.Advance())
				tweens.Remove(tween);
		}
	}

	static LTDescr Add (float time, Action begin, Action<float> apply) {
		var tween = new LTDescr { time = time, begin = begin, apply = apply };
		tweens.Add(tween);
		return tween;
	}

	public static LTDescr move (GameObject gameObject, Vector3 to, float time) {
		Vector3 from = Vector3.zero;
		return Add(time, () => from = gameObject.transform.position, t => gameObject.transform.position = Vector3.Lerp(from, to, t));
	}

	public static LTDescr move (LTRect ltRect, Vector2 to, float time) {
		Vector2 from = new Vector2();
		return Add(time, () => from = new Vector2(ltRect.rect.x, ltRect.rect.y), t => {
			ltRect.rect.x = Mathf.Lerp(from.x, to.x, t);
			ltRect.rect.y = Mathf.Lerp(from.y, to.y, t);
		});
	}

	public static LTDescr alpha (LTRect ltRect, float to, float time) {
		float from = 0;
		return Add(time, () => from = ltRect.alpha, t => ltRect.alpha = Mathf.Lerp(from, to, t));
	}
}

// Part of the small working replacement of the tween library used by the game's scripts, written from its callers.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only these ease values exist in this stub; the real LeanTweenType has more, such as
/// easeInOutQuad and easeOutElastic.
/// </summary>
public enum LeanTweenType {
	linear,
	clamp,
	easeInCirc,
	easeInCubic,
	easeInExpo,
	easeInOutCirc,
	easeInOutExpo,
	easeInOutSine,
	easeInQuart,
	easeOutBack,
	easeOutCirc,
	easeOutQuad,
	easeOutQuint
}

/// <summary>
/// Only four setters exist in this stub; the real LTDescr also has others, such as setLoopPingPong
/// and setOnUpdate.
/// </summary>
public class LTDescr {
	internal GameObject target;
	internal float time;
	internal float delayLeft;
	internal float elapsed;
	internal bool started;
	internal bool removed;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action onComplete;
	internal bool destroyOnComplete;
	// Reads the start value from the object when the delay is over.
	internal Action begin;
	// Applies the eased progress (1 means the exact end value).
	internal Action<float> apply;

	public LTDescr setEase(LeanTweenType ease) {
		this.ease = ease;
		return this;
	}

	public LTDescr setDelay(float delay) {
		delayLeft = delay;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete) {
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setDestroyOnComplete(bool destroy) {
		destroyOnComplete = destroy;
		return this;
	}
}

// Advances every tween once a frame; lives on the "~LeanTween" object.
internal class LeanTweenRunner : MonoBehaviour {
	private void Update() {
		LeanTween.Step(Time.deltaTime);
	}
}

public static class LeanTween {
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static GameObject runner;

	public static LTDescr move(GameObject go, Vector3 to, float time) {
		Transform tr = go == null ? null : go.transform;
		Vector3 from = new Vector3(0f, 0f, 0f);
		return Add(go, time, () => { from = tr.position; }, e => {
			tr.position = Lerp(from, to, e);
		});
	}

	public static LTDescr moveX(GameObject go, float to, float time) {
		Transform tr = go == null ? null : go.transform;
		return Axis(go, 0, to, time, () => tr.position, v => tr.position = v);
	}

	public static LTDescr moveY(GameObject go, float to, float time) {
		Transform tr = go == null ? null : go.transform;
		return Axis(go, 1, to, time, () => tr.position, v => tr.position = v);
	}

	public static LTDescr moveZ(GameObject go, float to, float time) {
		Transform tr = go == null ? null : go.transform;
		return Axis(go, 2, to, time, () => tr.position, v => tr.position = v);
	}

	public static LTDescr moveX(RectTransform rect, float to, float time) {
		return Axis(OwnerOf(rect), 0, to, time, () => rect.localPosition, v => rect.localPosition = v);
	}

	public static LTDescr moveY(RectTransform rect, float to, float time) {
		return Axis(OwnerOf(rect), 1, to, time, () => rect.localPosition, v => rect.localPosition = v);
	}

	public static LTDescr moveZ(RectTransform rect, float to, float time) {
		return Axis(OwnerOf(rect), 2, to, time, () => rect.localPosition, v => rect.localPosition = v);
	}

	public static LTDescr moveLocalX(GameObject go, float to, float time) {
		Transform tr = go == null ? null : go.transform;
		return Axis(go, 0, to, time, () => tr.localPosition, v => tr.localPosition = v);
	}

	public static LTDescr moveLocalZ(GameObject go, float to, float time) {
		Transform tr = go == null ? null : go.transform;
		return Axis(go, 2, to, time, () => tr.localPosition, v => tr.localPosition = v);
	}

	public static LTDescr rotateX(GameObject go, float to, float time) {
		Transform tr = go == null ? null : go.transform;
		Vector3 from = new Vector3(0f, 0f, 0f);
		return Add(go, time, () => { from = tr.eulerAngles; }, e => {
			tr.eulerAngles = new Vector3(Lerp(from.x, to, e), from.y, from.z);
		});
	}

	public static LTDescr rotateY(GameObject go, float to, float time) {
		Transform tr = go == null ? null : go.transform;
		Vector3 from = new Vector3(0f, 0f, 0f);
		return Add(go, time, () => { from = tr.eulerAngles; }, e => {
			tr.eulerAngles = new Vector3(from.x, Lerp(from.y, to, e), from.z);
		});
	}

	public static LTDescr rotateAround(GameObject go, Vector3 axis, float degrees, float time) {
		Transform tr = go == null ? null : go.transform;
		float done = 0f;
		return Add(go, time, () => { done = 0f; }, e => {
			float now = e == 1f ? degrees : degrees * e;
			tr.Rotate(axis, now - done);
			done = now;
		});
	}

	public static LTDescr scale(GameObject go, Vector3 to, float time) {
		Transform tr = go == null ? null : go.transform;
		Vector3 from = new Vector3(0f, 0f, 0f);
		return Add(go, time, () => { from = tr.localScale; }, e => {
			tr.localScale = Lerp(from, to, e);
		});
	}

	public static LTDescr alpha(RectTransform rect, float to, float time) {
		GameObject go = OwnerOf(rect);
		UnityEngine.UI.Graphic graphic = null;
		float from = 0f;
		return Add(go, time, () => {
			graphic = go.GetComponent<UnityEngine.UI.Graphic>();
			if (graphic != null) {
				from = graphic.color.a;
			}
		}, e => {
			if (graphic != null) {
				Color c = graphic.color;
				graphic.color = new Color(c.r, c.g, c.b, Lerp(from, to, e));
			}
		});
	}

	public static LTDescr value(GameObject go, Action<Vector2> callback, Vector2 from, Vector2 to, float time) {
		return Add(go, time, () => { }, e => {
			callback(e == 1f ? to : Vector2.LerpUnclamped(from, to, e));
		});
	}

	public static bool isTweening(GameObject go) {
		if ((object)go == null) {
			return false;
		}
		foreach (LTDescr d in tweens) {
			if (ReferenceEquals(d.target, go)) {
				return true;
			}
		}
		return false;
	}

	public static void cancel(GameObject go) {
		if ((object)go == null) {
			return;
		}
		for (int i = tweens.Count - 1; i >= 0; i--) {
			if (ReferenceEquals(tweens[i].target, go)) {
				tweens[i].removed = true;
				tweens.RemoveAt(i);
			}
		}
	}

	internal static void Step(float dt) {
		List<LTDescr> copy = new List<LTDescr>(tweens);
		foreach (LTDescr d in copy) {
			if (d.removed) {
				continue;
			}
			if (d.target == null) {
				Remove(d);
				continue;
			}
			if (!d.started) {
				d.delayLeft -= dt;
				if (d.delayLeft > 0f) {
					continue;
				}
				d.started = true;
				d.elapsed = -d.delayLeft;
				d.begin();
			} else {
				d.elapsed += dt;
			}
			if (d.elapsed >= d.time) {
				d.apply(1f);
				Remove(d);
				if (d.onComplete != null) {
					d.onComplete();
				}
				if (d.destroyOnComplete && d.target != null) {
					UnityEngine.Object.Destroy(d.target);
				}
			} else {
				d.apply(Ease(d.ease, d.elapsed / d.time));
			}
		}
	}

	static LTDescr Add(GameObject go, float time, Action begin, Action<float> apply) {
		if (runner == null) {
			runner = new GameObject("~LeanTween");
			runner.AddComponent<LeanTweenRunner>();
			UnityEngine.Object.DontDestroyOnLoad(runner);
		}
		LTDescr d = new LTDescr();
		d.target = go;
		d.time = time;
		d.begin = begin;
		d.apply = apply;
		tweens.Add(d);
		return d;
	}

	// Tweens one axis (0 x, 1 y, 2 z) of the vector that get reads and set writes, leaving the
	// other two as they stand each frame.
	static LTDescr Axis(GameObject go, int axis, float to, float time, Func<Vector3> get, Action<Vector3> set) {
		float from = 0f;
		return Add(go, time, () => { Vector3 v = get(); from = axis == 0 ? v.x : axis == 1 ? v.y : v.z; }, e => {
			Vector3 p = get();
			float now = Lerp(from, to, e);
			set(new Vector3(axis == 0 ? now : p.x, axis == 1 ? now : p.y, axis == 2 ? now : p.z));
		});
	}

	static void Remove(LTDescr d) {
		d.removed = true;
		tweens.Remove(d);
	}

	static GameObject OwnerOf(RectTransform rect) {
		return rect == null ? null : rect.gameObject;
	}

	static float Lerp(float a, float b, float t) {
		return t == 1f ? b : a + (b - a) * t;
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
		return t == 1f ? b : Vector3.LerpUnclamped(a, b, t);
	}

	internal static float Ease(LeanTweenType type, float t) {
		switch (type) {
		case LeanTweenType.easeInCirc:
			return 1f - Mathf.Sqrt(1f - t * t);
		case LeanTweenType.easeInCubic:
			return t * t * t;
		case LeanTweenType.easeInExpo:
			return t == 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
		case LeanTweenType.easeInOutCirc:
			if (t < 0.5f) {
				return (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f;
			}
			return (Mathf.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) / 2f;
		case LeanTweenType.easeInOutExpo:
			if (t == 0f || t == 1f) {
				return t;
			}
			if (t < 0.5f) {
				return Mathf.Pow(2f, 20f * t - 10f) / 2f;
			}
			return (2f - Mathf.Pow(2f, 10f - 20f * t)) / 2f;
		case LeanTweenType.easeInOutSine:
			return (1f - Mathf.Cos(Mathf.PI * t)) / 2f;
		case LeanTweenType.easeInQuart:
			return t * t * t * t;
		case LeanTweenType.easeOutBack: {
			float c1 = 1.70158f;
			float u = t - 1f;
			return 1f + (c1 + 1f) * u * u * u + c1 * u * u;
		}
		case LeanTweenType.easeOutCirc:
			return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
		case LeanTweenType.easeOutQuad:
			return 1f - (1f - t) * (1f - t);
		case LeanTweenType.easeOutQuint: {
			float u = 1f - t;
			return 1f - u * u * u * u * u;
		}
		default:
			return t;
		}
	}
}

// Replaces NGUI (UI library): UITweener, the base of the tweens; it runs its factor over game time and applies it
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public AnimationCurve animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	public float delay;
	public float duration = 1f;
	/// <summary>Where the tween is, 0 (from) to 1 (to), before the curve.</summary>
	public float tweenFactor;
	float dir = 1f, startTime;
	bool started;

	/// <summary>Runs the factor towards 1 from where it is (after the delay).</summary>
	public void PlayForward() { Play(1f); }
	/// <summary>Runs the factor back towards 0 from where it is (after the delay).</summary>
	public void PlayReverse() { Play(-1f); }
	void Play(float direction) {
		dir = direction;
		started = false;
		enabled = true;
	}

	void OnEnable() { started = false; }

	// The delay counts from the first frame after being played or enabled; a Once tween turns itself off at its end.
	void Update() {
		if (!started) {
			started = true;
			startTime = Time.time + delay;
		}
		if (Time.time < startTime) return;
		float f = tweenFactor + dir * (duration > 0f ? Time.deltaTime / duration : 1f);
		if (style == Style.Once) {
			if (dir > 0f ? f >= 1f : f <= 0f) enabled = false;
		} else if (style == Style.Loop) {
			f -= Mathf.Floor(f);
		} else if (f > 1f || f < 0f) {
			f = f > 1f ? 2f - f : -f;
			dir = -dir;
		}
		tweenFactor = Mathf.Clamp01(f);
		OnUpdate(animationCurve.Evaluate(tweenFactor));
	}

	/// <summary>Applies the curve's value: 0 is from, 1 is to.</summary>
	protected abstract void OnUpdate(float factor);
}

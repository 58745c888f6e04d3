// Replaces NGUI (UI library): TweenAlpha, which fades the UIWidget or UIPanel on its object from `from` to `to`
using UnityEngine;

public class TweenAlpha : UITweener {
	public float from = 1f, to = 1f;

	public float value {
		get {
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) return w.alpha;
			UIPanel p = GetComponent<UIPanel>();
			return p != null ? p.alpha : 1f;
		}
		set {
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) w.alpha = value;
			UIPanel p = GetComponent<UIPanel>();
			if (p != null) p.alpha = value;
		}
	}

	protected override void OnUpdate(float factor) { value = from * (1f - factor) + to * factor; }
}

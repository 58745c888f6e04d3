// Replaces NGUI (UI library): TweenScale, which scales transform.localScale from `from` to `to`
using UnityEngine;

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float factor) { transform.localScale = from * (1f - factor) + to * factor; }
}

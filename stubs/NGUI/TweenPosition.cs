// Replaces NGUI (UI library): TweenPosition, which moves transform.localPosition from `from` to `to`
using UnityEngine;

public class TweenPosition : UITweener {
	public Vector3 from, to;

	protected override void OnUpdate(float factor) { transform.localPosition = from * (1f - factor) + to * factor; }
}

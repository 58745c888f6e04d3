using System;
using UnityEngine;

/// <summary>
/// Hands Run the progress from 0 to 1 over Length seconds of game time, from the frame it is added
/// (Init restarts it), then calls OnFinish once and removes itself.
/// </summary>
public class Tween : MonoBehaviour
{
	public float Length = 1f;
	public event Action<float> Run;
	public event Action OnFinish;
	float start;

	void Awake() {
		start = Time.time;
	}

	public void Init() {
		start = Time.time;
		if (Run != null) Run(0);
	}

	void Update() {
		float t = Length > 0 ? Mathf.Clamp01((Time.time - start) / Length) : 1;
		if (Run != null) Run(t);
		if (t < 1) return;
		if (OnFinish != null) OnFinish();
		Destroy(this);
	}
}

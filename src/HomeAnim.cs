using UnityEngine;

/// <summary>
/// The home screen's looping animation: Play and Stop switch the AnimLive layers under it.
/// </summary>
public class HomeAnim : MonoBehaviour {
	bool playing;

	public void Play() {
		Set(true);
	}

	public void Stop() {
		Set(false);
	}

	public bool isPlaying() {
		return playing;
	}

	void Set(bool b) {
		playing = b;
		foreach (AnimLive a in GetComponentsInChildren<AnimLive>()) a.enabled = b;
	}
}

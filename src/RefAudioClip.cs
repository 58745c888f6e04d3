using UnityEngine;

/// <summary>
/// One configured sound of SoundsList: the clip Resources/Sfx/name and its volume. It is its own
/// configuration (SoundEventManager.findcfg) and holds its loop's source once PlayLoop made one.
/// </summary>
[System.Serializable]
public class RefAudioClip {
	public string name;
	public float globalMulVolume = 1f;

	[System.NonSerialized] public AudioClip clip;
	[System.NonSerialized] public AudioSource source;
	[System.NonSerialized] public float fade;		// per-frame volume factor while fading out, 0 when not

	/// <summary>
	/// Its loop is playing; a loop that is fading out no longer counts, so it can be started again.
	/// </summary>
	public bool isPlaying {
		get { return source != null && source.isPlaying && fade == 0; }
	}
}

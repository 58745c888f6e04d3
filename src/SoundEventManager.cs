using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the RefAudioClips of the SoundsList on the same object: effects one-shot while the sound
/// setting is on, loops (music) while the music setting is on, each at its configured volume.
/// </summary>
public class SoundEventManager : MonoBehaviour {
	public static SoundEventManager I;

	/// <summary>
	/// Every source made so far, one-shots and loops.
	/// </summary>
	public List<AudioSource> clips = new List<AudioSource>();

	List<RefAudioClip> fading = new List<RefAudioClip>();

	void Awake() {
		if (I != null && I != this) return;
		I = this;
	}

	public RefAudioClip findcfg(RefAudioClip r) {
		return r;
	}

	public void Play(RefAudioClip r, float delay = 0) {
		if (!Pref.I.Sound.Value) return;
		if (delay > 0) {
			StartCoroutine(DoPlay(r, delay));
			return;
		}
		AudioSource s = null;
		foreach (AudioSource c in clips) {
			if (!c.isPlaying && !c.loop) { s = c; break; }
		}
		if (s == null) s = NewSource();
		s.clip = Clip(r);
		s.volume = r.globalMulVolume;
		s.Play();
	}

	IEnumerator DoPlay(RefAudioClip r, float delay) {
		yield return new WaitForSeconds(delay);
		Play(r);
	}

	/// <summary>
	/// fadeIn and delay are not used: the game always starts its music at once, at full volume.
	/// </summary>
	public void PlayLoop(RefAudioClip r, float fadeIn, float delay) {
		if (!Pref.I.Music.Value) return;
		if (r.source == null) {
			r.source = NewSource();
			r.source.loop = true;
			r.source.clip = Clip(r);
		}
		r.fade = 0;
		fading.Remove(r);
		r.source.volume = r.globalMulVolume;
		if (!r.source.isPlaying) r.source.Play();
	}

	/// <summary>
	/// fade below 0 (or 0) stops at once; otherwise the volume is multiplied by fade every frame
	/// until it is nearly silent, then the loop stops.
	/// </summary>
	public void StopLoop(RefAudioClip r, float fade) {
		if (r.source == null) return;
		if (fade <= 0 || fade >= 1) {
			r.source.Stop();
			r.fade = 0;
			fading.Remove(r);
			return;
		}
		r.fade = fade;
		if (!fading.Contains(r)) fading.Add(r);
	}

	void Update() {
		for (int i = fading.Count - 1; i >= 0; i--) {
			RefAudioClip r = fading[i];
			r.source.volume *= r.fade;
			if (r.source.volume < 0.01f) {
				r.source.Stop();
				r.fade = 0;
				fading.RemoveAt(i);
			}
		}
	}

	AudioSource NewSource() {
		AudioSource s = gameObject.AddComponent<AudioSource>();
		s.playOnAwake = false;
		clips.Add(s);
		return s;
	}

	AudioClip Clip(RefAudioClip r) {
		if (r.clip == null) r.clip = Resources.Load("Sfx/" + r.name, typeof(AudioClip)) as AudioClip;
		return r.clip;
	}
}

using UnityEngine;

/// <summary>
/// Plays an effect, only while the sound setting is on (AudioPlayerEx leaves that check to its
/// callers).
/// </summary>
public static class Extend_Sound
{
	public static void P(this Media.Sound s) {
		if (s != null && On) s.Play();
	}

	public static void P(this AudioSource a) {
		if (a != null && On) a.Play();
	}

	static bool On {
		get { return Pref.I == null || Pref.I.Sound.Value; }
	}
}

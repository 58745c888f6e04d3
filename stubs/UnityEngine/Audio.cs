// Stand-in for the Unity engine: AudioSource and AudioClip (no sound; a clip plays for its length of game time)
using System;

namespace UnityEngine {
	public class AudioClip : Object {
		public float length { get; private set; }

		// RIFF/WAVE: the "fmt " chunk gives channels, rate and bits; the "data" chunk's size the sample count
		internal override void LoadAsset(byte[] b) {
			int bits = 16, channels = 0, frequency = 0, samples = 0;
			for (int i = 12; i + 8 <= b.Length; ) {
				string id = System.Text.Encoding.ASCII.GetString(b, i, 4);
				int size = BitConverter.ToInt32(b, i + 4);
				if (id == "fmt ") {
					channels = BitConverter.ToInt16(b, i + 10);
					frequency = BitConverter.ToInt32(b, i + 12);
					bits = BitConverter.ToInt16(b, i + 22);
				} else if (id == "data" && channels > 0 && bits > 0) {
					samples = size / (channels * bits / 8);
				}
				i += 8 + size + (size & 1);
			}
			length = frequency > 0 ? (float)samples / frequency : 0;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, mute, bypassEffects, bypassListenerEffects, bypassReverbZones, playOnAwake = true;
		public int priority = 128;
		bool playing, paused;
		double start, pausedAt;

		public bool isPlaying { get { return playing && !paused && clip != null && (loop || Time.now - start < clip.length); } }
		// Play after Pause goes on from where it was
		public void Play() {
			if (clip == null || !isActiveAndEnabled) return;
			start = playing && paused ? Time.now - pausedAt : Time.now;
			playing = true;
			paused = false;
		}
		public void Stop() { playing = paused = false; }
		public void Pause() {
			if (!playing || paused) return;
			paused = true;
			pausedAt = Time.now - start;
		}

		internal override void Activate() { if (_enabled && playOnAwake && clip != null) Play(); }
		internal override void Disable() { Stop(); }
		internal override void Deactivate() { Stop(); }
	}
}

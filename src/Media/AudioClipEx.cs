/*
 * Base class for named audio clips that load lazily from Resources and play through an AudioSource
 * that other code assigns. Reading clip loads the asset on first use, and Release unloads it.
 * Volume reads and writes the attached source, and a missing source counts as silent.
 */
using UnityEngine;

namespace Media
{
	public abstract class AudioClipEx
	{
		bool _loaded;
		string _name;
		AudioClip _clip;
		AudioSource _source;

		public abstract void Play();
		public abstract void Stop();
		public float baseVolume = 1;

		/// <summary>
		/// Private, so every instance has to be built with a name.
		/// </summary>
		AudioClipEx() {

		}

		public AudioClipEx(string pName)
		{
			_name = pName;
			_loaded = false;
		}

		public string name {
			get {
				return _name;
			}
		}

		public bool isLoaded {
			get {
				return _loaded;
			}
		}

		public bool isPlaying {
			get {
				return AudioPlayerEx.isThisSoundPlaying(this);
			}
		}

		public AudioClip clip {
			get {
				if(_loaded == false) {
					// For the name "music_menu" this loads "Sfx/music_menu". A missing asset
					// leaves _clip null but still marks it loaded, so nothing retries until
					// Release.
					_clip = Resources.Load("Sfx/" + _name, typeof(AudioClip)) as AudioClip;
					_loaded = true;
				}
				return _clip;
			}
		}

		public void Release()
		{
			if(_loaded) {
				_loaded = false;
				// Unloads the clip's data; the next use of clip loads it again.
				if(_clip != null)
					Resources.UnloadAsset(_clip);
				_clip = null;
			}
		}

		public override string ToString()
		{
			return "Music_" + _name;
		}

		public AudioSource source {
			get {
				return _source;
			}
			set {
				_source = value;
			}
		}

		public float volume {
			get {
				AudioSource s = source;
				return s == null ? 0 : s.volume;
			}
			set {
				AudioSource s = source;
				if(s == null)
					return;
				s.volume = value;
			}
		}
	}
}

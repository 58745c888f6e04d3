/*
 * Provides a static audio layer over ten AudioSources that Initialize adds to one GameObject, and
 * Initialize must run before anything else. Slot 0 holds the current music, slot 1 the incoming
 * music during a crossfade, and slots 2 to 9 one-shot effects. Music starts, stops, pauses and
 * resumes either at once or by setting a fade flag with timeCur and timeFade. Some MonoBehaviour
 * must call FixedUpdate every physics step to advance those fades. The sound and music switches
 * are loaded from and saved to PlayerPrefs, and per-clip volumes come from SoundEventManager
 * configs looked up by clip name.
 */
using UnityEngine;

namespace Media {

public class AudioPlayerEx
{
	/// <summary>
	/// Volume applied to the next effect started by playSound. checkAudioClip overwrites it, and an
	/// unlisted clip name gives 1.
	/// </summary>
	private static float clipVolume = 1f;
	#region Getters/Setters
	private static bool soundEnabled;
	public static bool SoundEnabled
	{
		get
		{
			return AudioPlayerEx.soundEnabled;
		}
		// Every assignment writes the key and flushes PlayerPrefs to disk at once, even when the
		// value is unchanged.
		set
		{
			AudioPlayerEx.soundEnabled = value;
			PlayerPrefs.SetInt("sound", AudioPlayerEx.soundEnabled ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
	private static bool musicEnabled;
	public static bool MusicEnabled
	{
		get
		{
			return AudioPlayerEx.musicEnabled;
		}
		set
		{
			AudioPlayerEx.musicEnabled = value;
			PlayerPrefs.SetInt("music", AudioPlayerEx.musicEnabled ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	#endregion

	/// <summary>
	/// The host of all ten sources; set only by Initialize.
	/// </summary>
	private static GameObject gameObject;

	/// <summary>
	/// Only static members are used, and the private constructor stops instances from being
	/// created.
	/// </summary>
	private AudioPlayerEx()
	{
	}

	public static void Initialize(GameObject pGameObject)
	{
		AudioPlayerEx.gameObject = pGameObject;
		// A missing key defaults to 1, so both switches start enabled; any stored value other than
		// 1 reads as disabled.
		AudioPlayerEx.soundEnabled = (PlayerPrefs.GetInt("sound", 1) == 1);
		AudioPlayerEx.musicEnabled = (PlayerPrefs.GetInt("music", 1) == 1);

		// create players
		AudioPlayerEx.listAudio = new AudioSource[10];
		// Calling Initialize again adds ten more sources to the object and replaces the array, so
		// the earlier sources stay attached but unused.
		for (int i = 0; i < AudioPlayerEx.listAudio.Length; i++)
		{
			AudioSource audioSource = AudioPlayerEx.gameObject.AddComponent<AudioSource>();
			audioSource.mute = false;
			audioSource.bypassEffects = false;
			audioSource.bypassListenerEffects = false;
			audioSource.bypassReverbZones = false;
			audioSource.loop = false;
			audioSource.playOnAwake = true;
			audioSource.priority = 128;
			audioSource.volume = 1f;
			audioSource.pitch = 1f;
			AudioPlayerEx.listAudio[i] = audioSource;
		}
	}
#region Ex
	/// <summary>
	/// Reports false whenever sound is disabled, even if a source is playing. Otherwise it scans
	/// all ten slots, music included, and matches by name.
	/// </summary>
	public static bool isThisSoundPlaying(AudioClipEx clip)
	{
		if (soundEnabled == false)
			return false;
		foreach (var audio in AudioPlayerEx.listAudio) {
			// The match is on the AudioClipEx's name against the playing clip's asset name, so two
			// clips with the same name count as the same sound.
			if (audio != null && audio.isPlaying && audio.clip.name.Equals (clip.name)) {
				return true;
			}
		}
		return false;
	}

	#endregion
	/// <summary>
	/// Picks the first idle slot from index 2 upward, leaving slots 0 and 1 to music. When all
	/// eight effect slots are busy, the sound is dropped and clip.source is left unchanged.
	/// </summary>
	public static void playSound(AudioClipEx clip)
	{
		// Sets clipVolume for this clip before a slot is chosen, so the effect plays at its
		// configured multiplier.
		AudioPlayerEx.checkAudioClip (false, clip.clip);
		for (int i = 2; i < AudioPlayerEx.listAudio.Length; i++)
		{
			AudioSource audio = AudioPlayerEx.listAudio[i];
			if (audio != null && !audio.isPlaying )
			{
				audio.clip = clip.clip;
				audio.loop = false;
				audio.volume = AudioPlayerEx.clipVolume;
				// Records which slot was used, so the caller can reach the playing source through
				// the AudioClipEx.
				clip.source = audio;
				audio.Play();
				return;
			}
		}
	}

	/// <summary>
	/// This maps a clip name to its configured globalMulVolume and stores it in clipVolume. Names
	/// must match the asset names exactly, case included; an unlisted name gives 1.
	/// </summary>
	public static void checkAudioClip(bool isMusic,AudioClip clip){
		// Resetting first keeps the previous call's volume from carrying over to an unmatched
		// name.
		AudioPlayerEx.clipVolume = 1f;
		if (isMusic) {
			// Music names are matched only when isMusic is true; the same name passed with false
			// gets 1.
			switch (clip.name) {
			case "Music_ingame1":
				AudioPlayerEx.clipVolume = SoundEventManager.I.findcfg (SoundsList.I.m_ingame1).globalMulVolume;
				break;
			case "Music_ingame2":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg (SoundsList.I.m_ingame2).globalMulVolume;
				break;
			case "Music_ingame3":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.m_ingame3).globalMulVolume;
				break;
			case "Music_ingame4":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg (SoundsList.I.m_ingame4).globalMulVolume;
				break;
			case "Music_ingame5":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg (SoundsList.I.m_ingame5).globalMulVolume;
				break;
			case "Music_ingame6":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.m_ingame6).globalMulVolume;
				break;
			case "music_menu":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg (SoundsList.I.m_menu).globalMulVolume;
				break;
			case "music_defeat":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg (SoundsList.I.m_defeat).globalMulVolume;
				break;
			case "music_victory":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg (SoundsList.I.m_victory).globalMulVolume;
				break;
			}
		} else {
			switch (clip.name) {
			case "sfx_menu_back":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_back).globalMulVolume;
				break;
			case "sfx_menu_buy":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_buy).globalMulVolume;
				break;
			case "sfx_menu_click":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_click).globalMulVolume;
				break;
			case "sfx_menu_cutsounds":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_cutSounds).globalMulVolume;
				break;
			case "sfx_menu_havefun":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_haveFun).globalMulVolume;
				break;
			case "sfx_menu_nextimage":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_nextImage).globalMulVolume;
				break;
			case "sfx_menu_nextpage":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_nextPage).globalMulVolume;
				break;
			case "sfx_menu_start":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_start).globalMulVolume;
				break;
			case "sfx_ingame_achievment":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_achievement).globalMulVolume;
				break;
			case "sfx_ingame_coins_loop":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_coinsLoop).globalMulVolume;
				break;
			case "sfx_ingame_find1":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_find1).globalMulVolume;
				break;
			case "sfx_ingame_find2":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_find2).globalMulVolume;
				break;
			case "sfx_ingame_find3":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_find3).globalMulVolume;
				break;
			case "sfx_ingame_find4":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_find4).globalMulVolume;
				break;
			case "sfx_ingame_find5":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_find5).globalMulVolume;
				break;
			case "sfx_ingame_find6":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_find6).globalMulVolume;
				break;
			case "sfx_ingame_find7":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_find7).globalMulVolume;
				break;
			case "sfx_ingame_find8":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_find8).globalMulVolume;
				break;
			case "sfx_ingame_finger_loop":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_fingerLoop).globalMulVolume;
				break;
			case "sfx_ingame_fingerpush":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_fingerPush).globalMulVolume;
				break;
			case "sfx_ingame_fingerrealease":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_fingearRealease).globalMulVolume;
				break;
			case "sfx_ingame_gong":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_gong).globalMulVolume;
				break;
			case "sfx_ingame_hints":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_hints).globalMulVolume;
				break;
			case "sfx_ingame_loosetime":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_loosetime).globalMulVolume;
				break;
			case "sfx_ingame_pause":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_pause).globalMulVolume;
				break;
			case "sfx_ingame_star1":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_star1).globalMulVolume;
				break;
			case "sfx_ingame_star2":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_star2).globalMulVolume;
				break;
			case "sfx_ingame_star3":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_star3).globalMulVolume;
				break;
			case "sfx_ingame_tac":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_tac).globalMulVolume;
				break;
			case "sfx_ingame_tic":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.sfx_tic).globalMulVolume;
				break;
			// This name and the three rire_cafard names read indices 0 to 3 of sfx_wrong, so that
			// array needs at least four entries.
			case "sfx_ingame_wrong":
				AudioPlayerEx.clipVolume = SoundEventManager.I.findcfg (SoundsList.I.sfx_wrong [0]).globalMulVolume;
				break;
			case "rire_cafard2":
				AudioPlayerEx.clipVolume = SoundEventManager.I.findcfg (SoundsList.I.sfx_wrong [1]).globalMulVolume;
				break;
			case "rire_cafard3":
				AudioPlayerEx.clipVolume = SoundEventManager.I.findcfg (SoundsList.I.sfx_wrong [2]).globalMulVolume;
				break;
			case "rire_cafard4":
				AudioPlayerEx.clipVolume = SoundEventManager.I.findcfg (SoundsList.I.sfx_wrong [3]).globalMulVolume;
				break;
			case "jingle_defeat":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.j_defeat).globalMulVolume;
				break;
			case "jingle_daily":
				AudioPlayerEx.clipVolume=SoundEventManager.I.findcfg(SoundsList.I.j_daily).globalMulVolume;
				break;
			}
		}
	}

	/// <summary>
	/// Stops every slot playing a clip of this name, music slots included; fade flags are left as
	/// they are.
	/// </summary>
	public static void stopSound(AudioClipEx clip)
	{
		foreach (var audio in AudioPlayerEx.listAudio)
		{
			if (audio != null && audio.isPlaying && audio.clip.name.Equals(clip.name))
			{
				audio.Stop();
			}
		}
	}

	public static void playMusic(AudioClipEx clip, float fade = 0)
	{
		if (!AudioPlayerEx.musicEnabled)
			return;
		// Uses the same name-to-config table as checkAudioClip's music branch, so an unlisted name
		// plays at 1.
		float vol = 1f;
		switch (clip.clip.name)
		{
		case "Music_ingame1":
			vol = SoundEventManager.I.findcfg(SoundsList.I.m_ingame1).globalMulVolume;
			break;
		case "Music_ingame2":
			vol =SoundEventManager.I.findcfg (SoundsList.I.m_ingame2).globalMulVolume;
			break;
		case "Music_ingame3":
			vol =SoundEventManager.I.findcfg(SoundsList.I.m_ingame3).globalMulVolume;
			break;
		case "Music_ingame4":
			vol =SoundEventManager.I.findcfg (SoundsList.I.m_ingame4).globalMulVolume;
			break;
		case "Music_ingame5":
			vol =SoundEventManager.I.findcfg (SoundsList.I.m_ingame5).globalMulVolume;
			break;
		case "Music_ingame6":
			vol =SoundEventManager.I.findcfg(SoundsList.I.m_ingame6).globalMulVolume;
			break;
		case "music_menu":
			vol =SoundEventManager.I.findcfg (SoundsList.I.m_menu).globalMulVolume;
			break;
		case "music_defeat":
			vol =SoundEventManager.I.findcfg (SoundsList.I.m_defeat).globalMulVolume;
			break;
		case "music_victory":
			vol =SoundEventManager.I.findcfg (SoundsList.I.m_victory).globalMulVolume;
			break;
		}
		// Stored so a later fade-in or resume knows the volume to reach.
		AudioPlayerEx.musicVolume = vol;
		// A zero fade starts at full configured volume and cancels any running fade-in, fade-out
		// or pause fade on slot 0.
		if (fade == 0f)
		{
			AudioPlayerEx.listAudio[0].volume = vol;
			AudioPlayerEx.listAudio[0].clip = clip.clip;
			AudioPlayerEx.listAudio[0].loop = true;
			AudioPlayerEx.listAudio[0].Play();
			// Records slot 0 as this clip's source; the previous music on slot 0 is replaced
			// without a crossfade.
			clip.source = AudioPlayerEx.listAudio[0];
			AudioPlayerEx.fadePlay = false;
			AudioPlayerEx.fadeStop = false;
			AudioPlayerEx.fadePause = false;
		}
		else
		{
			// A fade-in ramps from 0 to the configured vol and cancels any running fade-out or
			// pause fade on slot 0.
			AudioPlayerEx.timeCur = 0f;
			// A negative fade also lands here; timeCur exceeds it on the first tick, so the volume
			// jumps straight to the full configured value.
			AudioPlayerEx.timeFade = fade;
			AudioPlayerEx.fadePlay = true;
			AudioPlayerEx.fadeStop = false;
			AudioPlayerEx.fadePause = false;
			AudioPlayerEx.listAudio[0].volume = 0f;
			AudioPlayerEx.listAudio[0].clip = clip.clip;
			AudioPlayerEx.listAudio[0].loop = true;
			AudioPlayerEx.listAudio[0].Play();
			clip.source = AudioPlayerEx.listAudio[0];
		}
	}

	/// <summary>
	/// This crossfades into slot 1 while slot 0 fades out. When it completes, FixedUpdate swaps the
	/// two so slot 0 is always the current music. With fade 0, the first FixedUpdate tick gives
	/// timeCur greater than 0, so the swap happens at once. The incoming music rises to its
	/// configured volume.
	/// </summary>
	public static void playFade2Music(AudioClipEx clip, float fade = 0)
	{
		if (!AudioPlayerEx.musicEnabled)
			return;
		// With isMusic true, the looked-up volume is left in clipVolume, which becomes the
		// crossfade target.
		AudioPlayerEx.checkAudioClip(true, clip.clip);
		AudioPlayerEx.musicVolume = AudioPlayerEx.clipVolume;
		AudioPlayerEx.timeCur = 0f;
		AudioPlayerEx.timeFade = fade;
		// Only slot 1 is started here; slot 0 keeps playing and FixedUpdate lowers it.
		AudioPlayerEx.fade2Music = true;
		AudioPlayerEx.listAudio[1].volume = 0f;
		AudioPlayerEx.listAudio[1].clip = clip.clip;
		AudioPlayerEx.listAudio[1].loop = true;
		AudioPlayerEx.listAudio[1].Play();
		clip.source = AudioPlayerEx.listAudio[1];
	}

	/// <summary>
	/// Uses the same name match over all ten slots as stopSound, and leaves the fade flags as they
	/// are.
	/// </summary>
	public static void stopMusic(AudioClipEx clip)
	{
		foreach (var audio in AudioPlayerEx.listAudio)
		{
			if (audio != null && audio.isPlaying && audio.clip.name.Equals(clip.name))
			{
				audio.Stop();
			}
		}
	}

	/// <summary>
	/// A positive fade lowers slot 0 to silence over fade seconds, then stops it; otherwise it stops
	/// at once.
	/// </summary>
	public static void stopMusic(float fade)
	{
		if (fade > 0f)
		{
			AudioPlayerEx.timeCur = 0f;
			AudioPlayerEx.fadeStop = true;
			AudioPlayerEx.timeFade = fade;
		}
		else if (AudioPlayerEx.listAudio[0].clip != null)
		{
			AudioPlayerEx.listAudio[0].Stop();
		}
	}

	/// <summary>
	/// Does nothing when music is disabled or slot 0 has no clip. A nonzero fade lowers the volume
	/// through FixedUpdate and then pauses, so a negative fade pauses after one tick.
	/// </summary>
	public static void pauseMusic(float fade = 0)
	{
		if (!AudioPlayerEx.musicEnabled)
			return;
		if (AudioPlayerEx.listAudio[0].clip != null)
		{
			if (fade == 0f)
			{
				AudioPlayerEx.listAudio[0].Pause();
				// Clears a pending pause fade so it cannot change the volume or pause again later.
				AudioPlayerEx.fadePause = false;
			}
			else
			{
				AudioPlayerEx.timeCur = 0f;
				AudioPlayerEx.timeFade = fade;
				AudioPlayerEx.fadePause = true;
			}
		}
	}

	public static void resumeMusic(float fade = 0)
	{
		if (!AudioPlayerEx.musicEnabled)
			return;
		if (AudioPlayerEx.listAudio[0].clip != null)
		{
			// A running pause fade is cancelled, so it cannot pause the resumed music.
			AudioPlayerEx.fadePause = false;
			if (fade == 0f)
			{
				// An unfaded resume restores the music's configured volume.
				AudioPlayerEx.listAudio[0].volume = AudioPlayerEx.musicVolume;
				AudioPlayerEx.listAudio[0].Play();
			}
			else
			{
				// A faded resume ramps slot 0 from 0 up to musicVolume through FixedUpdate's
				// fadePlay branch.
				AudioPlayerEx.timeCur = 0f;
				AudioPlayerEx.timeFade = fade;
				AudioPlayerEx.fadePlay = true;
				AudioPlayerEx.listAudio[0].volume = 0f;
				AudioPlayerEx.listAudio[0].Play();
			}
		}
	}

	#region Fade
	/// <summary>
	/// Shared by all four fade modes: each fade start resets it to 0, and each active mode adds
	/// fixedDeltaTime to it on every FixedUpdate.
	/// </summary>
	private static float timeCur;
	/// <summary>
	/// Used as a divisor only while timeCur has not passed it; after the first tick timeCur is
	/// positive, so a zero timeFade takes the clamped branch and never divides.
	/// </summary>
	private static float timeFade;
	// The configured volume of the current music (or of the incoming one during a crossfade),
	// which fade-ins and resumes reach.
	private static float musicVolume = 1f;

	#endregion

	/// <summary>
	/// This class gets no Unity callbacks of its own, so a component must call this every physics
	/// step. Each active mode then advances in the order crossfade, stop, pause, play.
	/// </summary>
	public static void FixedUpdate()
	{
		if (AudioPlayerEx.fade2Music)
		{
			AudioPlayerEx.timeCur += Time.fixedDeltaTime;
			float level;
			// Clamping past the end makes level hit exactly 1 (or 0 below), so the equality checks
			// that finish the fade can succeed.
			if (AudioPlayerEx.timeCur > AudioPlayerEx.timeFade)
			{
				level = 1f;
			}
			else
			{
				// For example, with timeFade 2 and fixedDeltaTime 0.02, after 50 ticks timeCur is
				// 1 and level is 0.5.
				level = AudioPlayerEx.timeCur / AudioPlayerEx.timeFade;
			}
			// The outgoing slot is driven linearly from 1 down to 0, not from its current volume,
			// while the incoming slot climbs to musicVolume.
			AudioPlayerEx.listAudio[0].volume = 1f - level;
			AudioPlayerEx.listAudio[1].volume = level * AudioPlayerEx.musicVolume;
			if (level == 1f)
			{
				AudioPlayerEx.listAudio[0].Stop();
				// Swapping the entries keeps slot 0 as the current music for pause, resume and
				// stopMusic(float); the stopped source becomes the next crossfade target.
				AudioSource audioSource = AudioPlayerEx.listAudio[0];
				AudioPlayerEx.listAudio[0] = AudioPlayerEx.listAudio[1];
				AudioPlayerEx.listAudio[1] = audioSource;
				AudioPlayerEx.fade2Music = false;
			}
		}
		if (AudioPlayerEx.fadeStop)
		{
			AudioPlayerEx.timeCur += Time.fixedDeltaTime;
			float level;
			if (AudioPlayerEx.timeCur > AudioPlayerEx.timeFade)
			{
				level = 0f;
			}
			else
			{
				// For example, with timeFade 4 and timeCur 1, level is 0.75.
				level = 1f - AudioPlayerEx.timeCur / AudioPlayerEx.timeFade;
			}
			// The fade-out starts from 1, not from musicVolume.
			AudioPlayerEx.listAudio[0].volume = level;
			if (level == 0f)
			{
				AudioPlayerEx.listAudio[0].Stop();
				AudioPlayerEx.fadeStop = false;
			}
		}
		if (AudioPlayerEx.fadePause)
		{
			AudioPlayerEx.timeCur += Time.fixedDeltaTime;
			float level;
			if (AudioPlayerEx.timeCur > AudioPlayerEx.timeFade)
			{
				level = 0f;
			}
			else
			{
				level = 1f - AudioPlayerEx.timeCur / AudioPlayerEx.timeFade;
			}
			AudioPlayerEx.listAudio[0].volume = level;
			if (level == 0f)
			{
				// Pause rather than Stop keeps the playback position for resumeMusic.
				AudioPlayerEx.listAudio[0].Pause();
				AudioPlayerEx.fadePause = false;
			}
		}
		if (AudioPlayerEx.fadePlay)
		{
			AudioPlayerEx.timeCur += Time.fixedDeltaTime;
			float level;
			if (AudioPlayerEx.timeCur > AudioPlayerEx.timeFade)
			{
				level = 1f;
			}
			else
			{
				level = AudioPlayerEx.timeCur / AudioPlayerEx.timeFade;
			}
			// Scaled by the configured volume: with musicVolume 0.6 and level 0.5, slot 0 is set
			// to 0.3.
			AudioPlayerEx.listAudio[0].volume = level * AudioPlayerEx.musicVolume;
			if (level == 1f)
			{
				AudioPlayerEx.fadePlay = false;
			}
		}
	}

	/// <summary>
	/// Goes through the property so the new state is saved to PlayerPrefs; effects that are already
	/// playing continue.
	/// </summary>
	public static void toggleSound()
	{
		if (AudioPlayerEx.soundEnabled)
			AudioPlayerEx.SoundEnabled = false;
		else
			AudioPlayerEx.SoundEnabled = true;
	}

	public static void toggleMusic()
	{
		// Turning music off also stops it immediately, a running crossfade included. Turning it on
		// does not restart anything; the caller must play music again.
		if (AudioPlayerEx.musicEnabled)
		{
			AudioPlayerEx.MusicEnabled = false;
			AudioPlayerEx.stopMusic(0f);
			AudioPlayerEx.fade2Music = false;
			AudioPlayerEx.listAudio[1].Stop();
		}
		else
			AudioPlayerEx.MusicEnabled = true;
	}

	#region Player

	/// <summary>
	/// 	max 10 sources
	/// </summary>
	private static AudioSource[] listAudio;

	/// <summary>
	/// fade to new music
	/// </summary>
	private static bool fade2Music;

	/// <summary>
	/// fade stop music
	/// </summary>
	private static bool fadeStop;

	/// <summary>
	///  fade play music
	/// </summary>
	private static bool fadePlay;

	/// <summary>
	/// fade pause music
	/// </summary>
	private static bool fadePause;

	#endregion
}

}

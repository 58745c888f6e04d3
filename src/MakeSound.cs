/*
 * Keeps one persistent holder of game sound handles. In play mode, the first instance is kept
 * across scene loads and exposed through I, and any later instance destroys itself. On Start it
 * looks up two child AudioSources by name and copies Media.Sound references from Media.Sounds into
 * its public fields. It then sets base volumes on some of them and fills the button alias and the
 * find array. Readers of these fields must wait until Start has run, since until then they hold
 * only what the inspector supplied.
 */
using UnityEngine;

using Media;

[ExecuteInEditMode ()]
public class MakeSound : MonoBehaviour {

	public bool configureSounds = false;

	// Loops
	public AudioSource sfx_ingame_coins_loop;
	public AudioSource sfx_ingame_finger_loop;

	public Media.Sound sfx_menu_nextpage;

	// FX
	public Media.Sound sfx_ingame_achievment;
	public Media.Sound sfx_ingame_find1, sfx_ingame_find2, sfx_ingame_find3, sfx_ingame_find4, sfx_ingame_find5, sfx_ingame_find6, sfx_ingame_find7, sfx_ingame_find8;
	public Media.Sound sfx_ingame_fingerpush;
	public Media.Sound sfx_ingame_fingerrelease;
	public Media.Sound sfx_ingame_hints;
	public Media.Sound sfx_ingame_loosetime;
	public Media.Sound sfx_ingame_pause;
	public Media.Sound sfx_ingame_star1, sfx_ingame_star2, sfx_ingame_star3;
	public Media.Sound sfx_ingame_wrong1, sfx_ingame_wrong2, sfx_ingame_wrong3, sfx_ingame_wrong4;

	// Menu fx
	public Media.Sound sfx_menu_back;
	public Media.Sound sfx_menu_buy;
	public Media.Sound sfx_menu_click;
	public Media.Sound sfx_menu_cutsounds;
	public Media.Sound sfx_menu_popup;
	public Media.Sound sfx_menu_start;
	public Media.Sound sfx_menu_nextimage;
	public Media.Sound sfx_menu_previmage;
	public Media.Sound sfx_menu_havefun;

	public Media.Sound j_defeat;
	public Media.Sound j_daily;
	/// <summary>
	/// Set in Start to the menu click sound.
	/// </summary>
	public Media.Sound button;
	/// <summary>
	/// Built in Start from the eight find sounds in order, so index 0 is find1 and index 7 is
	/// find8.
	/// </summary>
	public Media.Sound[] find;

	// Singleton & DontDestroyOnLoad
	static MakeSound instance = null;
	/// <summary>
	/// Null until a playing instance's Awake runs; in edit mode Awake skips the assignment, so it
	/// stays null there.
	/// </summary>
	public static MakeSound I { get { return instance; } }
	
	public void Button ()
	{
	}
	
	void Awake ()
	{
		// The singleton logic runs only in play mode, so edit-mode instances created by
		// ExecuteInEditMode neither register nor destroy themselves.
		if (Application.isPlaying)
		{
			if (instance != null && instance != this)
			{
				Destroy(this);
				Destroy(gameObject);
				return;
			} else {
				instance = this;
			}
			// Keeps the surviving holder alive when a new scene is loaded.
			DontDestroyOnLoad(this);
		}
	}
	
	void Start ()
	{
		// Loops
		sfx_ingame_coins_loop = SuckLess.Get<AudioSource>(gameObject, "sfx_ingame_coins_loop");
		// Each loop source is found by its child name; the string must match the object name in
		// the hierarchy exactly.
		sfx_ingame_finger_loop = SuckLess.Get<AudioSource>(gameObject, "sfx_ingame_finger_loop");

		// Each field receives whatever Media.Sounds holds at this moment, so Media.Sounds must be
		// populated before this Start runs.
		sfx_ingame_find1 = Media.Sounds.sfx_ingame_find1;
		sfx_ingame_find2 = Media.Sounds.sfx_ingame_find2;
		sfx_ingame_find3 = Media.Sounds.sfx_ingame_find3;
		sfx_ingame_find4 = Media.Sounds.sfx_ingame_find4;
		sfx_ingame_find5 = Media.Sounds.sfx_ingame_find5;
		sfx_ingame_find6 = Media.Sounds.sfx_ingame_find6;
		sfx_ingame_find7 = Media.Sounds.sfx_ingame_find7;
		sfx_ingame_find8 = Media.Sounds.sfx_ingame_find8;
		sfx_ingame_fingerpush = Media.Sounds.sfx_ingame_fingerpush;
		sfx_ingame_fingerrelease = Media.Sounds.sfx_ingame_fingerrelease;
		sfx_ingame_hints = Media.Sounds.sfx_ingame_hints;
		sfx_ingame_loosetime = Media.Sounds.sfx_ingame_loosetime;
		sfx_ingame_star1 = Media.Sounds.sfx_ingame_star1;
		sfx_ingame_star2 = Media.Sounds.sfx_ingame_star2;
		sfx_ingame_star3 = Media.Sounds.sfx_ingame_star3;
		sfx_ingame_wrong1 = Media.Sounds.sfx_ingame_wrong1;
		sfx_ingame_wrong2 = Media.Sounds.sfx_ingame_wrong2;
		sfx_ingame_wrong3 = Media.Sounds.sfx_ingame_wrong3;
		sfx_ingame_wrong4 = Media.Sounds.sfx_ingame_wrong4;

		sfx_menu_back = Media.Sounds.sfx_menu_back;
		sfx_menu_buy = Media.Sounds.sfx_menu_buy;
		sfx_menu_click = Media.Sounds.sfx_menu_click;
		sfx_menu_cutsounds = Media.Sounds.sfx_menu_cutsounds;
		sfx_menu_havefun = Media.Sounds.sfx_menu_havefun;
		sfx_menu_nextimage = Media.Sounds.sfx_menu_nextimage;
		sfx_menu_nextpage = Media.Sounds.sfx_menu_nextpage;
		sfx_menu_popup = Media.Sounds.sfx_menu_popup;
		sfx_menu_start = Media.Sounds.sfx_menu_start;
		j_defeat = Media.Sounds.jingle_defeat;
		j_daily = Media.Sounds.jingle_daily;

		// These base volumes are assigned after the copies above, so moving them earlier would set
		// them on the old field values instead.
		sfx_ingame_loosetime.baseVolume = 0.34f;
		sfx_ingame_star1.baseVolume = 0.75f;
		sfx_ingame_star2.baseVolume = 0.75f;
		sfx_ingame_star3.baseVolume = 0.75f;
		sfx_ingame_wrong1.baseVolume = 0.56f;
		sfx_ingame_wrong2.baseVolume = 0.56f;
		sfx_ingame_wrong3.baseVolume = 0.56f;
		sfx_ingame_wrong4.baseVolume = 0.56f;

		// Because this runs after sfx_menu_click is copied, button refers to the same click sound.
		button = sfx_menu_click;
		find = new Media.Sound[] {
			sfx_ingame_find1,
			sfx_ingame_find2,
			sfx_ingame_find3,
			sfx_ingame_find4,
			sfx_ingame_find5,
			sfx_ingame_find6,
			sfx_ingame_find7,
			sfx_ingame_find8
		};
	}
}

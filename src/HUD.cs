using UnityEngine;
using System.Collections;

public class HUD : Stage
{
	/// <summary>
	/// HUD singleton
	/// </summary>
	public static HUD I;
    public Persistant_int lastHintUsed;

	public HUD()
	{
		I = this;	// plus modify execution order in the Scripts settings
	}

	public float height { get { return 5; } }

	#region buttons
	public GameObject help;						// repositionings of buttons via Layout class
	public GameObject stop;
	public GameObject pause;
	#endregion

    #region timer
    private UITexture       clock_elapsing;
    private UILabel         clock;

    private UISprite[]      marks;
    private UISprite[]      marks_shadow;

    public TweenAlpha       panel_alpha;
    #endregion

    public Timer			timer;
	
	private float			previous_time;

	public float	__error_time;

	public 	float	error_time
	{
		get { return __error_time; }
		set { __error_time = value; }
	}

	/// <summary>
	/// top time (in second) until returning to shop or ranking menus
	/// </summary>
	public float maximum_time = 10;
	public float bonus_time = 0.0f;

	public float TimeUsed()
	{
		if (timer == null)
			return 0;

		return timer.Elapsed() - previous_time;
	}
	public float TotalTime()
	{
		if (timer == null)
			return 0;
		
		return timer.Elapsed();
	}
	
	public Persistant_int helpers		= null;

	#region number of wrong clicks
	public int nb_cheated 				= 0; // number of times player used hint

	public int nb_errors 				= 0;
	public int nb_total_errors 			= 0;
	public int nb_total_errors_p1 		= 0;
	public int nb_total_errors_p2 		= 0;
	#endregion

	#region number of found items
	public int nb_targets 				= 0;

	public int nb_total_found 			= 0;

	public int nb_found_p1 				= 0;
	public int nb_total_found_p1 		= 0;
	public int nb_found_p2 				= 0;
	public int nb_total_found_p2 		= 0;

	public int nb_found 				= 0;
	#endregion

	// Used to toggle found markers on/off
	private bool[]		found;
	
	public GameObject marks_root = null;

	// For optim reasons only
	private GameObject		Main_pause_Camera = null;
    private GameObject 		gameObject_Camera = null;
    private UICamera gameObject_UICamera = null;

	#region manages the visibility of buttons of this menu
	public bool visible_help = false;
	public bool visible_stop = false;
	public bool visible_pause = false;

	public bool was_visible_help = false;
	public bool was_visible_stop = false;
	public bool was_visible_pause = false;
	#endregion

	#region clock things
	public bool isTac = false; 
	public bool isGong = false;
	public bool playOnce = false;
	public bool clockIsPlaying = false;
	#endregion

    void Start ()
    {
        lastHintUsed = Memory.Get("last_hint_used", 0);
        helpers = Memory.Get("helpers", 2);
		// Tutorial hints live only in this closure and reset to 2 each time Start runs.
		int helpTuto = 2;
		error_time = 0;

        clock_elapsing  = SuckLess.FindFirst<UITexture>(gameObject, "ingame_timer_bar");
		marks_root = SuckLess.RecChild(gameObject, "Marks");
        clock_elapsing.type = UIBasicSprite.Type.Filled;
        clock_elapsing.fillDirection = UIBasicSprite.FillDirection.Horizontal;
        clock_elapsing.invert = true;

        clock       = SuckLess.FindFirst<UILabel>(gameObject, "Clock");

        pause = SuckLess.Find(this, "BTN Pause");
        help = SuckLess.Find(this, "BTN Help");
        stop = SuckLess.Find(this, "BTN Blind Stop");

        RunClick helpClick = help.OnClick("h");
        ButtonSprite bs_help = SuckLess.Get<ButtonSprite>(help);
        helpClick
		.NoSound()		// We rely on an event (disabled button)
		.Run += () =>
		{
			// Ticks divided by 600,000,000 count whole minutes, since one tick is 100 ns.
			long ticks = System.DateTime.Now.Ticks / (10 * 60 * 1000000);		// 60 seconds

			// - Ensure that enough help is available
			// - Ensure that the help's button is in a state where clicking on it will cause an event.
			if (((helpers.Value <= 0) && !Pref.I.Tuto.Value)		// No more hint in real game
			    	|| ((Pref.I.Tuto.Value) && (helpTuto <= 0))	// No more hint in tutorial
			    || (bs_help.state == ButtonSprite.S.DISABLED) 				// Not an enabled state
			    ) 
			{
				return;
			}

			// Update helper count
			if (Pref.I.Tuto.Value)	// Tutorial
			{
					helpTuto--;
					if (helpTuto > 0)
						bs_help.state = ButtonSprite.S.INACTIVE;
					else
						bs_help.state = ButtonSprite.S.UNUSABLE;
					bs_help.state_factor = helpTuto;
			}
			else
			{
					// Update help's button
					helpers.Value -= 1;
					// Helpers all used ?
					if (helpers.Value > 0)
						bs_help.state = ButtonSprite.S.INACTIVE;
					else
						bs_help.state = ButtonSprite.S.UNUSABLE;
					bs_help.state_factor = helpers.Value;
			}

            // The minute stored here feeds the refill check in Update.
            lastHintUsed.Value = (int)ticks;

			// Finally use help
			InGame.I.Help();
		};

        // Handle behaviour when jumping to tutorial
        Pref.I.Tuto.OnChange += (bool v) =>
        {
            if (Pref.I.Tuto.Value == false) // Get back to normal mode
            {
                if (helpers.Value > 0)
                    bs_help.state = ButtonSprite.S.INACTIVE;
                else
                    bs_help.state = ButtonSprite.S.UNUSABLE;

                bs_help.state_factor = helpers.Value;
            }
        };

        if (Pref.I.Tuto.Value == false) // Real game
        {
            if (helpers.Value > 0)          // Update buttons for Helpers
                bs_help.state = ButtonSprite.S.INACTIVE;
            else
                bs_help.state = ButtonSprite.S.UNUSABLE;
            
            bs_help.state_factor = helpers.Value;
        }

		// Giving up counts as running out of time.
		stop.OnClick("x")
		.Run += () => {
			InGame.I.TimeOver();	// simply lost if you give up
		};
		Init();
	}

	#region marks for new style
	public void MakeMarks(int nb)
	{
        nb_targets = nb;

		GameObject root = marks_root;
		foreach (Transform t in marks_root.transform)
		{
			Destroy(t.gameObject);
		}

		// Generate a sequence from 1 to nb ...
		int [] sequence = new int[nb];
		// The sequence stays in order, so marks are laid out left to right by index.
		for (int i = 0; i < nb; ++i)
		{
			sequence[i] = i;
		}

		GameObject mark_prototype 	= SuckLess.RecChild(gameObject, "ingame_spot_green_on");						// black prototype
		// Mode 3 uses blue found marks for the first player.
		if (DDOL_Mode.Instance.modeID == MagmaMenu.MODE_TWO_PLAYERS)
			mark_prototype = SuckLess.RecChild(gameObject, "ingame_spot_blue_on");
		GameObject mark_prototype_bg 	= SuckLess.RecChild(gameObject, "ingame_spot_bg");							// white prototype
		GameObject clock_prototype_bg	= SuckLess.RecChild(gameObject, "ingame_timer_bg");
		GameObject mark 				= mark_prototype_bg;

		Vector3 		firstPos 
			= mark.transform.localPosition;

        float width 					= SuckLess.Get<UISprite>(mark).width;
        float clock_width 				= SuckLess.Get<UITexture>(clock_prototype_bg).width;		// width of clock timer defines max

        // The row ends where the clock bar ends, so the clock width bounds the mark strip.
        Vector3 lastPos 				= new Vector3(clock_width + clock_prototype_bg.transform.localPosition.x - firstPos.x - width, firstPos.y, firstPos.z);
		Vector3 offset 					= (mark_prototype_bg.transform.localPosition 
			- mark_prototype.transform.localPosition);
		Vector3 scale 					= new Vector3(1, 1, 1);

		// instanciate all
		for (int N = 0; N < nb; ++N)
		{
			int i = sequence[N];
			// find posiiton
			GameObject g 	= Instantiate(mark) as GameObject;
			g.name 			= "M" + N;
			Destroy(SuckLess.Get<PSD_Layer>(g));
			g.transform.parent = root.transform;
		    g.transform.localScale = scale; ;
			// nb - 1 is the divisor, so a single mark takes the first position.
			Vector3 pos		= Vector3.Lerp(firstPos, lastPos, nb > 1 ? (float)i / (nb - 1) : 0);
			g.transform.localPosition = pos;

            Vector3 pos_found = pos;

		    UISprite mark_bg_sprite = SuckLess.Get<UISprite>(g);

			mark_bg_sprite.alpha = 1;

			// find posiiton of the mark to be found (black)
			GameObject f 	= Instantiate(mark_prototype) as GameObject;
            Destroy(SuckLess.Get<PSD_Layer>(f));
			f.name 			= "F" + N;
			f.transform.parent = root.transform;
		    f.transform.localScale = scale; ;
			f.transform.localPosition = (pos_found - offset);
            UISprite mark_found_sprite = SuckLess.Get<UISprite>(f);
			// Found marks start hidden; Found sets them visible in order.
			mark_found_sprite.alpha = 0;

			// In mode 2 the placeholders fly toward the stop button and the found marks are never
			// shown.
			if (MagmaMenu.I.mode == MagmaMenu.MODE_BLIND)
			{
				StartCoroutine(DisapearMark(g));
				f.SetActive(false);
			}

		}


	}

    IEnumerator DisapearMark(GameObject g)
    {
        yield return new WaitForSeconds(2);

        Vector3 target = stop.transform.position;
        Vector3 orig = g.transform.position;
        Vector3 origScale = g.transform.localScale;

        UISprite s = SuckLess.Get<UISprite>(g);

        float start = Time.fixedTime;
        while (true)
        {
            float now = Time.fixedTime;
            float t = (now - start);
            t /= 1.5f;

            bool exit = (t > 1);
            if (exit)
            {
                t = 1;
            }

            // The arc dips by up to 0.375 units at t = 0.5 and returns to zero at both ends.
            Vector3 vertical = new Vector3(0, t * (t - 1) * 1.5f, 0);

            g.transform.position = (1 - t) * orig + t * target + vertical;

            // Scale swells to 1.5 times at mid-flight and returns to 1.
            float swell = (1 + 2 * t * (1 - t));
            g.transform.localScale = swell * origScale;

            s.alpha = 1 - t;
            
            yield return new WaitForEndOfFrame();

            if (exit)
                break;
        }

            g.SetActive(false);
    }
	#endregion

	public void Init()
	{
		Found(0);
		// Totals stay across rounds; only the per-round counters reset.
		nb_found_p1 = nb_found_p2 = 0;		// don't reset nb_total_found
		nb_errors = 0;
		nb_cheated = 0;
	}

	public void UnsafeRestartTimer()
	{
		timer = new Timer();
		error_time = 0;
	}

	//! restarts a new chrono
	public void RestartTimer()
	{
		Init();
		error_time = 0;
		nb_cheated = 0;

		nb_total_errors_p1 = nb_total_errors_p2 = nb_found_p1 = nb_total_errors = nb_errors = 0;
		nb_total_found_p1 = nb_total_found_p2 = nb_found_p2 = nb_total_found = 0;
		timer = new Timer();
		previous_time = 0;
		bonus_time = 0;

		ShowSelf();
	}

	//! time in seconds
	public float RemainingTime()
	{
		if (maximum_time < 0 || timer == null)
			return 0;
		// Bonus time adds to the limit and error time takes from it, for example 10 + 5 - 12 - 2 =
		// 1 s left.
		return maximum_time + bonus_time - timer.Elapsed() - error_time; 
	}

	void Update()
	{
		long ticks = System.DateTime.Now.Ticks / (10 * 60 * 1000000);		// 60 seconds
		// Hints refill to 2 once more than 55 minutes pass after the last recorded use.
		if(ticks - lastHintUsed.Value > 55)
		{
			lastHintUsed.Value = (int)ticks;
			helpers.Value = 2;
			if (Pref.I.Tuto.Value == false)
			{
				ButtonSprite bs_help = SuckLess.Get<ButtonSprite>(help);
				bs_help.state = ButtonSprite.S.INACTIVE;
				bs_help.state_factor = helpers.Value;
			}
		}

		if (timer == null)
			return;

		// stop and resume clock with popups
		if (Main_pause_Camera == null)
		{
			 Main_pause_Camera	= SuckLess.Get(Main.pause, "Camera");
		}
		// While the pause popup is shown the timer is frozen and nothing else in this update runs.
		if (Main_pause_Camera.activeInHierarchy == true)
		{
			if (timer.paused == false)
				timer.Pause();

			return;
		}

        if (gameObject_Camera == null)
        {
            gameObject_Camera = SuckLess.Get(gameObject, "Camera");
        }

        if (gameObject_Camera.activeInHierarchy == false)
            return;


		bool blocked 				= ( Main.pause.activeInHierarchy == true
		                              || Main.goodjob_classic.activeInHierarchy == true
		                              || Main.goodjob_twoplayers.activeInHierarchy == true);

        if (gameObject_UICamera == null)
        {
            gameObject_UICamera = SuckLess.Get<UICamera>(gameObject, "Camera");
        }

        UICamera ui 				= gameObject_UICamera;
		if (blocked)
		{
		// A zero mask makes the game screen ignore clicks while a popup is shown.
		ui.eventReceiverMask 	= 0x0;		// ignore future clicks
		}
		else
		{
		ui.eventReceiverMask 	= 0x1 << gameObject.layer;	// authorize clicks (careful if you want to use many concurrent UICamera)
		}
		
		float t 					= RemainingTime();					// display remaining time in clock UI

		// Below zero once time runs out, and above 1 when bonus time is added.
		clock_elapsing.fillAmount = t / maximum_time;
		if (InGame.I.NotPlaying == false && ShouldShowSelf() == true)
		{
			ShowSelf();
		}

		// A negative maximum_time means no limit: no timeout and no clock sound.
		if (maximum_time < 0)
			return;

		if (t < 0)
		{
			// Called on every frame while time is negative, so TimeOver must tolerate repeated
			// calls.
			InGame.I.TimeOver();
		}

		// Clock for 10 seconds, time is up !
		if (t < clock_time)
		{
			// sound for clock
			if (InGame.I.playing)
			{
				// NOTE: Only do this once!
				if (clockIsPlaying == false)
				{
					if (MagmaMenu.I.mode == MagmaMenu.MODE_FAST)		// INFO: skip some sound to match player speed
					{
						StartCoroutine("ClockDelay", 0.3f);
					}
					else
					{
						StartCoroutine("ClockDelay", 0.6f);
					}
				}
			}
			else if (InGame.I.won)
			{
				// Stops the ticking on a win so it does not cover the good job jingle.
				StopCoroutine("ClockDelay");		// The clock sound went over the good job jingle
				clockIsPlaying = false;
			}
			else
			{
				StopCoroutine("ClockDelay");		// So the tictoc sound is stopped
				clockIsPlaying = false;
				// isGong makes the gong play once per countdown; it is rearmed only once time is
				// back above the clock threshold.
				if (isGong)
				{
					if(Pref.I.Sound.Value)
					{
						SoundEventManager.I.Play(SoundsList.I.sfx_gong, 0);
					}
					isGong = false;
				}
			}
		}
		else
		{
			StopCoroutine("ClockDelay");		// So the tictoc sound is stopped
			clockIsPlaying = false;
			isGong = true;
		}
	}

	bool is_fast { get { return (MagmaMenu.I.mode == MagmaMenu.MODE_FAST); } }

	/// <summary>
	/// Ticking starts in the last 2 s in fast mode and the last 8 s otherwise.
	/// </summary>
	float clock_time { get { return is_fast ? 2 : 8; } }

	public void Pause()
	{
		timer.Pause();
	}

	#region  found and miss
	public void Error(int player)
	{
		// player stats
		if (player == 0)
		{
			nb_total_errors_p1++;		// Keep players stats
		}
		else
		{
			nb_total_errors_p2++;
		}
		
		nb_total_errors++;		// Total
		nb_errors++;			// Replay
	}

	public void Found(int N)
	{
		// Recreated whenever the number of targets changes, so earlier visibility states are
		// dropped.
		if (found == null || found.Length != nb_targets) found = new bool[nb_targets];
		nb_found = N;
		for (int i = 0; i < nb_targets; ++i)
		{
			// Marks below N count as found; marks already in the right state are skipped.
			bool shown = (i < N);
			if (found[i] == shown) continue;
			found[i] = shown;

			GameObject spot = SuckLess.RecChild(gameObject, "F" + i);
			UISprite s 			= SuckLess.Get<UISprite>(spot);
			// Marks below N are shown and the others hidden.
			s.alpha = shown ? 1 : 0;
		}
	}

    // MARK is the found item number starting from 0

	public void FoundBy(int i, int player, bool cheated)
	{
        // A hint-found spot counts as cheated and not for either player.
        if (cheated)
        {
            nb_cheated++;
        }
		// player stats
		else if (player == 0)
		{
			nb_total_found_p1++;		// keep player stats o players
			nb_found_p1++;
		}
		else
		{
			nb_total_found_p2++;
			nb_found_p2++;
		}

		string spot = "ingame_spot_green_on";

		if (cheated)
		{
			spot = "ingame_spot_yellow_on";

		}
		else if (DDOL_Mode.Instance.modeID == MagmaMenu.MODE_TWO_PLAYERS)
		{
			if (player == 0)
			{
				spot = "ingame_spot_blue_on";
			}
			else
			{
				spot = "ingame_spot_green_on";
			}
		}

		// Found marks are named F plus their index, so i must be below the number passed to
		// MakeMarks.
		SuckLess.Get<UISprite>(SuckLess.RecChild(gameObject, "F" + i)).spriteName = spot;
	}
	#endregion

	/// <summary>
	/// This methods are used for InGame_my
	/// </summary>
	/// <param name="fromPause">If set to <c>true</c> from pause.</param>
	public void HideSelf(bool fromPause = false)
	{
		// Uses the static instance, not this, so it acts on whichever HUD set I.
		Mode.Hide(I.help);
		Mode.Hide(I.stop);
		Mode.Hide(I.pause);
		if (fromPause == true)
		{
			panel_alpha.PlayReverse();
		}
	}
	public void ShowSelf()
	{
		Mode.SetVisible(I.help, was_visible_help);
		Mode.SetVisible(I.stop, was_visible_stop);

	    Mode.Show(I.pause);
		panel_alpha.PlayForward();
	}

	public bool ShouldShowSelf()
	{
		return (visible_pause == false);
	}

	public override void OnLeave ()
	{
		timer.Pause();
		base.OnLeave();
	}

	public override void OnEnter ()
	{
		base.OnEnter();
		// The first entry starts a fresh timer; later entries resume the paused one.
		if (timer == null)
			RestartTimer();
		
		timer.Continue();
		ShowSelf();
	}

	/// <summary>
	/// Each run plays one tick or tac, then restarts itself with the same delay until a popup stops
	/// it.
	/// </summary>
	IEnumerator ClockDelay(float delay)
	{
		playOnce = false;
		yield return new WaitForSeconds(delay);
		if (playOnce == false)
		{
			if (isTac == true)
			{
				if(Pref.I.Sound.Value)
				{
					SoundEventManager.I.Play(SoundsList.I.sfx_tac, 0);
				}
			}
			else
			{
				if(Pref.I.Sound.Value)
				{
					SoundEventManager.I.Play(SoundsList.I.sfx_tic, 0);
				}
			}
			// Alternates so the sound goes tic, tac, tic.
			isTac = !isTac;
			playOnce = true;
			clockIsPlaying = true;

			if (Automata.I.popup == Main.pause)
			{
				StopCoroutine("ClockDelay");

				// Find the tic clips and mute it ! (bad hack)
				for(int i = 0; i < SoundEventManager.I.clips.Count; i++)
				{
					if(SoundEventManager.I.clips[i].clip.name == "sfx_ingame_tic"
						|| SoundEventManager.I.clips[i].clip.name == "sfx_ingame_tac")
					{
						SoundEventManager.I.clips[i].Stop();
					}
				}
				
				clockIsPlaying = false;
			}
			else if (Automata.I.popup == Main.goodjob_classic
			         || Automata.I.popup == Main.goodjob_hardspot
						     || Automata.I.popup == Main.goodjob_twoplayers)
			{
				StopCoroutine("ClockDelay");
				
				clockIsPlaying = false;
			}
			else
			{
				StopCoroutine("ClockDelay");
				StartCoroutine("ClockDelay", delay);
			}
		}
	}
}

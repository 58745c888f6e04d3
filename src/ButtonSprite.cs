/*
 * Drives an NGUI button built from PSD_Layer widgets, where an integer state picks what is shown
 * and press events switch it. With one widget, state indexes three-entry colour arrays that tint a
 * label, sprite or texture. With several widgets, the widget at index 2*state_factor+state is the
 * only one visible. Update reapplies State every frame, then sizes the BoxCollider and recentres
 * the transform on ws[state] plus the more widgets. Start caches the name that State compares with
 * "BTN Help"; before Start runs, the help gating does not apply.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof(BoxCollider))]
public class ButtonSprite : MonoBehaviour
{

	public int initial_state ;	// who is visible at the beginning
	/// <summary>
	/// Picks a pair of slots in ws for the multi-widget case: index adds it twice, so state_factor
	/// 1 with state 0 shows ws[2].
	/// </summary>
	public int state_factor ;
	/// <summary>
	/// Current state, also written from outside (Choose sets it to 0 or 1); Update reapplies it
	/// every frame, so an outside write shows on the next frame.
	/// </summary>
	public int state ;

	/// <summary>
	/// With exactly one entry, this widget is recoloured per state; with more, only the entry at
	/// index is shown. The last entry's AnimLive becomes the one the others copy (see Start).
	/// </summary>
	public UIWidget[] ws;
	/// <summary>
	/// Optional mirrors: doSameThings[n] takes the same PSD_Layer visibility as ws[n]; a null or
	/// shorter array is allowed.
	/// </summary>
	public UIWidget[] doSameThings;

	/// <summary>
	/// Extra widgets counted in the collider bounds; in the multi-widget case any that carry a
	/// UILabel are coloured by state.
	/// </summary>
	public UIWidget[] more;
	/// <summary>
	/// checkbox[0] shows while isActive is true, checkbox[1] while it is false; either may be
	/// absent.
	/// </summary>
	public PSD_Layer[] checkbox;
	public PSD_Layer modeIcn;
	public bool isActive;
	
	public string text ;

	public bool debug = false ;

	public bool autoSwitch = true;

    public bool colorButton = false;

	/// <summary>
	/// Runs when a locked (UNUSABLE) button is pressed or released; the empty default lets it be
	/// called without a null check.
	/// </summary>
	public System.Action fallback = delegate {} ;

	// if 2 sprites, 3 states : 
	//			( state == 0 -> >> FIRST SPRITE visible only )
	//			( state == 1 -> >> SECOND SPRITE visible only )
	//			( state == 2 -> >> no sprite visible )
	//			( state == -1 -> >> initial state / destruction soon )

	// Named states, as HUD uses them for the help button.
	public static class S {
		public const int INACTIVE = 0;		// at rest, first sprite: clickable
		public const int UNUSABLE = 2;		// locked: a press plays the wrong sound and runs fallback
		public const int DISABLED = 6;		// BTN Help hidden (matches no slot): clicks are ignored
	}
	
	/// <summary>
	/// Example: state_factor 1 and state 1 give slot 3.
	/// </summary>
	public int index {
		get {
			return state_factor + state_factor + state ;
		}
	} 
	
	/// <summary>
	/// Hides the PSD_Layer of every ws and more widget before destroying the GameObject, which
	/// Unity removes at the end of the frame.
	/// </summary>
	public void SelfDestruct ()
	{
		foreach ( var w in ws ) 
		{
		    var   sw = w.GetComponent<PSD_Layer>() ;
		    if ( sw ) sw.is_visible = false ;
		}
		foreach ( var w in more ) 
		{
		    var   sw = w.GetComponent<PSD_Layer>() ;
		    if ( sw ) sw.is_visible = false ;
		}
		
		Destroy( this.gameObject ) ;
	}
	
	/// <summary>
	/// Last value applied by SetVisible, 1 shown and 0 hidden; -1 means none yet, so the first call
	/// always applies.
	/// </summary>
	public int     ivisible = -1 ;
	
	public void SetVisible ( bool b )
	{
		int   bb = 0 ;
		if ( b == true ) bb = 1 ;
		// A repeated call with the same value returns here, so showing an already shown button
		// does not reset its state.
		if ( bb == ivisible ) return ;
		ivisible = bb ;
		
		foreach ( var w in ws ) 
		{
			w.gameObject.SetActive(b) ;
            var sw = w.GetComponent<PSD_Layer>();
            if (sw != null) 
            {
                sw.is_visible = b;
            }
			w.alpha = b ? 1 : 0;
		}
		// Showing resets to initial_state; hiding leaves state untouched.
		if ( b == true )
			State ( initial_state ) ;
	}
    public void Show()
    {
        SetVisible(true);
    }
    public void Hide()
    {
        SetVisible(false);
    }

	void Start ()
	{
	    _CachedName = name;
		// All layers are hidden first so that State(initial_state) turns only the right one back
		// on.
		state = -1 ; 
		foreach ( var w in ws ) 
		{
		    var   sw = w.GetComponent<PSD_Layer>() ;
		    if ( sw != null ) sw.is_visible = false ;
		}
		State ( initial_state ) ;
		// Simulates a release: in play mode this moves to state 0, or runs fallback when the state
		// is UNUSABLE, so an initial_state of 1 does not last past Start. In edit mode OnPress
		// returns at once.
		OnPress (false) ;

	    // The last ws entry's AnimLive becomes the source (copyOf cleared) and every other entry
	    // with an AnimLive points copyOf at it; an empty ws stops here.
	    int combineIndex = ws.Length - 1;
        if (combineIndex < 0) {
            return;
        }
	    AnimLive aOriginal = ws[combineIndex].GetComponent<AnimLive>();
	    if (aOriginal != null)
	    {
	        aOriginal.copyOf = null;
	        for (int i = 0; i < ws.Length; i++)
	        {
	            if (i == combineIndex) continue;
	            AnimLive a = ws[i].GetComponent<AnimLive>();
	            if (a)
	            {
	                a.copyOf = aOriginal;
	            }
	        }
	    }
	}
	
	void Update ()
	{
		// Reapplying every frame keeps visuals in step with outside writes to state and
		// re-evaluates the help-button rule; ExecuteInEditMode makes this run in the editor too.
		State ( state );

        // Layout reads ws[state], so -1, DISABLED or any state not below ws.Length skips it.
        if (state < 0 || state >= ws.Length)
        {
            return;
        }
        UIWidget[] all = MakeAll();
	    Vector2 v_tl = Extend_UIWidget.TopLeft(all).Value;
	    Vector2 v_br = Extend_UIWidget.BottomRight(all).Value;
	    Vector3 v_size = Extend_UIWidget.UISize(all, debug).Value;
        // When cadreOngletOff is set, its size replaces the bounds size, while the position still
        // comes from the corners.
        if (cadreOngletOff != null)
        {
            v_size = Extend_UIWidget.UISize(cadreOngletOff);
        }
        if (debug) Debug.Log(name + ".size: " + v_size);
	    BoxCollider c = SuckLess.Get<BoxCollider>(gameObject);
	    // The collider depth is fixed at 100; each field is written only when it differs.
	    if (v_size != c.size)  c.size   = new Vector3(v_size.x, v_size.y, 100f);
		if (c.center != Vector3.zero ) c.center = Vector3.zero;
	    // Centres the object on the midpoint of the corners: (0,40) and (100,0) give (50,20), with
	    // z 0.
	    Vector3 v_zer = 0.5f * (v_tl + v_br);
		if ( transform.localPosition != v_zer ) transform.localPosition = v_zer;
	    Vector3 v_one = Vector3.one;
		if ( transform.localScale != v_one ) transform.localScale = v_one;

        // Runs after State, which has just set ws[1].alpha to 0 or 1, so this value wins for the
        // frame. blink swings between 0 and 1 with a period of about 3.14 s; at Time.time 0 the
        // alpha is 0.5. Needs at least two ws entries.
        if (clignotte)
        {
            float blink = 0.5f * (1f + Mathf.Sin(Time.time * 2f));
            ws[1].alpha = 1 - blink;
            SuckLess.Get<PSD_Layer>(ws[1].gameObject).ignore_alpha = true;
        }

    }
    public bool clignotte;

    private UIWidget[] _all;
    /// <summary>
    /// Fills one reused buffer with ws[state] followed by every more entry; it is reallocated only
    /// when more.Length changes, so the returned array is overwritten on the next call.
    /// </summary>
    private UIWidget[] MakeAll()
    {
        int count = 1 + more.Length;
        UIWidget mainW = ws[state];
        if (_all == null || _all.Length != count)
        {
            _all = new UIWidget[count];
        }
        _all[0] = mainW;
        for (int i = 0; i < more.Length; i++)
        {
            _all[1 + i] = more[i];
        }
        return _all;
    }

    public UITexture cadre;
    public UITexture cadreOnglet;
    public UITexture cadreOngletOff;
	string  _CachedName ;


    /// <summary>
    /// lbl_color, lbl_pressed and lbl_inactv are picked by state 0, 1 and 2 in State.
    /// </summary>
    public Color lbl_color = new Color(162f/255f, 215f/255f, 251f/255f, 1f);
    public Color lbl_pressed = new Color(255f/255f, 191f/255f, 46f/255f, 1f);
    /// <summary>
    /// The locked (inactive) caption colour: grey, 100 of 255.
    /// </summary>
    public Color lbl_inactv = new Color(100f/255f, 100f/255f, 100f/255f, 1f);

    /// <summary>
    /// Outline and frame colours for the lbl_easy, lbl_medium and lbl_hard labels, in the same
    /// 0/1/2 order.
    /// </summary>
    public Color lbl_outlineColor = new Color(1f, 1f, 1f, 1f);
    public Color lbl_outlinePressed = new Color(1f, 1f, 1f, 1f);
    public Color lbl_outlineInactiv = new Color(1f, 1f, 1f, 1f);

    public Color lbl_cadreColor = new Color(1f, 1f, 1f, 1f);
    public Color lbl_cadrePressed = new Color(1f, 1f, 1f, 1f);
    public Color lbl_cadreInactiv = new Color(1f, 1f, 1f, 1f);

    /// <summary>
    /// NGUI sends true on press and false on release; Start also calls this with false. Presses are
    /// dropped when autoSwitch is off, but releases still pass. Magic.I.pressing is updated before
    /// the one-second guard after D.quittingTime, so it follows presses even when the state is left
    /// alone.
    /// </summary>
    void OnPress(bool p)
    {
        if (!Application.isPlaying) return;
        if ((p) && !(autoSwitch)) return;
		Magic.I.pressing = p;
		if (Time.time - D.quittingTime < 1.0f)
		    return;

        if (state == S.UNUSABLE)
        {
            // locked
            if (p) SoundEventManager.I.Play(SoundsList.I.sfx_menu_wrong);
            // fallback runs on both press and release of a locked button, the wrong sound only on
            // press.
            this.fallback();
            return;
        }

        // Pressed shows state 1, released state 0.
        State(p ? 1 : 0);
    }

	void State (int i)
    {
		// The help button is special: S.DISABLED matches none of its slots, so it hides while the
		// tutorial condition holds. Which condition applies depends on the "helpers" setting.
		if ( _CachedName == "BTN Help" )  {
			// Without Pref.I or HUD.I the gate is skipped. With helpers 0 (default 2) the button
			// shows only while tuto is on and nb_found is at least 2. Otherwise it hides while
			// tuto is on and nb_found is below 2; for example, helpers 2, tuto on and nb_found 1
			// give DISABLED.
			if (( Pref.I == null ) || ( HUD.I == null ) ) {
				state = i ;
			} else if ( Memory.Get("helpers",2).Value == 0 ) {
				state = ( Memory.Get("tuto",true).Value ) && ( HUD.I.nb_found >= 2 ) ? i : S.DISABLED ;
			} else {
				state = ( Memory.Get("tuto",true).Value ) && ( HUD.I.nb_found < 2 ) ? S.DISABLED : i ;
			}
		} else {
			state = i ;
		}
		
	    // With a single widget, state must be 0, 1 or 2 to index the three-entry colour arrays.
	    if (ws.Length == 1)
        {
            var label = ws[0].gameObject.GetComponent<UILabel>();
	        // A colorButton without a label tints its UISprite and/or UITexture and stops; a
	        // widget with neither a label nor colorButton is left untouched.
	        if (!label && colorButton)
	        { 
				var colors = new[]{lbl_color, lbl_pressed, lbl_inactv};
                var uisprite = ws[0].gameObject.GetComponent<UISprite>();
	            if (uisprite)
	            {
	                uisprite.color = colors[state];
	            }
                var sprite = ws[0].gameObject.GetComponent<UITexture>();
                if (sprite)
                {
                    sprite.color = colors[state];
                }
                SuckLess.Get<PSD_Layer>(ws[0].gameObject).is_visible = true;
                return;
            }
	        
            if (label == null) return ;
            SuckLess.Get<PSD_Layer>(ws[0].gameObject).is_visible = true;
            
            // custom
	        if (Application.loadedLevelName != "Main")
	        { 
				if ( ( ws[0].name == "lbl_easy" ) || ( ws[0].name == "lbl_medium" ) || ( ws[0].name == "lbl_hard" ) ) {
	                var colors = new[]{lbl_outlineColor, lbl_outlinePressed, lbl_outlineInactiv};
	                label.effectColor = colors[state];
	                var cadreColors = new[] { lbl_cadreColor, lbl_cadrePressed, lbl_cadreInactiv };
	                cadre.color = cadreOnglet.color = cadreColors[state];
				    // These per-state branches override the line above. Off turns cadre and
				    // cadreOnglet inactive-coloured and cadreOngletOff the base colour. On uses
				    // the pressed colour and greys cadreOngletOff. Locked greys all three.
				    if (state == 0) // off
	                {
	                    cadre.color = cadreColors[2];
	                    cadreOngletOff.color = cadreColors[0];
                        cadreOnglet.color = cadreColors[2];
	                }
	                else if (state == 1) // on
	                {
	                    cadre.color = cadreColors[1];
	                    cadreOngletOff.color = cadreColors[2];
                        cadreOnglet.color = cadreColors[1];
	                }
                    else if (state == 2)  // locked off
                    {

                        cadre.color = cadreColors[2];
                        cadreOngletOff.color = cadreColors[2];
                        cadreOnglet.color = cadreColors[2];
                    }
				}
			}
			
			var lblColors = new[]{lbl_color, lbl_pressed, lbl_inactv};
		    label.color = lblColors[state];
		} else
		{
	        // Multi-widget case: only the ws entry at index is shown with alpha 1, the others get
	        // alpha 0, and null entries are skipped.
	        int     istate = index;
	        for ( int n = 0; n < ws.Length; ++n )
		    {
		        var w = ws[n];
                if (w == null)
                    continue;
		        var ws_l = w.GetComponent<PSD_Layer>() ;
                if (ws_l != null)
                {
                    ws_l.is_visible = (istate == n);
                    if (doSameThings != null && doSameThings.Length > 0 && n < doSameThings.Length
                        && doSameThings[n] && doSameThings[n].GetComponent<PSD_Layer>())
                    {
                        doSameThings[n].GetComponent<PSD_Layer>().is_visible = ws_l.is_visible;
                    }
                }
		        var newAlpha = (istate == n) ? 1 : 0;
		        if (ws[n].alpha != newAlpha) ws[n].alpha = newAlpha;
		    }
		    foreach ( UIWidget w in more ) {
		        var w_tx = w.GetComponent<UILabel>();
	            if (w_tx != null)
	            {
	                // State 0 gives lbl_color, 1 gives lbl_pressed, and any other value, -1 and
	                // DISABLED included, gives lbl_inactv.
	                w_tx.color = (state == 0) ? lbl_color : ((state == 1) ? lbl_pressed : lbl_inactv);
	            }
	        }
			if ( checkbox.Length > 0 )
			{
				checkbox [ 0 ].is_visible = ( isActive ) ;
				if ( checkbox.Length > 1 )
					checkbox [ 1 ].is_visible = ( !isActive ) ;
			}
            if (modeIcn != null)
            {
                // The mode icon hides only while the button is UNUSABLE.
                modeIcn.is_visible = state != S.UNUSABLE;
            }
		}
	}
}

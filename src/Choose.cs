/*
 * Keeps one ButtonSprite among choices in state 1. It restores and saves the chosen index through
 * Memory under this object's name, and raises OnSelect when a different choice is clicked.
 */
using System;
using UnityEngine;

public class Choose : MonoBehaviour {

    public event Action<int> OnSelect;
    Persistant_int  last_selection ;
	public int   selection ;
	public ButtonSprite[]  choices;
    public AnimLive animPlay;

	void Start() {

	    // The saved index (default 0) must be a valid index into choices.
	    last_selection = Memory.Get(name, 0);
	    selection = last_selection.Value;
		foreach ( ButtonSprite g in choices ) {
	        var   o = g ;
			o.gameObject.OnClick().NoSound().Run += delegate { Select(o); } ;
		}
		Select ( choices[selection] );
	}
	
	public void Select ( ButtonSprite g ) 
	{
		int   n = 0 ;
		int   i = 0 ;
		foreach (ButtonSprite h in choices) {
			// Locked choices stay locked; the other unselected choices are released.
			if ((g != h) && (h.state != ButtonSprite.S.UNUSABLE)) {
				h.state = ButtonSprite.S.INACTIVE;
			}
			if (h == g) {
				n = i;
			}
			++i;
		}
	    if (animPlay != null)
	    {
		    animPlay.GoBigBump();
		}
        // Re-selecting the current choice stops here, after the others are released and the bump
        // plays, so there is no click sound or OnSelect.
        if (selection == n)
        {
            return;
        }

	    Extend_Sound.P(MakeSound.I.sfx_menu_click);
	    g.state = 1 ;
	    selection = n ;
		if (OnSelect != null) OnSelect ( n ) ;
		
	}
	
	void Update ()
	{
		// Saves every frame and restores state 1 on the selected button after a release has set it
		// to 0.
		last_selection.Value = selection ;
	    if (!choices.Contains(selection))
	        return;
	    var c = choices[selection] ;
		if (( c != null ) && (c.state != 1)) c.state = 1 ;
	}
}

using UnityEngine;
using System.Collections;

// Used for animating menu buttons
// Also provides a method for popups (via coroutine)
public class AnimLive : MonoBehaviour
{
	public bool inverseCopy 				= false;
	public AnimLive copyOf = null;

	// Basic variables
	public float speed		= 1.0f;
	public float amplitude = 10.0f;
	public Vector2 offset = Vector2.zero; 
	public float startingAppear = -1;	// Start when calling Appear()
	public float appear = 1.0f;				// Can stay invisible

	#region Coroutine curves
	[Header("Bump")]
	public AnimationCurve curveBump = AnimationCurve.Linear(0,0,1,1);
	public AnimationCurve curveRot = AnimationCurve.Linear(0,0,1,1);

	public Vector3 fromS = Vector3.one;
	public Vector3 toS = new Vector3(1.5f, 1.5f, 1.5f);

	public Vector3 fromR = Vector3.zero;
	public Vector3 toR = new Vector3(0f, 0f, 5f);

	public float timeBump = 0.5f;
	#endregion

	// The animation object used by this script
	private PSD_Layer 	me;
	
	private float 	x;
	private float 	y;

	private float 	start;

	public float 		bump;

	// READ ONLY
	public float		elapsed;
	public float		factor;
	public float		bump_factor;
	public float 		f;
	public float 		g;
	public bool 		animeMe = false; // if you want to use elapsed, g and f without actually using PSD_Layer (to use them in your own code)

	private IEnumerator anim; // for background animations

	// After this call, you must see the object (used at Game start to display all items
	public void Appear(float delay = 0)
	{
		startingAppear = Time.time + delay;
	}

	void Start()
	{
		// Random phase of up to pi seconds keeps several buttons from swaying in sync.
		start = Time.time - Mathf.PI * Random.value;	// start the animation at a random point

		me = gameObject.GetComponent<PSD_Layer>();
		if (me == null)
			return;

		// the default X, Y position come from the PSD layer
		x = me.x;
		y = me.y;
	}

	void Update ()
	{
		// important: DO NOT animate automatically is our routine is playing
        if (anim != null)
            return;

        // Without a PSD_Layer, the sway values are computed only when animeMe asks for them.
        if (!me && !animeMe)
            return;

		if (copyOf == null)
		{
			#region my own parameters
			elapsed = (Time.time - start);
			elapsed *= speed;

			factor = amplitude / 100.0f * Mathf.Sin(elapsed);
			// Ranges 0 to 1 before scaling by bump, so bump is the peak extra scale.
			bump_factor = 0.5f + (0.5f * Mathf.Sin(0.3f * elapsed) * Mathf.Sin(elapsed));
			bump_factor *= bump;
			
			// Two sines with the 1.618 ratio never line up exactly, so the wander does not visibly
			// repeat.
			f = amplitude / 100.0f * Mathf.Sin(elapsed) + amplitude / 150.0f * Mathf.Sin(1.618f * elapsed);
			g = amplitude / 100.0f * Mathf.Sin(0.618f * elapsed) + amplitude / 150.0f * Mathf.Sin(elapsed);
			
			float t;
			if (startingAppear > 0)
			{
				t = Time.time - startingAppear;		// t from 0 to 1 in 1 sec
				t = Mathf.Max(t, 0);
                t = Mathf.Min(t, 1);
				float u = t*t;
				// Overshoots before settling: at t = 0.5 appear is about 0.97, peaks near 1.10
				// around t = 0.77, and ends at exactly 1 at t = 1.
				appear = 2.875f * t - 1.875f * u;			// appear is not linear
			}
			else
				appear = 1;
			#endregion
		}
		else
		{
			#region copy from parent
			elapsed			= copyOf.elapsed;
			factor 			= copyOf.factor;
			bump_factor 	= copyOf.bump_factor;
			f 				= copyOf.f;
			g 				= copyOf.g;

			if (inverseCopy)
			{
				// Mirrors the horizontal sway of the parent so paired buttons move in opposite
				// directions.
				f = -f;
			}
			offset			= copyOf.offset;
			appear 			= copyOf.appear;
            #endregion
        }
		
		#region update display of PSD object
		if (me != null)
        	me.transform.localScale = appear *
            new Vector3(bump_factor + 1 + factor / 1.0f, bump_factor + 1 - factor / 1.0f, 1.0f); // local scale
		else
			transform.localScale = appear * // Bump also works for any mesh... (but you must also use bump/1 for y scale...)
				new Vector3(bump_factor + 1 + factor / 1.0f, bump_factor + 1 - factor / 1.0f, 1.0f); // local scale

		// Alpha is touched only while appearing, so a sprite faded elsewhere keeps its alpha once
		// appear is 1.
		if (appear != 1)
		{												 
			UISprite s = gameObject.GetComponent<UISprite>();				// fade the image if we are not visible yet (also fake fade)
			if (s)
			{
				s.alpha = appear;
			}
		}

		// only for PSD buttons: apply position offset
		if (me != null)
		{
			me.x = x + f * offset.x;
			me.y = y + g * offset.y;					// update y position	
		}
        #endregion

    }

	#region bump
	// Animate bump for popups (GetBonus, Oyabun Found, etc...)

	public void GoBigBump()
	{
        // Resets scale before restarting so the new bump starts from 1, not from a half-grown
        // size.
        if (anim != null)
        {
            StopCoroutine(anim);
            transform.localScale = Vector3.one;
            anim = null;
        }
		StartCoroutine(anim = BigBump());
	}

	// Check curve elements in editor before starting
	IEnumerator BigBump()
	{
		// Starts from the current scale; Update does not animate while anim is set, so this value
		// holds during the bump.
		fromS = transform.localScale;
		float 		lerp = 0;
        float timeAnim = .5f;
		while (lerp < 1)
		{
			// The duration is fixed at 0.5 s here; timeBump is not read.
			lerp += 1f / timeAnim * Time.deltaTime;			// from 0 to 1 in timeAnim seconds
			
			transform.localScale = fromS + (toS - fromS) * curveBump.Evaluate(lerp);
			transform.localRotation = Quaternion.Euler(fromR + (toR - fromR) * curveRot.Evaluate(lerp));
			
			// lerp can exceed 1 on the last frame, so the curves are evaluated slightly past their
			// end.
			yield return 0;
		}
		
		anim = null;
		}
	#endregion
}

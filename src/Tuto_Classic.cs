/*
 * Shows a pulsing hand pointer and highlight over one difference the player has not found yet, as
 * a tutorial hint. Update hides everything outside the in-game state, when the tutorial preference
 * is off, during a popup or after nbMaxHelp hints. Otherwise it waits _firstDelay seconds, lets
 * Init pick a target, and counts a hint each time the shown target gets found. While the hint is
 * hidden, delay grows. After maxDelay seconds without a new find, toFind is cleared so Init picks
 * again.
 */
using UnityEngine;

public class Tuto_Classic : MonoBehaviour {

	public bool shouldStart = false;
	public bool running = false;

	public GameObject pointer;

	public GameObject toFind;
	public GameObject found;

	public Vector3 target;

	Vector3 initTweenTo;

	private float _firstDelay = 1f;
	private float maxDelay = 5f;
	private float nbMaxHelp = 2f;

	public Transform HandTargetMove;

	public AnimLive[] btns_Hint;
	public ButtonSprite btn_Hint;

	// Use this for initialization
	void Start () {
		initTweenTo = HandTargetMove.localPosition;
		sprite = 	pointer.GetComponent<GUI_Texture>();
		Hide();
	}

	private void Init()
	{
		// Searches only on the first run or after toFind was cleared. The loop keeps the first
		// target not yet found, or the last one if all are found.
		if(running && toFind != null) return;
		running = true;
		toFind = null;

		Vector3 result = Vector3.zero;
		Vector3 scale = SuckLess.Get<UIPanel>(SuckLess.Get(InGame.I.gameObject,"Camera"),"Panel").transform.lossyScale;
		Vector3 off = InGame.I.transform.position + new Vector3(scale.x*PSD_UI.width/2f, scale.y*PSD_UI.height/2f, 1);
		
		
		foreach(GameObject subTarget in InGame.I.toFind) 
		{
			Differences.Bloc area = InGame.I.lWindow.rects[int.Parse(subTarget.name)-1];
			// Half the scaled size is added to the object's position with height negated, so a 40
			// by 20 bloc at scale 1 moves the point by (20, -10).
			Vector2 size = new Vector2(area._W,-area._H);
			
			size.Scale(subTarget.transform.lossyScale);		
			Vector3 center = subTarget.transform.position;
			center += (Vector3)(0.5f*size);

			result = center;
			toFind = subTarget;
			if(!InGame.I.found_targets.Contains(toFind)) break;
		}
		
		target = result;
		SuckLess.Get<UISprite>(found).alpha = 0;
		sprite.Alpha = 0;
	}

	public bool Found()
	{
		foreach(var t in InGame.I.found_targets)
		{
			if(t==toFind) 
			{
				return true;
			}
		}
		return false;
	}

	public void Hide()
	{
		sprite.Alpha = 0;
		SuckLess.Get<UISprite>(found).alpha = 0;
		isHide = true;
	}

	public GUI_Texture sprite;
	float delay = 0;
	float firstDelay = 0;
	float nbHelp = 0;
	bool isHide = false;
	private int nbFound;

	// Update is called once per frame
	void Update () {

		if(Automata.I.current != Main.ingame || !Pref.I.Tuto.Value || (Pref.I.Tuto.Value && nbHelp >=nbMaxHelp) || Automata.I.popup != null)
		{
			Hide ();
			if(!Pref.I.Tuto.Value)
			{
				if(btns_Hint.Length>0 && btns_Hint[0].enabled)
				{
					foreach(AnimLive a in btns_Hint)
					{
						a.enabled = false;
					}
				}
			}
			return;
		}

		if(Pref.I.Tuto.Value && isHide)
		{
			delay += Time.deltaTime;
			if(delay>=maxDelay) 
			{
				toFind = null;
			}
			// Any change in the found plus cheated count restarts the wait, so the hint returns
			// only after maxDelay seconds without progress.
			if (nbFound != HUD.I.nb_found + HUD.I.nb_cheated) {
				delay = 0f;
				nbFound = HUD.I.nb_found + HUD.I.nb_cheated ;
			}
		}

		// When exactly nbMaxHelp differences are found, the hint button turns inactive and its
		// animations start. This happens once, since the test needs them disabled.
		if (HUD.I.nb_found == nbMaxHelp && btns_Hint.Length>0 && !btns_Hint[0].enabled) {
			btn_Hint.state = ButtonSprite.S.INACTIVE;
			btn_Hint.state_factor = 2;
			foreach(AnimLive a in btns_Hint)
			{
				a.enabled = true;
			}
		}
		else if(HUD.I.nb_found < nbMaxHelp)
		{
			btn_Hint.state = ButtonSprite.S.DISABLED;
		}


		firstDelay += Time.deltaTime;
		if(firstDelay < _firstDelay) return;

		Init();
		
		if(Found()) 
		{
			if(!isHide)
			{
				delay = 0f;
				nbFound = HUD.I.nb_found + HUD.I.nb_cheated ;
				nbHelp++;
			}

			if(!isHide)Hide();
			return;
		}
		else
		{
			isHide = false;
	
		}

		pointer.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		
		// pulse swings between 0 and 1, so alpha runs from 0.5 to 1 and the highlight scale 2 -
		// (0.4 pulse + 0.2) runs from 1.8 down to 1.4.
		float pulse = 0.5f * (1+Mathf.Sin(Time.time*1.5f)) ;
		float alpha = sprite.Alpha = (1-0.5f*pulse) ;
		
		Vector3 scale = pointer.transform.localScale;
		scale.x *= sprite.InnerWidth;
		scale.y *= sprite.InnerHeight;

		// The tween endpoints are reset only when the highlight has moved. The end point is
		// HandTargetMove's starting offset added to the highlight's position.
		if(pointer.GetComponent<TweenPosition>().from != found.transform.localPosition)
		{
			Vector3 to = new Vector3();
			to.x = initTweenTo.x +found.transform.localPosition.x;
			to.y = initTweenTo.y + found.transform.localPosition.y;
			to.z = initTweenTo.z;

			Vector3 from = found.transform.localPosition;
			from.z = initTweenTo.z;

			HandTargetMove.localPosition = to;
			pointer.GetComponent<TweenPosition>().from = from;
			pointer.GetComponent<TweenPosition>().to = to;
		}

		
		float factor = 0.4f;
		pulse = factor*pulse + 0.2f;
		found.transform.localScale = new Vector3(1f,1f,1);
		found.transform.position = target;
		SuckLess.Get<UISprite>(found).alpha = alpha;
		found.transform.localScale = new Vector3(2-pulse,2-pulse,1);
	}
}

/*
 * Runs one spot-the-difference round: it picks a picture, frames both panels on the same zoomed
 * region, chooses difference spots that fit inside that region and reveals each on one side, then
 * turns taps into found or error feedback until every spot is found or time runs out. The instance
 * registers itself in Awake as the static `I`, which other classes and the static DistanceWith
 * use. NewGame and ContinueGame pass a level-building coroutine to MakeGame, which runs MakeLevel
 * to fill toFind and the panel slide endpoints that MakeAnim later uses. Clicked, Help and Found
 * append to found_targets, and Won fires once that count reaches nb. The won, timeover and
 * transition flags gate input and the end-of-round paths.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class InGame : Stage {
	public GameObject prefab_found;
	public GameObject prefab_found2;
	public GameObject prefab_error;
	
	Camera cam;
	public List<GameObject> found_targets;
	public List<GameObject> toFind;
	
	/// <summary>
	/// target_nb is the requested number of differences; nb is the number MakeLevel actually uses,
	/// capped by how many spots fit in the framed region.
	/// </summary>
	public int target_nb = 6;
	public int nb = 6;
	
	public PSD_Import lpsd;
	public PSD_Import rpsd;
	
	public Differences lWindow;
	public Differences rWindow;
	
	/// <summary>
	/// Slide endpoints for both panels, set at the end of MakeLevel; MakeAnim moves from From to
	/// To, or the reverse when swapping.
	/// </summary>
	Vector3 ltFrom;
	Vector3 ltTo;
	Vector3 rtFrom;
	Vector3 rtTo;
	public bool firstLaunch = true;
	
	public float zoom_x = 1.7f;
	
	public GameObject FX;
	
	public Mode mode;
	
	public bool canShowDoubleCoins = true;

	public Picture current_level;

	/// <summary>
	/// Singleton reference assigned in Awake; a second instance destroys itself there.
	/// </summary>
	private static InGame instance = null;
	public static InGame I {
		get {
			return instance;
		}
	}

	[Header("UnityAds")]
	public bool alreadyUsedExtraTime = false;
	[Header("Popups")]
	public BTN_popupUnityAds videoRewards_Retry;

	public FinishGame gameFinished;

	#region NewGame
	/// <summary>
	/// The current mode gets NewGame first; on a first game it is then replaced by a fresh classic
	/// mode, also stored in DDOL_Mode, before the level is built.
	/// </summary>
	public void NewGame(){
		mode.NewGame();
		if(MagmaMenu.I.first_game.Value)
			mode = DDOL_Mode.Instance.mode = new Mode_Classic();
		MakeGame(Do_NewGame());
	}

	/// <summary>
	/// Unlike NewGame, this reinitialises the HUD and builds a level without restarting the HUD
	/// timer.
	/// </summary>
	public void ContinueGame() {
		mode.ContinueGame();
		HUD.I.Init();
		MakeGame(MakeLevel());
	}
	
	/// <summary>
	/// The timer restarts only after MakeLevel has fully completed.
	/// </summary>
	IEnumerator Do_NewGame(){
		yield return StartCoroutine(MakeLevel());
		HUD.I.RestartTimer();
	}
	
	float previous_creation = 0f;
	/// <summary>
	/// The per-round flags are reset before the debounce check, so even a rejected call clears
	/// them. Calls less than one second after the last accepted one are dropped, e.g. a call at
	/// Time.time 10.4 after one at 10.0 does nothing.
	/// </summary>
	void MakeGame(IEnumerator c){
		alreadyUsedExtraTime = false;
		canShowDoubleCoins = true;
		float t = Time.time;
		if(t-previous_creation < 1f){
			return;
		}
		previous_creation = t;
		won = timeover = false;
		StartCoroutine(c);
		// On the very first launch the stage and HUD are not shown here.
		if(! firstLaunch){
			Automata.I.Show(I);
			Automata.I.SetState(HUD.I.gameObject, true);
		}
	}
	
	/// <summary>
	/// While firstLaunch is still set and Automata is in the in-game or menu state, entering does
	/// nothing; the slide-in replays only if a level is already built.
	/// </summary>
	public override void OnEnter(){
		if(firstLaunch && (Automata.I.isIG || Automata.I.isMenu)){
			return;
		}
		if(levelReady){
			MakeAnim(false);
		}
		Automata.I.SetState(HUD.I.gameObject, true);
		HUD.I.OnEnter();
		base.OnEnter();
	}
	
	public bool debug_count_differences;
	
	public PlayerPreference musicPlayed;
	
	/// <summary>
	/// Started by MakeAnim after a slide-in; resumes the HUD timer 0.1 s later.
	/// </summary>
	public IEnumerator RestartHUDTimer(){
		yield return new WaitForSeconds(0.1f);
		HUD.I.timer.Continue();
	}
	
	public override void OnLeave(){
		Automata.I.SetState(HUD.I.gameObject, false);
		HUD.I.OnLeave();
		base.OnLeave();
	}
	#endregion
	
	#region MainFlow 
	void Awake(){
		if(instance && instance != this){
			Destroy(this);
			Destroy(gameObject);
			return;
		}
		instance = this;
	}
	/// <summary>
	/// Defaults to a classic mode; only in the in-game state does it copy target count, mode and
	/// zoom from DDOL_Mode, stop the home animation and start a game.
	/// </summary>
	void Start() {
		mode = new Mode_Classic();
		if(Automata.I.isIG){
			target_nb = DDOL_Mode.Instance.target_nb;
			mode = DDOL_Mode.Instance.mode;
			zoom_x = DDOL_Mode.Instance.zoom_x;
			if(DDOL_Background.Instance.s_homeAnim.isPlaying()) {
				if(DDOL_Background.Instance.homeAnim.Length>0) {
					foreach(GameObject gv in DDOL_Background.Instance.homeAnim) {
						gv.SetActive(false);
					}
				}
				DDOL_Background.Instance.s_homeAnim.Stop();
			}
			NewGame();
		}
	}
	#endregion
	
	#region Render
	/// <summary>
	/// Destroys every direct child except one named "Contents"; Destroy is deferred, so the
	/// children still exist until the frame ends.
	/// </summary>
	void DeleteAll(GameObject g){
		foreach(Transform c in g.transform){
			if(c.name != "Contents")
				Destroy(c.gameObject);
		}
	}
	private float last_error;
	public bool cheat_won;
	public bool won;
	public bool timeover;
	public bool transition;
	private bool levelReady = false;
	/// <summary>
	/// Origin of the previous level's framing, kept across levels so the next one differs; starting
	/// at -1000 lets the first pick pass the distance test.
	/// </summary>
	private float prev_top_x = -1000f;
	private float prev_top_y = -1000f;

	/// <summary>
	/// Panels are moved far off-screen and deactivated while the level is built, then placed and
	/// activated at the end.
	/// </summary>
	IEnumerator MakeLevel() {
		lWindow.transform.position = new Vector3(-99999, -99999, -99999);
		rWindow.transform.position = new Vector3(-99999, -99999, -99999);
		lWindow.Activate(false);
		rWindow.Activate(false);
		levelReady = false;
		int tentative = 0;
		retry:
		tentative++;
		found_targets = new List<GameObject>();
		toFind = new List<GameObject>();
		cam = SuckLess.Get<Camera>(gameObject, "Camera");
		DeleteAll(lWindow.gameObject);
		DeleteAll(rWindow.gameObject);

		// In debug counting mode each pass forces picture index tentative % Count, records which
		// spots fit via HasDifference, and jumps back to retry, cycling through all pictures
		// without starting a round.
		if(debug_count_differences){
			Pictures.hack_force_level = tentative % Pictures.Count;
		}
		Picture lvl = Pictures.RandomLevel();
		// The tutorial always uses the first picture at zoom 2.0.
		if (Pref.I.Tuto.Value) {
			lvl = Pictures.Items [0];
			DDOL_Mode.Instance.zoom_x = 2.0f;
		}
		// The music counter advances per level and wraps past 6 back to 1, e.g. 6 becomes 7 and
		// then 1; on a wrap every entry of Automata.I.musics is set to 1.
		int maxMusic = 6;
		musicPlayed.val ++;
		if(musicPlayed.val>maxMusic) {
			musicPlayed.val = 1; 
			for(int i=0; i<Automata.I.musics.Length; i++) {
				Automata.I.musics[i] = musicPlayed.val;
			}
		}
		Automata.I.currentMusicID = musicPlayed.val;
		Automata.I.PlayMusic(musicPlayed.val); 
		current_level = lvl;
		lWindow.mainCam	= cam;
		rWindow.mainCam = cam;
		lWindow.atlas = lvl.atlas;
		rWindow.atlas = lvl.atlas;
		lWindow.source = lvl.background;
		rWindow.source = lvl.background;
		lWindow.info = lvl.info;
		rWindow.info = lvl.info;
		lWindow.ClearVisibility();
		rWindow.ClearVisibility();
		lWindow.Apply();
		rWindow.Apply();
		// Waits 0.1 s after the first Apply before the layout below reads the windows' image
		// sizes.
		yield return new WaitForSeconds(0.1f); 
		// Each panel is half the PSD_UI width minus 1, below a band of HUD height plus 35; the
		// right panel is aligned to the right edge.
		float top = HUD.I.height + 35;
		float h0 = PSD_UI.height-top;
		float w0 = PSD_UI.width / 2f - 1f;
		float x1 = 0;
		float x2 = PSD_UI.width - w0;
		float y1 = -top;
		float y2 = -top;
		
		float width = w0;
		float height = h0;
		float border = 10f;
		
		zoom_x = DDOL_Mode.Instance.zoom_x;
		// Example: width 500, height 400, zoom_x 2 gives zoom_y 2.5, room_x 250 and room_y 160.
		float zoom_y = zoom_x * width / height;
		float room_y = height / zoom_y;
		float room_x = width / zoom_x;

		int grid_size = 2;
		int stop_reflex = 0; float top_x; float top_y; float prev_dst;
		// Outside the tutorial the origin snaps to one of grid_size + 1 = 3 positions per axis,
		// e.g. top_x in {0, 125, 250} for width 500 and room_x 250. It is redrawn while within 10
		// units of the previous origin (squared distance under 100).
		do {
			if(Pref.I.Tuto.Value) {
				top_x = (lWindow.ImageWidth - lWindow.ImageWidth/zoom_x - 50)/(lWindow.ImageWidth/(width*zoom_x))/zoom_x;
				top_y = (lWindow.ImageHeight - lWindow.ImageHeight/zoom_y - 300)/(lWindow.ImageHeight/(height*zoom_y))/zoom_y;
			}
			else {
				top_x = (width - room_x) / grid_size * Random.Range(0, grid_size + 1);
				top_y = (height - room_y) / grid_size * Random.Range(0, grid_size + 1);
			}
			// After 10 redraws the 11th pick is kept without a distance check, so the loop always
			// ends, including in the tutorial, where the pick never changes.
			stop_reflex++;
			if(stop_reflex>10)
				break;
			float dx = top_x - prev_top_x;
			float dy = top_y - prev_top_y;
			prev_dst = dx*dx+dy*dy;
		}while(prev_dst<100);
		prev_top_x = top_x;
		prev_top_y = top_y;
		float max_y = top_y + room_y;
		float max_x = top_x + room_x;
		
		max_y -= border;
		max_x -= border;

		float margin = 5;
		
		// The origin is converted into zoomed control space before being mapped to image pixels.
		top_x *= zoom_x;
		top_y *= zoom_y;
		lWindow.CtrlEnabled = lWindow.MoveContainer = true;
		lWindow.CtrlWidth = width;
		lWindow.CtrlHeight = height;
		lWindow.CtrlLeft = x1;
		lWindow.CtrlTop = y1;
		rWindow.CtrlEnabled = rWindow.MoveContainer = true;
		rWindow.CtrlWidth = width;
		rWindow.CtrlHeight = height ;
		rWindow.CtrlLeft = x2;
		rWindow.CtrlTop = y2;
		
		lWindow.Apply();
		rWindow.Apply();
		
		float minPsdScaleX = 1.0f;
		float coefX = zoom_x / minPsdScaleX;
		
		float minPsdScaleY = 1.0f;
		float coefY = zoom_y / minPsdScaleY;
		
		// Ratios map zoomed control units to image pixels. Example: ImageWidth 2000, CtrlWidth
		// 500, coefX 2 gives ratioX 2; top_x 250 yields WindowLeft 500 and WindowRight (250 + 500)
		// * 2 = 1500.
		float ratioX = lWindow.ImageWidth / (lWindow.CtrlWidth * coefX);
		float ratioY = lWindow.ImageHeight / (lWindow.CtrlHeight * coefY);
		
		lWindow.WindowTop	= Mathf.RoundToInt(top_y*ratioY);
		lWindow.WindowLeft	= Mathf.RoundToInt(top_x*ratioX);
		lWindow.WindowBottom = Mathf.RoundToInt((top_y+lWindow.CtrlHeight)*ratioY);
		lWindow.WindowRight = Mathf.RoundToInt((top_x+lWindow.CtrlWidth)*ratioX);
		
		rWindow.WindowTop	= Mathf.RoundToInt(top_y*ratioY);
		rWindow.WindowLeft	= Mathf.RoundToInt(top_x*ratioX);
		rWindow.WindowBottom = Mathf.RoundToInt((top_y+rWindow.CtrlHeight)*ratioY);
		rWindow.WindowRight = Mathf.RoundToInt((top_x+rWindow.CtrlWidth)*ratioX);
		
		// The tutorial uses a fixed set of four spot indices instead of the region test.
		List<int> possibleTargets = new List<int>();
		
		if(Pref.I.Tuto.Value) {
			possibleTargets.Add(5);
			possibleTargets.Add(6);
			possibleTargets.Add(12);
			possibleTargets.Add(19);
		}
		else {
			// A spot is kept only if its rect, padded by margin 5, lies inside the window. Rect Y
			// runs with top at _Y and bottom at _Y - _H, so window top and bottom are flipped
			// through ImageHeight before comparing.
			for (int i=0; i<lWindow.rects.Length; i++) {
				float sleft = lWindow.rects [i]._X;
				float sright = lWindow.rects [i]._X + lWindow.rects [i]._W;
				float stop = lWindow.rects [i]._Y;
				float sbot = lWindow.rects [i]._Y - lWindow.rects [i]._H;
				bool diffIn = (sleft - margin >= lWindow.WindowLeft && sright + margin <= lWindow.WindowRight &&
				               sbot - margin >= lWindow.ImageHeight - lWindow.WindowBottom && stop + margin <= lWindow.ImageHeight - lWindow.WindowTop);
				if (diffIn) {
					possibleTargets.Add (i);
				}
			}
			
		}

		// After the shuffle, the first nb entries form a random subset.
		Utils.shuffle(possibleTargets);
		
		// nb = min(N, target_nb): 9 candidates with target 6 gives 6, while 4 candidates gives 4.
		int N = possibleTargets.Count;
		nb = N < target_nb ? N : target_nb;
		if(debug_count_differences)
			nb = N;
		if(debug_count_differences)
		for (int i=0; i<nb; i++) {
			HasDifference(lvl.index, lWindow.rects[possibleTargets[i]]._Name);

		}
		yield return null; // next frame
		if(debug_count_differences)
			goto retry;
		
		// Each chosen difference is revealed on exactly one side, picked by a coin flip.
		for (int i=0; i<nb; i++) {
			if (Random.value > 0.5f) {
				rWindow.Visibility [possibleTargets [i]] = true;
			} else {
				lWindow.Visibility [possibleTargets [i]] = true;
			}
		}
		
		// Each panel's click is routed to Clicked with that panel's object, which Clicked uses to
		// tell the side.
		lpsd.gameObject.OnClick().Clear().NoSound().NoTrack().Run += () => { Clicked(lpsd.gameObject); };
		rpsd.gameObject.OnClick().Clear().NoSound().NoTrack().Run += () => { Clicked(rpsd.gameObject); };
		
		lWindow.Apply();
		rWindow.Apply();
		yield return new WaitForSeconds(0.1f);
		// Input stays off until the slide-in tweens started by MakeAnim(false) finish.
		lWindow.InputDisabled = rWindow.InputDisabled = true;
		
		// toFind holds the holder from whichever side shows the difference, in shuffled order;
		// Help reveals spots in this order.
		for (int i=0; i<nb; i++) {
			toFind.Add (rWindow.Visibility [possibleTargets [i]] ? rWindow.rects [possibleTargets [i]]._Holder : lWindow.rects [possibleTargets [i]]._Holder);
		}
		
		// To is the control's top-left lowered by the scaled image height. From offsets the left
		// panel left and down and the right panel right and down, so they slide in from opposite
		// corners.
		ltTo = new Vector3(lWindow.CtrlLeft, lWindow.CtrlTop - lWindow.ImageHeight * lWindow.transform.localScale.y, 0);
		ltFrom = ltTo + new Vector3(-lWindow.CtrlWidth, -lWindow.CtrlHeight, 0);
		rtTo = new Vector3(rWindow.CtrlLeft, rWindow.CtrlTop - lWindow.ImageHeight * lWindow.transform.localScale.y, 0);
		rtFrom = rtTo + new Vector3(rWindow.CtrlWidth, -rWindow.CtrlHeight, 0);
		
		HUD.I.MakeMarks(nb);	
		if(firstLaunch)
			firstLaunch = false;
		
		// Set before MakeAnim so that OnEnter can later replay the slide-in.
		levelReady = true;
		
		lWindow.transform.localPosition = ltTo;
		rWindow.transform.localPosition = rtTo;
		
		MakeAnim(false);
		lWindow.Activate(true);
		rWindow.Activate(true);
	}
	
	/// <summary>
	/// Marks every child UIPanel dirty and refreshes it.
	/// </summary>
	void HACK4NGUI(){
		foreach(UIPanel p in GetComponentsInChildren<UIPanel>()){
			p.SetDirty();
			p.Refresh();
		}
	}

	
	public bool MakeAnim(bool swap) {
		return MakeAnim( swap, lWindow.gameObject, rWindow.gameObject);
	}
	/// <summary>
	/// Returns false and does nothing while a transition is running. Both tweens use ease-out
	/// 1-(1-t)^2; at t 0.5 the panel is 75% of the way. A swap reverses direction and disables
	/// input at once; otherwise input is re-enabled when each tween ends and the HUD timer resumes.
	/// </summary>
	public bool MakeAnim(bool swap, GameObject left, GameObject right) {
		if (transition) {
			return false;
		}
		transition = true;
		float fullAnimationTime = ANIM_TIME;
		Tween t = left.Add<Tween>();
		Vector3 to = ltTo;
		Vector3 from = ltFrom;
		if (swap) {
			Vector3 temp = to;
			to = from;
			from = temp;
		}
		t.Length = fullAnimationTime;
		// Copies: from and to are reused for the right panel below.
		Vector3 lfrom = from, lto = to;
		// The left closure captures the copies, so reassigning from and to for the right panel
		// does not affect it.
		t.Run += (dt) => {
			float d = 1-dt;
			d *= d;
			d = 1-d;
			left.transform.localPosition=  lfrom.Lerp(d, lto);};
		if(!swap)
			t.OnFinish += () => {lWindow.InputDisabled = false; };
		else
			lWindow.InputDisabled = true;
		t.OnFinish += () => { transition = false; };
		
		t.Init();
		
		// The right closure captures from and to themselves, which are not changed after this
		// point.
		Tween rightTween = right.Add<Tween>();
		to = rtTo;
		from = rtFrom;
		if (swap) {
			Vector3 temp = to;
			to = from;
			from = temp;
		}
		rightTween.Length = fullAnimationTime;
		rightTween.Run += (dt) => {
			float dd = 1-dt;
			dd *= dd;
			dd = 1-dd;
			right.transform.localPosition = from.Lerp(dd, to);};
		if(!swap)
			rightTween.OnFinish += () => { rWindow.InputDisabled = false; };
		else
			rWindow.InputDisabled = true;
		rightTween.OnFinish += () => { transition = false; };
		
		rightTween.Init();
		if (!swap) {
			StartCoroutine (RestartHUDTimer ());
		}
		return true;
		
	}
	
	/// <summary>
	/// Hides a spot by making its sprite fully transparent and flagging its PSD layer invisible.
	/// </summary>
	void Hide(GameObject g){
		UISprite s = SuckLess.Get<UISprite>(g);
		s.color = new Color(0, 0, 0, 0);
		PSD_Layer psd_layer = SuckLess.Get<PSD_Layer> (g);
		psd_layer.is_visible = false;
	}
	#endregion
	
	#region Found
	public bool NotPlaying{get{ return won||timeover||transition; } }
	/// <summary>
	/// Converts the last touch into the tapped panel's container space and finds the closest target
	/// not yet found. If none remain, closest stays null and the tap counts as an error.
	/// </summary>
	private void Clicked(GameObject g) {
		if (won || timeover) 
			return;
		bool is_left = SuckLess.Get<Panel>(g).side;
		
		Vector3 pos = UICamera.lastTouchPosition;
		Transform root = is_left ? lWindow.transform.Find ("container") : rWindow.transform.Find ("container");
		pos = cam.ScreenToWorldPoint(pos);
		pos = root.transform.worldToLocalMatrix.MultiplyPoint3x4(pos);
		
		// A hit needs DistanceWith below 10, where values above 1 are measured in units beyond the
		// box edge.
		float neer = 10f;
		float dmin = 0.0f;
		GameObject closest = null;
		foreach (GameObject go in toFind) {
			if (found_targets.Contains (go)){continue;}
			float d = DistanceWith (pos, go.transform, is_left);
			if (d < dmin || closest == null) {
				closest = go; dmin = d;
			}
		}
		
		if (dmin < neer && closest != null) {
			Found (closest, is_left, false);
		} else {		
			Error( g );
		}
	}
	
	/// <summary>
	/// Target objects are named by a 1-based spot index, e.g. "3" reads rects[2]. The box hangs
	/// right and down from the target's local position. Inside it, the result is the normalised
	/// ratio 0 to 1; outside, it is 1 plus the distance past the edge. Example: half-size 20x10 and
	/// offset (30, 5) give 1 + 30 - 20 = 11, which is a miss.
	/// </summary>
	public static float DistanceWith(Vector3 pos, Transform t, bool is_left) {
		Differences.Bloc bloc = is_left ? I.lWindow.rects [int.Parse (t.name) - 1] : I.rWindow.rects [int.Parse (t.name) - 1];
		
		float halfWidth = 0.5f * bloc._W;
		float halfHeight = 0.5f * bloc._H;
		Vector3 center = new Vector3 (halfWidth, -halfHeight, 0);
		Vector3 boxCenter = t.localPosition + center;
		
		Vector3 diff = pos - boxCenter;
		Vector2 diff2 = new Vector2 (Mathf.Abs (diff.x), Mathf.Abs (diff.y));
		
		float ratio = Mathf.Max (diff2.x / halfWidth, diff2.y / halfHeight);
		
		if (ratio <= 1)
			return ratio;
		if (diff2.x <= halfWidth)
			return 1 + diff2.y - halfHeight;
		if (diff2.y <= halfHeight)
			return 1 + diff2.x - halfWidth;
		return 1 + (diff2 - new Vector2 (halfWidth, halfHeight)).magnitude;
	}
	
	/// <summary>
	/// Errors less than 0.2 s apart are ignored. Because last_error is also read by Found, a
	/// correct tap within 1 s after an error is ignored too.
	/// </summary>
	void Error(GameObject g) {
		float t = Time.time;
		if( t - last_error < 0.2f)
			return;
		last_error = t;
		// A marker is placed at the same local point on both panels, whichever side was tapped.
		GameObject[] each = { Instantiate(prefab_error) as GameObject, Instantiate(prefab_error) as GameObject};
		
		bool is_left = SuckLess.Get<Panel>(g).side;
		int id = is_left ? 0 : 1;
		
		Vector3 pos = UICamera.lastTouchPosition;
		Transform root = is_left ? lWindow.transform.Find ("container") : rWindow.transform.Find ("container");
		pos = cam.ScreenToWorldPoint(pos);
		pos = root.transform.worldToLocalMatrix.MultiplyPoint3x4(pos);
		for (int i=0; i<2; i++) {
			GameObject err = each [i];
			Transform target = i==0 ? lWindow.transform.Find ("container") : rWindow.transform.Find ("container");
			err.layer = target.gameObject.layer;
			// The marker is parented to the container to take the container's local position, then
			// moved under the container's parent, which keeps its world position.
			err.transform.parent = target;
			err.transform.localScale = new Vector3(1 / lWindow.transform.localScale.x,1 / lWindow.transform.localScale.y,1);
			err.transform.localPosition = new Vector3(pos.x, pos.y, -100f);
			err.transform.parent = target.parent;
			(SuckLess.Get<UISprite> (err)).depth = 100;
			
			Tween tw = err.Add<Tween>();
			tw.Length = 0.5f;
			
			// Scale shrinks from 2x to 1x over 0.5 s, then the sprite fades out over 2 s.
			tw.Run += (dt) => {
				dt = 2f - dt;
				err.transform.localScale = new Vector3(dt/ lWindow.transform.localScale.x,dt/ lWindow.transform.localScale.y, 1);
			};
			tw.OnFinish += () => {
				Tween f = err.Add<Tween>();
				f.Length = 2f;
				f.Run += (dt) => {
					(SuckLess.Get<UISprite> (err)).alpha = 1 - dt;
				};
			};
		}
		// Random.Range with int bounds excludes 4, so one of the four wrong sounds plays.
		int sound_id = Random.Range(0, 4);
		switch (sound_id) {
		case 0:
			MakeSound.I.sfx_ingame_wrong1.P();
			break;
		case 1:
			MakeSound.I.sfx_ingame_wrong2.P();
			break;
		case 2:
			MakeSound.I.sfx_ingame_wrong3.P();
			break;
		case 3:
			MakeSound.I.sfx_ingame_wrong4.P();
			break;
		}
		
		// id is 0 for the left panel and 1 for the right.
		HUD.I.Error(id);
		mode.Error();
		
		
	}
	
    [System.Serializable]
    public class InfoLevel{
        public Info[] levels;
    }
    [System.Serializable]
    public class Info{
        public string name;
        public int count;
    }
    public InfoLevel[] stats;
    /// <summary>
    /// Debug statistics: counts, per picture, how often each spot fit the framed region. Names are
    /// prefixed "Spots_" to match the lazily built table.
    /// </summary>
    public void HasDifference(int lvl, string name) {
    	name = "Spots_"+name;
        try{
            if (stats == null || stats.Length != Pictures.Count){
                stats = new InfoLevel[Pictures.Count];
                for( int i = 0; i < stats.Length; ++i){
                    stats[i] = new InfoLevel();
                }
            }
            if( stats[lvl].levels == null || stats[lvl].levels.Length != Pictures.Items[lvl].spots_name.Length){
                stats[lvl].levels = new Info[Pictures.Items[lvl].spots_name.Length];
                for(int i = 0; i < stats[lvl].levels.Length; ++i){
                    stats[lvl].levels[i] = new Info();
                    stats[lvl].levels[i].name = "Spots_"+Pictures.Items[lvl].spots_name[i];
                }
            }            
            // Finds the entry with this name, or stops at the first empty slot. If no entry
            // matches, id equals Length, the index throws, the catch swallows it, and nothing is
            // counted.
            int id;
            for(id = 0; id < stats[lvl].levels.Length; ++id){
                Info i = stats[lvl].levels[id];
                if (i == null || i.name == null || i.name == string.Empty)
                    break;
                if (i.name == name)
                    break;
            }
            Info info = stats[lvl].levels[id];
            if (info == null)
                info = new Info();
            if (info == null || info.name == null || info.name == string.Empty){
                info.name = name;
                info.count = 0;
                stats[lvl].levels[id] = info;
            }
            info.count ++;
        }catch(System.Exception){
        }
    }
    /// <summary>
    /// Ignores calls within 1 s of an error and targets already found. Cheated finds (Help) show
    /// yellow on both sides and skip the special-spot, sound, level and achievement counters.
    /// </summary>
    void Found(GameObject g, bool is_left, bool cheated) {
		float t = Time.time;
		if( t - last_error < 1f)
			return;
		if(found_targets.Contains(g))
			return;
		g.Add<Vibrant>();
		if (!cheated && g.name == current_level.special_spot_name) {
			current_level.special_spot.Value ++;
		}
		GameObject[] each = { Instantiate(prefab_found2) as GameObject, Instantiate(prefab_found2) as GameObject};

			GameObject copy = null;
			// The flying copy exists only for real finds outside blind mode; the same condition
			// guards every later use.
			if(!cheated && DDOL_Mode.Instance.modeID != MagmaMenu.MODE_BLIND) {
				copy = Instantiate(prefab_found2) as GameObject;
			}
		string spriteName = "ingame_spot_green";
		string spriteName2 = spriteName;
		// In one-player mode the HUD always credits side 0. In two-player mode the finder's side
		// gets its colour and the other side grey.
		int id = is_left ? 0 : 1;
		if(cheated)
			spriteName = spriteName2 = "ingame_spot_yellow";

		else if(!mode.two_players )
			id = 0;
		else if(is_left){

			spriteName = "ingame_spot_blue";
			spriteName2 = "ingame_spot_grey";
		}
		else{

			spriteName2 = "ingame_spot_green_2";

			spriteName = "ingame_spot_grey";
		}
		
		(SuckLess.Get<UISprite>(each[0])).spriteName = spriteName;
		(SuckLess.Get<UISprite>(each[1])).spriteName = spriteName2;
		for (int i=0; i<each.Length; i++) {
			GameObject win = each [i];
			win.layer = i == 0 ? lWindow.gameObject.layer : rWindow.gameObject.layer;
			win.transform.parent = i==0 ? lWindow.transform.Find ("container") : rWindow.transform.Find ("container");
			win.transform.localScale = new Vector3 (1 / lWindow.transform.localScale.x, 1 / lWindow.transform.localScale.y, 1);

			// Both markers use the bloc from the tapped side to centre on the spot: the holder's
			// local position plus half the bloc size.
			Differences.Bloc bloc = is_left ? I.lWindow.rects [int.Parse (g.name) - 1] : I.rWindow.rects [int.Parse (g.name) - 1];
			
			if (cheated) {
				UISprite cheatSprite = win.GetComponent<UISprite> ();
				cheatSprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
				cheatSprite.aspectRatio = 0.9543974f;
				cheatSprite.width = 120;
			}
			
			Vector3 par = g.transform.localPosition;
			par += new Vector3 (bloc._W / 2, -bloc._H / 2, -100f);
			
			win.transform.localPosition = par;
			
			// After placement the marker moves under the window itself. Without a UISprite it is
			// moved under FX, keeping its world position and taking FX's layer.
			win.transform.parent = i==0 ? lWindow.transform : rWindow.transform;
			Vector3 world = win.transform.position;
			UISprite s = win.GetComponent<UISprite>();
			if(s!=null) {
				s.depth = 100;
			}
			else {
				win.transform.parent = FX.transform;
				win.transform.position = world;

				NGUITools.SetLayer(win, FX.layer);
			}
			win.transform.localScale = new Vector3 (1 / lWindow.transform.localScale.x, 1 / lWindow.transform.localScale.y, 1);

			Tween tw = win.Add<Tween>();
			tw.Length = 0.5f;
			
			// Scale shrinks from 3x to 1x over 0.5 s.
			tw.Run += (dt) => {
				dt = 3 - 2*dt;
				win.transform.localScale = new Vector3(dt/ lWindow.transform.localScale.x, dt/ lWindow.transform.localScale.y,1);
			};
			
			tw.Init();
		}
		if (!cheated && DDOL_Mode.Instance.modeID != MagmaMenu.MODE_BLIND) {
			
			copy.SetActive (false);
			copy.transform.SetParent(
				SuckLess.Find (this, "Panel").transform);
			copy.transform.localScale = new Vector3(1 / lWindow.transform.localScale.x,1 / lWindow.transform.localScale.y,1);
			
			UISprite cSprite = copy.GetComponent<UISprite>();
			// The copy mimics the marker on the finder's side, taking its size, sprite and world
			// position.
			UISprite fSprite = is_left ? each[0].GetComponent<UISprite>() : each[1].GetComponent<UISprite>();
			cSprite.aspectRatio = fSprite.aspectRatio;
			cSprite.keepAspectRatio = fSprite.keepAspectRatio;
			cSprite.width = fSprite.width;
			cSprite.height = fSprite.height;
			
			cSprite.depth = 100;
			cSprite.spriteName = is_left ? each [0].GetComponent<UISprite> ().spriteName : each [1].GetComponent<UISprite> ().spriteName;
			copy.transform.position = is_left ? each [0].transform.position : each [1].transform.position;
			copy.name = "copy";
		}
		// found_target_id is the count before this find; it indexes the HUD mark and the find
		// sound, then becomes the new count passed to HUD.Found.
		int found_target_id = found_targets.Count;
		HUD.I.FoundBy(found_target_id, id, cheated);
		if (!cheated && DDOL_Mode.Instance.modeID != MagmaMenu.MODE_BLIND) {
			StartCoroutine (MoveCopy (copy, found_target_id));
		}
		found_targets.Add(g);
		
		if( ! cheated) {
			MakeSound.I.find[found_target_id].P();
			current_level.Found(g.name);
		}
		found_target_id++;
		HUD.I.Found(found_target_id);
		if (!timeover)
			mode.Found();
		
		if( ! cheated)
			Achievements.I.nb_differences_found.Value ++;
		
		// The round is won once found_targets reaches nb.
		if (found_target_id >= nb)
			Won();
	}
	[Header("FoundAnim")]
	public AnimationCurve curvePos = AnimationCurve.Linear(0.0f,0.0f,1.0f,1.0f);
	public AnimationCurve curveScale = AnimationCurve.Linear(0.0f,0.0f,1.0f,1.0f);
	/// <summary>
	/// Flies the copy from the find point into HUD mark "F" + targetID, shrinking it to zero over 1
	/// s.
	/// </summary>
	IEnumerator MoveCopy(GameObject copy, int targetID) {
		yield return new WaitForSeconds(0);
		copy.SetActive (true);
		TweenPosition tp = copy.AddComponent<TweenPosition>();
		TweenScale ts = copy.AddComponent<TweenScale>();
		tp.from = copy.transform.localPosition;
		
		// The temporary object only converts the HUD mark's centre into this stage's Panel space.
		// The HUD-to-stage panel offset is applied, and half the sprite size is scaled by the HUD
		// camera's scale.
		GameObject target = new GameObject("t");
		UISprite spotTarget = HUD.I.marks_root.transform.FindChild("F"+targetID).GetComponent<UISprite>();
		target.transform.position = spotTarget.transform.position
			-SuckLess.Find(HUD.I, "Panel").transform.position
				+SuckLess.Find(this, "Panel").transform.position
				+new Vector3((spotTarget.localSize.x/2)*SuckLess.Find(HUD.I, "Camera").transform.localScale.x, (-spotTarget.localSize.y/2)*SuckLess.Find(HUD.I, "Camera").transform.localScale.y, 0);
		target.transform.SetParent(SuckLess.Find(this, "Panel").transform);
		tp.to = target.transform.localPosition;
		
		ts.from = Vector3.one;
		ts.to = Vector3.zero;
		tp.duration = ts.duration = 1f;
		tp.animationCurve = curvePos;
		ts.animationCurve = curveScale;
		tp.PlayForward();
		ts.PlayForward();
		// The copy is removed 0.5 s after its 1 s tween ends.
		Destroy(target);
		Destroy(copy, tp.duration+.5f);
	}

	/// <summary>
	/// Reveals only the first unfound target in toFind order, as a cheated find credited to the
	/// left side.
	/// </summary>
	public void Help() {
		foreach(GameObject g in toFind){
			if (found_targets.Contains (g))
				continue;
			MakeSound.I.sfx_ingame_hints.P();
			Found (g, true, true);
			break;
		}
	}
	
	/// <summary>
	/// Setting cheat_won triggers a win on the next frame.
	/// </summary>
	void Update() {
		if (cheat_won) {
			cheat_won = false;
			Won ();
		}
	}
	public bool playing {
		get {
			return !won && !timeover;
		}
	}
	/// <summary>
	/// Ignored after a win or time over, and always in blind mode. DoWon hides the HUD and calls
	/// mode.Won one second later.
	/// </summary>
	public void Won() {
		if (timeover || won)
			return;
		if (mode is Mode_Blind)
			return;
		won = true;
		StartCoroutine (DoWon ());
	}
	IEnumerator DoWon() {
		HUD.I.HideSelf (false);
		yield return new WaitForSeconds (1f);
		mode.Won ();
	}
	/// <summary>
	/// Runs only once per round; it pauses the HUD before the end sequence.
	/// </summary>
	public void TimeOver() {
		if (timeover)
			return;
		HUD.I.HideSelf (false);
		timeover = true;
		HUD.I.Pause ();
		StartCoroutine (DoTimeOver ());
	}
	
	IEnumerator DoTimeOver() {
		
		//count remaining
		int nb = 0;
		// Counts the targets still unfound into a local that shadows the field nb.
		foreach(GameObject g in toFind){
			if (found_targets.Contains (g))
				continue;
			nb++;
		}
		if(nb!=0) {
			yield return new WaitForSeconds (0.5f);
			// With spots left, it offers the video-continue popup when extra time was not yet
			// used, a video is ready, the mode is fast or classic and numberGoodJob exceeds 2.
			// Otherwise it reveals one remaining spot via Help and waits 1.5 s.
			if(!alreadyUsedExtraTime && VideoReward.Instance.IsReady() && ((mode is Mode_Fast) || (mode is Mode_Classic)) && Automata.I.numberGoodJob.val >2){
				GameObject.Find("Popup_Continue").GetComponentInChildren<BTN_popupUnityAds>().showPopup();
				PluginScript.Instance.track("unityadsExtraMove/videoready");
			}else{
				int i =0;
				foreach(GameObject g in toFind){
					if (found_targets.Contains (g))
						continue;
					Help ();
					yield return new WaitForSeconds (1.5f);
					i++;
					if(i>=1)
						break;
				}
			}
		}
		
		// The same conditions are checked again after the waits; when they hold, mode.TimeOver is
		// not called here.
		if(!alreadyUsedExtraTime && VideoReward.Instance.IsReady() && ((mode is Mode_Fast || mode is Mode_Classic) && Automata.I.numberGoodJob.val >2)){
		}else{
			mode.TimeOver();
		}
	}
	/// <summary>
	/// Acts only when the app is being paused, a level is built, no popup is open and the stage
	/// camera's culling mask is non-zero; it then presses the HUD pause button.
	/// </summary>
	public void OnApplicationPause(bool status) {
		if (!levelReady)
			return;
		if (!status)
			return;
		if(Automata.I.popup!=null)
			return;
		if (SuckLess.Get<Camera>(gameObject, "Camera").cullingMask == 0)
			return;
		SuckLess.Find<RunClick>(HUD.I.gameObject, "BTN Pause").OnClick ();
	}
	#endregion 
}

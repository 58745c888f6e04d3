/*
 * Drives screen navigation for an NGUI interface: each screen in ss is a GameObject with a child
 * "Camera", and Show swaps the current screen while ShowPopup and ClosePopup lay a single popup
 * over it. Visibility and input are switched through camera culling and event masks built from the
 * screen's layer, with active_layer tracking which layer takes input. SetState also syncs the
 * shared backgrounds and good-job animations held by DDOL_Background, and Show picks music through
 * PlayMusic's delayed coroutine. Update sends the Escape key to OnBack, which maps a back press to
 * a button, a popup or the matching entry of bs.
 */
using UnityEngine;
using System.Collections;

public class Automata : MonoBehaviour {

	/// <summary>
	/// Static handle set in the constructor so other scripts reach this component as Automata.I; a
	/// later-constructed instance overwrites it.
	/// </summary>
	public static Automata I;

	/// <summary>
	/// Rebuilt in Start as a copy of ss; DoKillAll walks it to deactivate unused screens.
	/// </summary>
	public GameObject[] scenes;
	/// <summary>
	/// Screen shown now; popup is the overlay above it, or null when none is open.
	/// </summary>
	public GameObject current;
	public GameObject popup;
	public int[] musics;
	public int currentMusicID;
	/// <summary>
	/// ss and bs are parallel: OnBack finds current at index i in ss and shows bs[i]. ss[0] is the
	/// first screen Start shows.
	/// </summary>
	public GameObject[] ss;
	public GameObject[] bs;
	public GameObject alert;
	public float alert_hide_time;
	[Header("Split 2 scenes")]
	public bool isMenu;
	public bool isIG;
	/// <summary>
	/// Set by SetState: false when the ingame screen is toggled, true when home is. OnBack from the
	/// shop or private zone uses it to choose between home and a new game.
	/// </summary>
	public bool back_to_home = true;
	/// <summary>
	/// Layer whose camera currently takes input, updated by Show, ShowPopup and ClosePopup.
	/// </summary>
	public LayerMask active_layer = 0;
	[Header("Autres")]
	public PlayerPreference numberLaunch;
	public PlayerPreference numberGoodJob;
	public UILabel version;

	public Transform[] inGamePopup;
	public BTN_popupUnityAds popupContinue;
	public FinishGame popupEndGame;
	/// <summary>
	/// Captured in Start from the first in-game popup's local position when isIG is set.
	/// </summary>
	public Vector3 baseIngamePos;
	public Transform targetGoodJobAnim;
	public GameObject alert_newPlanche;
	public GameObject[] homeButtons;

	[Header("Promo Spot1")]
	public PromoSpot1 popupPromo;
	public bool usePromo;

	/// <summary>
	/// Stays false until Start ends, so SetState calls made during Start toggle screens even when
	/// the camera already has the requested state.
	/// </summary>
	bool initialized = false;
	/// <summary>
	/// Lets the promo popup's first appearance on home use a one-second tween delay and later ones
	/// none.
	/// </summary>
	bool first = false;
	/// <summary>
	/// True while playMusicDelay waits; PlayMusic ignores requests made in that half second.
	/// </summary>
	bool isSwitchingMusic = false;

	public Automata() {
		I = this;
	}

	public bool IsActiveLayer(int layer) {
		return active_layer == layer || (active_layer == LayerMask.NameToLayer("InGame") && active_layer == LayerMask.NameToLayer("HUD"));
	}

	/// <summary>
	/// Writes the message into the alert's label and shows it. Restarting the coroutine by name
	/// resets the three-second hide timer, so a fresh alert stays up for its full time.
	/// </summary>
	public void Alert(string msg) {
		// Looked up by name on first use when the field is unset.
		if (alert == null) alert = GameObject.Find("Alert");
		SuckLess.Find<UILabel>(alert, "lbl_alert").text = msg;
		SetCamera(alert, true);
		StopCoroutine("DoHideAlert");
		StartCoroutine("DoHideAlert");
	}

	public IEnumerator DoHideAlert() {
		yield return new WaitForSeconds(3);
		HideAlert();
	}

	public void HideAlert() {
		if (alert == null) alert = GameObject.Find("Alert");
		SetCamera(alert, false);
	}

	/// <summary>
	/// When promos are off in the menu scene, this removes the promo popup's great-grandparent and
	/// the pack slideshow's second image before Start runs.
	/// </summary>
	void Awake() {
		if (!usePromo && isMenu && !isIG) {
			DestroyImmediate(popupPromo.transform.parent.transform.parent.transform.parent.gameObject);
			if (SuckLess.Find<Slideshow> (gameObject, "Slideshow Pack")) {
				Slideshow slsh = SuckLess.Find<Slideshow> (gameObject, "Slideshow Pack");
				DestroyImmediate (SuckLess.Get (slsh.gameObject, "Image 2"));
			}
		}

		if (ShowAchievements.I.transform.parent != transform) {
			SaveObjects.I.goIn();
		}
	}

	/// <summary>
	/// Order matters here: every screen is hidden before ss[0] is shown, and initialized is set
	/// only afterwards.
	/// </summary>
	public void Start() {
		int count = ss.Length;
		scenes = new GameObject[count];
		for (int i = 0; i < count; i++) {
			scenes[i] = ss[i];
			// Reapplies each screen's own layer to its whole hierarchy so the layer-based camera
			// masks match all of its children.
			NGUITools.SetLayer(scenes[i], scenes[i].layer);
			SetCamera(scenes[i], false);
		}

		if (!isMenu && !isIG) {
			SetState (Main.hud, false);
		}
					
		// Cleared so Show treats ss[0] as the first screen and takes the path with no old screen.
		current = popup = null;
		Show(ss[0]);

		if (isIG) {
			SetState(HUD.I.gameObject, true);
			baseIngamePos = inGamePopup[0].localPosition;
		}
		else {
			alert_newPlanche.SetActive(Shop.newPictureAvailable);
			numberLaunch.val++;
			if (version != null) { 
				version.text = "v " + PluginScript.Instance.versionCode;
			}
		}
		initialized = true;
		HideAlert();
		StartCoroutine(DoKillAll());

		if (isMenu) {
			// A flag left by another scene asks the menu to open straight on the shop; it is
			// cleared so it acts only once.
			if (SaveObjects.I.goShop) {
				Show(Main.shop);
				SaveObjects.I.goShop = false;
			}
		}
	}

	/// <summary>
	/// Waits ten frames, then deactivates every scene object except the current one and those named
	/// InGame or HUD, which stay active.
	/// </summary>
	public IEnumerator DoKillAll() {
		for (int i = 0; i < 10; i++) yield return 0;
		foreach (GameObject s in scenes) {
			bool is_ingame = s.name == "InGame";
			bool is_hud = s.name == "HUD";
			if (s != current && !is_ingame && !is_hud) {
				s.SetActive(false);
			}
		}
	}

	void OnApplicationQuit() {
		CloudManager.Instance.saveData();
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (FHFFC.Instance.mmusiaIsOpen)
            {
                return;
            }
			// Back is ignored unless MagmaMenu allows clicks, and also while the continue or
			// end-game popup is active and animating.
			if (MagmaMenu.I.canClick)
            {
                if ((popupContinue != null && popupContinue.isActive && popupContinue.isAnimate) || 
					(popupEndGame != null && popupEndGame.isActive && popupEndGame.isAnimate))
                {
					return;
				}
				OnBack ();        
			}
		}
	}

	/// <summary>
	/// Shows the rate or share dialog at most once, guarded by a SaveObjects flag. If the requested
	/// kind was refused for good, it switches to the other kind when that one is still allowed; if
	/// both were refused, nothing shows. Example: type Ask4Rate with neverAskRate true and
	/// neverAskShare false becomes Ask4Share and shows.
	/// </summary>
	public void showAsk4Rate(bool havePub) {
		if (SaveObjects.I.alreadyShowAsk4Rate) { return; }

		bool isPopupOK = false;
        switch (DDOL_Ask4Rate.Instance.type)
        {
            case DDOL_Ask4Rate.Type.Ask4Rate:
                if (CloudManager.Instance.neverAskRate.val == false)
                {
                    isPopupOK = true;
                }
                else if (CloudManager.Instance.neverAskRate.val == true && CloudManager.Instance.neverAskShare.val == false)
                {
                    DDOL_Ask4Rate.Instance.type = DDOL_Ask4Rate.Type.Ask4Share;
                    isPopupOK = true;
                }
                else
                {
                    isPopupOK = false;
                }
                break;
            case DDOL_Ask4Rate.Type.Ask4Share:
                if (CloudManager.Instance.neverAskShare.val == false)
                {
                    isPopupOK = true;
                }
                else if (CloudManager.Instance.neverAskShare.val == true && CloudManager.Instance.neverAskRate.val == false)
                {
                    DDOL_Ask4Rate.Instance.type = DDOL_Ask4Rate.Type.Ask4Rate;
                    isPopupOK = true;
                }
                else
                {
                    isPopupOK = false;
                }
                break;
        }
        if (isPopupOK == true)
        {
            if (havePub)
            {
                // With ads present, they are hidden first; havePub is also handed to the dialog.
                DDOL_Ask4Rate.Instance.popup_Ask4Rate.hidePubs();
            }

            DialogBoxDemoControlScript ask4rateDialog = CloudManager.Instance.GetComponent<DialogBoxDemoControlScript>();
            // Skips when the dialog box is already open, so the already-shown flag is set only
            // when a dialog really opens.
            if (!ask4rateDialog.dialbox.gameObject.activeSelf)
            {
                ask4rateDialog.dialbox.gameObject.SetActive(true);
                ask4rateDialog.havePub = havePub;
                ask4rateDialog.show();
                SaveObjects.I.alreadyShowAsk4Rate = true;
            }
        }
	}

	public void Show(MonoBehaviour stage) {
		Show(stage.gameObject);
	}

	/// <summary>
	/// Makes stage the current screen: closes any popup, enables the new screen's camera masks,
	/// hides the old screen, sends it OnLeave, then runs SetState on the new one.
	/// </summary>
	public void Show(GameObject stage) {
		if (popup != null) ClosePopup();

		SetCamera(stage, true);
		HideAlert();

		// Captures the old screen before current is replaced, so hider hides the right object.
		GameObject target = current;

		// hider hides the old screen and gives input to the new screen's layer, whether it runs
		// before the swap (with an old screen) or after it (without one).
		System.Action hider = delegate() {
			if (target != null) SetState(target, false);
			if (stage != null) {
				active_layer = stage.layer;
				SuckLess.Get<UICamera>(stage, "Camera").eventReceiverMask = (1 << active_layer);
			}
		};

		if (current != null) {
			hider();
			// OnLeave reaches the old screen after it is hidden but while current still points to
			// it.
			current.SendMessage("OnLeave", SendMessageOptions.DontRequireReceiver);
			current = stage;
		}
		else {
			current = stage;
			hider();
		}
		
		SetState(current, true);

		// Every screen other than ingame resets to the menu music, ID 0.
		if (current != Main.ingame) {
			PlayMusic(currentMusicID = 0);
		}

		if (current == Main.home) {
			// Prompts on home at every tenth launch count: a multiple of 20 asks to rate, other
			// multiples of 10 ask to share. Example: 30 % 20 = 10 gives Ask4Share, 40 gives
			// Ask4Rate, and a count of 0 is excluded.
			if(numberLaunch.val % 20 == 0 || numberLaunch.val % 20 == 10) {
				if (numberLaunch.val > 0) {
					DDOL_Ask4Rate.Instance.type = numberLaunch.val % 20 == 0 ? DDOL_Ask4Rate.Type.Ask4Rate : DDOL_Ask4Rate.Type.Ask4Share;
					showAsk4Rate(false);
				}
			}
		}

		// The promo applies only in the menu scene; it stays hidden once the player has clicked it
		// and shows only while home is current.
		if (usePromo && isMenu && !isIG) {
			//on affiche la pub
			if(!Pref.I.clickPromo.Value) {		
			if (current == Main.home) {
				if (!first) {
						first = true;
						popupPromo.GetComponent<TweenPosition>().delay = 1;
					}
					else {
						popupPromo.GetComponent<TweenPosition>().delay = 0;
					}
					popupPromo.showPromo();
				} else {
					if(popupPromo.isShow) {
						popupPromo.hidePromo();
					}
				}
			} else {
				if(popupPromo.isShow) {
					popupPromo.hidePromo();
				}
			}
		}
	}

	/// <summary>
	/// Maps IDs 0 to 8 to SoundsList clips (menu, six in-game tracks, defeat, victory); any other
	/// ID leaves music null. This mapping must match StopMusic and the checks in playMusicDelay.
	/// The switch is deferred half a second and dropped if one is already pending.
	/// </summary>
	public void PlayMusic(int musicID) {
		RefAudioClip music = null;
		switch (musicID)
		{
		case 0:
			music = SoundEventManager.I.GetComponent<SoundsList>().m_menu;
			break;
		case 1:
			music = SoundEventManager.I.GetComponent<SoundsList>().m_ingame1;
			break;
		case 2:
			music = SoundEventManager.I.GetComponent<SoundsList>().m_ingame2;
			break;
		case 3:
			music = SoundEventManager.I.GetComponent<SoundsList>().m_ingame3;
			break;
		case 4:
			music = SoundEventManager.I.GetComponent<SoundsList>().m_ingame4;
			break;
		case 5:
			music = SoundEventManager.I.GetComponent<SoundsList>().m_ingame5;
			break;
		case 6:
			music = SoundEventManager.I.GetComponent<SoundsList>().m_ingame6;
			break;
		case 7:
			music = SoundEventManager.I.GetComponent<SoundsList>().m_defeat;
			break;
		case 8:
			music = SoundEventManager.I.GetComponent<SoundsList>().m_victory;
			break;
        }

		if (!isSwitchingMusic) {
			StartCoroutine(playMusicDelay(0.5f, music));
		}

	}

	IEnumerator playMusicDelay(float delay, RefAudioClip music) {
		isSwitchingMusic = true;

		yield return new WaitForSeconds(delay);

		// Fades out every known track that is playing and isn't the requested one.
		if (music != SoundEventManager.I.GetComponent<SoundsList>().m_menu && SoundEventManager.I.findcfg(SoundEventManager.I.GetComponent<SoundsList>().m_menu).isPlaying) StopMusic(0, false);
		if (music != SoundEventManager.I.GetComponent<SoundsList>().m_ingame1 && SoundEventManager.I.findcfg(SoundEventManager.I.GetComponent<SoundsList>().m_ingame1).isPlaying) StopMusic(1, false);
		if (music != SoundEventManager.I.GetComponent<SoundsList>().m_ingame2 && SoundEventManager.I.findcfg(SoundEventManager.I.GetComponent<SoundsList>().m_ingame2).isPlaying) StopMusic(2, false);
		if (music != SoundEventManager.I.GetComponent<SoundsList>().m_ingame3 && SoundEventManager.I.findcfg(SoundEventManager.I.GetComponent<SoundsList>().m_ingame3).isPlaying) StopMusic(3, false);
		if (music != SoundEventManager.I.GetComponent<SoundsList>().m_ingame4 && SoundEventManager.I.findcfg(SoundEventManager.I.GetComponent<SoundsList>().m_ingame4).isPlaying) StopMusic(4, false);
		if (music != SoundEventManager.I.GetComponent<SoundsList>().m_ingame5 && SoundEventManager.I.findcfg(SoundEventManager.I.GetComponent<SoundsList>().m_ingame5).isPlaying) StopMusic(5, false);
		if (music != SoundEventManager.I.GetComponent<SoundsList>().m_ingame6 && SoundEventManager.I.findcfg(SoundEventManager.I.GetComponent<SoundsList>().m_ingame6).isPlaying) StopMusic(6, false);
		if (music != SoundEventManager.I.GetComponent<SoundsList>().m_defeat && SoundEventManager.I.findcfg(SoundEventManager.I.GetComponent<SoundsList>().m_defeat).isPlaying) StopMusic(7, false);
		if (music != SoundEventManager.I.GetComponent<SoundsList>().m_victory && SoundEventManager.I.findcfg(SoundEventManager.I.GetComponent<SoundsList>().m_victory).isPlaying) StopMusic(8, false);

        // Starts the requested track looping only when music is enabled and it isn't already
        // playing, so asking again for the same ID doesn't restart it.
        if (Pref.I.Music.Value && !SoundEventManager.I.findcfg(music).isPlaying)
		{
			SoundEventManager.I.PlayLoop(music, 0, 0);
		}

		isSwitchingMusic = false;
	}

	/// <summary>
	/// instantStop passes -1 to StopLoop, otherwise 0.995f; only a clip that is playing gets
	/// stopped.
	/// </summary>
	public void StopMusic(int musicID, bool instantStop) {
		RefAudioClip music = null;
		switch (musicID)
		{
		case 0:
			music = SoundEventManager.I.GetComponent<SoundsList>().m_menu;
			break;
		case 1:
			music = SoundEventManager.I.GetComponent<SoundsList>().m_ingame1;
			break;
		case 2:
			music = SoundEventManager.I.GetComponent<SoundsList>().m_ingame2;
			break;
		case 3:
			music = SoundEventManager.I.GetComponent<SoundsList>().m_ingame3;
			break;
		case 4:
			music = SoundEventManager.I.GetComponent<SoundsList>().m_ingame4;
			break;
		case 5:
			music = SoundEventManager.I.GetComponent<SoundsList>().m_ingame5;
			break;
		case 6:
			music = SoundEventManager.I.GetComponent<SoundsList>().m_ingame6;
			break;
		case 7:
			music = SoundEventManager.I.GetComponent<SoundsList>().m_defeat;
			break;
		case 8:
			music = SoundEventManager.I.GetComponent<SoundsList>().m_victory;
			break;
        }

        if (instantStop){
			if (SoundEventManager.I.findcfg(music).isPlaying)
			{
				SoundEventManager.I.StopLoop(music, -1);
			}
		}else{
			if (SoundEventManager.I.findcfg(music).isPlaying)
			{
				SoundEventManager.I.StopLoop(music, 0.995f);
			}
		}
	}

	public void UpdateMusic() {
		if (!musics.Contains(index)) return;
	}

	public void ShowPopup(MonoBehaviour p) {
		ShowPopup(p.gameObject);
	}

	/// <summary>
	/// Opens one popup at a time over the current screen: an earlier popup is closed first, the
	/// screen's camera stops taking input through a zero event mask, and active_layer moves to the
	/// popup's layer.
	/// </summary>
	public void ShowPopup(GameObject p) {		
		if (popup != null) ClosePopup();
		popup = p;

		SetState(popup, true);
		if (current != null) {
			SuckLess.Get<UICamera>(current, "Camera").eventReceiverMask = 0;
		}
		active_layer = popup.layer;

		PSD_Layer icon_alert = null;
		// Good-job popups show an alert icon when the player can afford the shop price, at least
		// one picture is still unavailable and the intro has played; before the intro, the classic
		// popup's shop button is unusable.
		if (p == Main.goodjob_classic) {
			icon_alert = SuckLess.Find<PSD_Layer>(Main.goodjob_classic, "goodjob_icn_alert");
			if (!Pref.I.introPlayed.Value)
            {
				SuckLess.Find<ButtonSprite>(Main.goodjob_classic, "BTN Shop").state = ButtonSprite.S.UNUSABLE;
			}
		}else if (p == Main.goodjob_twoplayers)
        {
			icon_alert = SuckLess.Find<PSD_Layer>(Main.goodjob_twoplayers, "goodjob_icn_alert");
		}
		if (icon_alert != null)
        {
			bool buyAll = true;
			foreach (Picture item in Pictures.Items)
            {
				if (!item.available.Value)
					buyAll = false;
            }
			if (Pref.I.Money.Value >= CloudManager.Instance.shopPrice && !buyAll && Pref.I.introPlayed.Value)
			{
				icon_alert.is_visible = true;
			}
			else 
			{
				icon_alert.is_visible = false;
			}
		}

		// A two-player win in game stops in-game tracks 1 to 6 and queues the victory track.
		if (isIG && popup == Main.goodjob_twoplayers) {
			StopMusic (1, false);
			StopMusic (2, false);
			StopMusic (3, false);
			StopMusic (4, false);
			StopMusic (5, false);
			StopMusic (6, false);
			PlayMusic (8);
		}
	}

	/// <summary>
	/// Hides the popup and gives input back to the current screen's layer, then sends OnClosePopup
	/// before clearing popup, so the handler still finds it set.
	/// </summary>
	public void ClosePopup() {
		if (popup == null) return;
		GameObject target = popup;

		System.Action hider = delegate() {
			SetState(target, false);
			if (current != null) {
				active_layer = current.layer;
				SuckLess.Get<UICamera>(current, "Camera").eventReceiverMask = (1 << active_layer);
			}
		};
		hider();

		popup.SendMessage("OnClosePopup", SendMessageOptions.DontRequireReceiver);
		popup = null;
	}

	/// <summary>
	/// Shows or hides a screen through its child Camera and culling and event masks, then syncs
	/// shared backgrounds, the good-job animation, the shop tutorial and the new-picture animation.
	/// </summary>
	public void SetState(GameObject stage, bool is_active) {
		if (stage == Main.ingame) {
			back_to_home = false;
		}
		if (stage == Main.home) {
			back_to_home = true;
		}

		GameObject cam = SuckLess.Get(stage, "Camera");

		// After Start, a request matching the camera's current state returns early, except that
		// reopening the shop in the menu still checks for a new picture.
		if (initialized && cam.activeInHierarchy == is_active) {
			if (isMenu && stage == Main.shop && is_active){
				CheckNewPlanche();
			}
			return; }

		System.Action toggler = delegate() {
			SetCameraMask(stage, is_active ? stage.layer : 0);
			cam.SetActive(is_active);
			// The InGame object itself is never deactivated here; only its camera and masks
			// change.
			if (stage.name != "InGame") {
				stage.SetActive(is_active);
			}
		};

		if (is_active) {
			toggler();
		} else {
			toggler();
		}

		if (is_active) {
			stage.SendMessage("OnEnter", SendMessageOptions.DontRequireReceiver);
		}

		// The pause screen keeps its camera masks on even when it is being hidden.
		if (stage == Main.pause) SetCamera(stage, true);

		//toggle des backgrounds
		if (stage == Main.home)
        {
			// Home's background animations follow its state; showing home also fades the shop and
			// other backgrounds out and the home one in, each only when its alpha isn't already at
			// the target.
			if (DDOL_Background.Instance.homeAnim.Length > 0)
            {
				foreach (GameObject go in DDOL_Background.Instance.homeAnim)
                {
					go.SetActive(is_active);
				}
			}
			
			if (is_active) DDOL_Background.Instance.s_homeAnim.Play();
			else DDOL_Background.Instance.s_homeAnim.Stop();
			if(is_active && DDOL_Background.Instance.goodJobAnimHolder != null && DDOL_Background.Instance.goodJobAnimHolder.activeSelf && DDOL_Background.Instance.goodJobAnimHolder != null)
            {
				DDOL_Background.Instance.goodJobAnimHolder.SetActive(false);
			}
			if (is_active)
			{
				if (DDOL_Background.Instance.ShopPzBackground.GetComponent<UITexture>().alpha != 0){
					DDOL_Background.Instance.ShopPzBackground.PlayReverse();
				}
				if (DDOL_Background.Instance.othersBackground.GetComponent<UITexture>().alpha != 0)
				{
					DDOL_Background.Instance.othersBackground.PlayReverse();
				}
				if (DDOL_Background.Instance.homeBackground.GetComponent<UITexture>().alpha != 1)
				{
					DDOL_Background.Instance.homeBackground.PlayForward();
				}
			}
		}else if (stage == Main.add_coins || stage == Main.googleplus || stage == Main.facebook)
        {

		}
		else if (stage == Main.shop || stage == Main.private_zone)
		{
			if (DDOL_Background.Instance.ShopPzBackground.GetComponent<UITexture>().alpha != 1)
			{
				DDOL_Background.Instance.ShopPzBackground.PlayForward();
			}
		}else
        {
			if (DDOL_Background.Instance.othersBackground.GetComponent<UITexture>().alpha != 1)
			{
				DDOL_Background.Instance.othersBackground.PlayForward();
			}
		}
		// Any screen other than home and the coin and social screens fades the home background
		// out.
		if (stage != Main.home && stage != Main.add_coins && stage != Main.googleplus && stage != Main.facebook)
		{
			if (DDOL_Background.Instance.homeBackground.GetComponent<UITexture>().alpha != 0)
			{
				DDOL_Background.Instance.homeBackground.PlayReverse();
			}
			// The daily reward popup toggles the current screen the opposite way, hiding it while
			// the reward shows and restoring it when the reward is hidden.
			if (stage == Main.daily_reward) SetState(current, !is_active);
		}

		//toggle du goodjob
		if(stage == Main.goodjob_classic || stage == Main.goodjob_hardspot || stage == Main.goodjob_twoplayers) {
			if(isIG && is_active)
            {
				if (DDOL_Background.Instance.goodJobAnimHolder != null && stage != Main.goodjob_twoplayers)
				{
					delayPosAnimGoodJob(is_active);
				}

				InGame.I.MakeAnim (true);
				HUD.I.HideSelf (true);
			}else
            {
				DDOL_Background.Instance.goodJobAnimHolder.SetActive(false);
			}
		}

		//Show Tutorial Shop
		if (stage == Main.shop && GetComponent<DailyReward>() != null) {
			if (GetComponent<DailyReward>().firstDaily) {
				Shop shop = Main.shop.GetComponent<Shop>();
				shop.TutoState(0);
			}else Main.shop.GetComponent<Shop>().mask.SetActive(false);
		}

		if (isMenu) {
			if (stage == Main.shop && is_active) {
				CheckNewPlanche();
			}
		}
	}

	void CheckNewPlanche() {
		Shop shop = Main.shop.GetComponent<Shop>();
		if (Shop.newPictureAvailable) {
			shop.NewPlancheAnim ();
		}
	}

	/// <summary>
	/// Shrinks the holder to 0.7 when nb_inapp is zero, then enables exactly one randomly chosen
	/// animation; integer Random.Range excludes the upper bound, so every index can come up.
	/// </summary>
	void delayPosAnimGoodJob(bool is_active)
    {
		if(Achievements.I.nb_inapp.Value == 0)
			DDOL_Background.Instance.goodJobAnimHolder.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		else
			DDOL_Background.Instance.goodJobAnimHolder.transform.localScale = new Vector3(1f, 1f, 1f);

		int randomAnim = Random.Range(0, DDOL_Background.Instance.goodJobAnim.Length);
		for (int i = 0; i < DDOL_Background.Instance.goodJobAnim.Length; i++) {
			DDOL_Background.Instance.goodJobAnim [i].SetActive(i == randomAnim);
		}
		DDOL_Background.Instance.goodJobAnimHolder.SetActive(is_active);
	}

	/// <summary>
	/// Either makes the screen visible and clickable on its own layer or sets both masks to 0,
	/// hiding it and blocking its input. Example: layer 9 gives mask 1 &lt;&lt; 9 = 512.
	/// </summary>
	void SetCamera(GameObject stage, bool ok) {
		int mask = 0;
		if (ok) mask = 1 << stage.layer;
		GameObject cam = SuckLess.Get(stage, "Camera");
		SuckLess.Get<UICamera>(cam).eventReceiverMask = SuckLess.Get<Camera>(cam).cullingMask = mask;
	}

	void SetCameraMask(GameObject stage, int layer) {
		GameObject cam_obj = SuckLess.Get(stage, "Camera");
		UICamera cam = SuckLess.Get<UICamera>(cam_obj);
		// Layer 0 is read as off and yields mask 0.
		int mask = layer == 0 ? 0 : (1 << layer);
		SuckLess.Get<Camera>(cam_obj).cullingMask = mask;
		cam.eventReceiverMask = mask;
	}

	/// <summary>
	/// Handles back in priority order: close the rate dialog; in game, press the matching pause,
	/// continue or next-game button, or hide the ad retry and end popups; from the shop or private
	/// zone with no popup, go home or start a new game; close any popup; otherwise show the bs
	/// screen paired with current.
	/// </summary>
	public void OnBack() {
		if (DDOL_Ask4Rate.Instance.popup_Ask4Rate.gameObject.activeSelf) {
			DDOL_Ask4Rate.Instance.popup_Ask4Rate.close ();
		} else {
		if (current == Main.ingame) {
			if (popup == null && !InGame.I.videoRewards_Retry.isActive && !InGame.I.gameFinished.isActive) {
				SuckLess.Find<RunClick> (HUD.I, "BTN Pause").OnClick ();
				return;
			}
			if (popup == Main.pause) {
				SuckLess.Find<RunClick>(Main.pause, "BTN Continue").OnClick();
				return;
			}
			if (popup == Main.goodjob_classic) {
				SuckLess.Find<RunClick>(Main.goodjob_classic, "BTN Next Game").OnClick();
				return;
			}
			if (popup == Main.goodjob_twoplayers) {
				SuckLess.Find<RunClick>(Main.goodjob_twoplayers, "BTN Next Game").OnClick();
				return;
			}
			if (InGame.I.videoRewards_Retry.isActive) {
				if (Pref.I.Sound.Value) {
					MakeSound.I.sfx_menu_back.P();
				}
				PluginScript.Instance.track("unityads/clicknovideo/" + InGame.I.videoRewards_Retry.RewardType);
				InGame.I.videoRewards_Retry.hidePopup();
				return;
			}
			if (InGame.I.gameFinished.isActive) {
				InGame.I.gameFinished.hidePopup();
				return;
			}
		}

		if (current == Main.shop || current == Main.private_zone) {
            if (popup == null)
            {
                // Back does nothing on the shop while firstDaily is set.
                if (current == Main.shop && GetComponent<DailyReward>().firstDaily)
                {
					return;
                }
				if (back_to_home)
				{
					Show(Main.home);
				}else
				{
					InGame.I.NewGame();
				}
				
				return;
			}
		}

		//BACK POUR LES POPUPS
		if (popup != null) {
			if (popup == Main.daily_reward) {
				DailyReward dr = GetComponent<DailyReward>();
				dr.doDisable();
				// The reward popup just closes unless this is the first daily, the shop tutorial
				// is pending, the price still equals the first price, and money plus the first
				// reward reaches it; only then does the shop open instead.
				if (!dr.firstDaily || (dr.firstDaily && 
					((!Pref.I.TutoShop.Value || 
					(Pref.I.TutoShop.Value && 
					(CloudManager.Instance.shopPrice != Pref.firstPrice || 
					(Pref.I.Money.Value + DailyReward.values[0] < CloudManager.Instance.shopPrice)))))))
				{
					ClosePopup();
					// Closing clears firstDaily and, if set, the shop tutorial flag, saving right
					// away.
					dr.firstDaily = false;
					if (Pref.I.TutoShop.Value) {
						Pref.I.TutoShop.Value = false;
                        CloudManager.Instance.saveData();
                    }
				}else {
					Show(Main.shop);
				}
			}else {
				ClosePopup();
			}
			return;
		}

		//BACK POUR TOUT LE RESTE
		for (int i = 0; i < ss.Length; i++) {
			if (ss[i] == current) {
				Show(bs[i]);
				break;
			}
		}
		}
	}

	/// <summary>
	/// Returns current's index in ss, or -1 when current isn't listed.
	/// </summary>
	public int IndexOfCurrent() {
		for (int i = 0; i < ss.Length; i++) {
			if (ss[i] == current) return i;
		}
		return -1;
	}

	public int index { get { return IndexOfCurrent(); } }
}

using System;
using System.Collections.Generic;
using System.Reflection;
using PluginProps;
using UnityEngine;

/// <summary>
/// The one scene, "Main" (Automata neither isMenu nor isIG): the objects the scripts look up by name or hold in
/// fields, with the field values a scene would set. Every screen and popup is a child of "/Main" on a layer of its
/// own, with a "Camera" (Camera + UICamera) whose "Panel" (UIPanel) is the PSD root: its origin is the design's
/// top-left corner, and a PSD layer at (x, y) (pixels, y down) has its top-left corner there, i.e. on screen at
/// x, 600 - y. A button ("BTN …": ButtonSprite + BoxCollider) is at the origin of a positioned group, its captions
/// centred on it (see Button).
/// </summary>
public static class Scene {
	// The project's layers after Unity's own: one a stage
	static readonly string[] stageLayers = { "Home", "Mode", "Shop", "Private Zone", "Settings", "About", "Changelog",
		"InGame", "HUD", "EndGame", "Pause", "Daily Reward", "GoodJob Classic", "GoodJob TwoPlayers", "Add Coins",
		"Google+", "Facebook", "Alert", "Notice", "Rate", "DDOL" };

	// Achievement list entries, by VisualAchievement.index: translation id (texts id_title, id_descr) and the name the
	// game services know it by (MyEventHandler's names; entries 19, 22 and 26 carry a show's name there)
	static readonly string[,] achievements = {
		{ "facebook", "Fan" }, { "share", "Share Your Joy" }, { "one_star", "One Star" }, { "two_stars", "Two Stars" },
		{ "three_stars", "Three Stars" }, { "discovery", "The Ultimate Discovery" }, { "sprint", "Sprint to the Finish Line" },
		{ "friendly_game", "A Friendly Game" }, { "competitive", "Competitive Friends" }, { "best_spotter", "Who is the best Spotter?" },
		{ "star_collector", "Star Collector" }, { "collection", "Starting my collection" }, { "want_all", "I want'em All!" },
		{ "training", "Let's call it Training" }, { "clearly_best", "You are clearly the Best!" }, { "status_quo", "Status Quo" },
		{ "blind_eye", "Blind Eye" }, { "so_fast", "You are so Fast!" }, { "precision", "Precision is your Last Name" },
		{ "spot_1", "#1" }, { "spot_2", "#2 The Missing Rose" }, { "spot_3", "#3 Kitchen Mess" }, { "spot_4", "#4" },
		{ "spot_5", "#5 Garden Party" }, { "spot_6", "#6 The Great Pyramid Mystery" }, { "spot_7", "#7 Indoor Chase" },
		{ "spot_8", "#8" }, { "spot_9", "#9 A Truce for Christmas" }, { "spot_10", "#10 Through the Ages" } };

	// SoundsList's clips (field: Resources/Sfx name), besides the numbered ones made in Sounds()
	const string clips = "m_menu:music_menu m_defeat:music_defeat m_victory:music_victory j_daily:jingle_daily "
		+ "j_defeat:jingle_defeat sfx_back:sfx_menu_back sfx_buy:sfx_menu_buy sfx_click:sfx_menu_click "
		+ "sfx_cutSounds:sfx_menu_cutsounds sfx_haveFun:sfx_menu_havefun sfx_nextImage:sfx_menu_nextimage "
		+ "sfx_nextPage:sfx_menu_nextpage sfx_start:sfx_menu_start sfx_menu_wrong:sfx_menu_wrong "
		+ "sfx_achievement:sfx_ingame_achievment sfx_coinsLoop:sfx_ingame_coins_loop sfx_fingerLoop:sfx_ingame_finger_loop "
		+ "sfx_fingerPush:sfx_ingame_fingerpush sfx_fingearRealease:sfx_ingame_fingerrealease sfx_gong:sfx_ingame_gong "
		+ "sfx_hints:sfx_ingame_hints sfx_loosetime:sfx_ingame_loosetime sfx_pause:sfx_ingame_pause "
		+ "sfx_tac:sfx_ingame_tac sfx_tic:sfx_ingame_tic";

	public static void Load() {
		Host.LoadScene("Main", Build);
	}

	public static void Build() {
		LayerMask.layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		LayerMask.layers.AddRange(stageLayers);

		// Woken in this order: the notice first (Automata.Awake and early achievements use it), the sounds before
		// /Main (MagmaMenu binds MakeSound's sounds in its Start), /Main's Main component before its other scripts
		GameObject notice = AddStage(null, "Notice", 4, typeof(ShowAchievements));
		PanelOf(notice).GetComponent<UIPanel>().alpha = 0;
		Add(null, "CoroutineManager", typeof(EmptyBehaviour));
		GameObject services = Add(null, "Services", typeof(Pref), typeof(SaveObjects), typeof(Magic), typeof(MyEventHandler), typeof(PluginScript));
		services.GetComponent<Pref>().pref_lastMaxPicturesToBuy = new PlayerPreference("last_max_pictures_to_buy", 0);
		services.GetComponent<Magic>().generateOnlyFinger = true;		// the good-job confetti is made (Confetti)
		Achievements achieve = Add(null, "Achievements", typeof(Achievements)).GetComponent<Achievements>();
		Sounds();
		Add(null, "Music", typeof(Music));
		GameObject sounds = Add(null, "MakeSound", typeof(MakeSound));
		foreach (string loop in new[] { "sfx_ingame_coins_loop", "sfx_ingame_finger_loop" })
			Add(sounds, loop, typeof(AudioSource), typeof(SoundAutoName)).GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sfx/" + loop);
		Popup_Ask4Rate rate = RateDialog();
		CloudManager cloud = Add(null, "Cloud", typeof(CloudManager), typeof(DialogBoxDemoControlScript)).GetComponent<CloudManager>();
		cloud.GetComponent<DialogBoxDemoControlScript>().dialbox = rate.gameObject;
		cloud.firstGame = new PlayerPreferenceBool("first_game", true);
		cloud.neverAskRate = new PlayerPreferenceBool("never_ask_rate", false);
		cloud.neverAskShare = new PlayerPreferenceBool("never_ask_share", false);
		cloud.purchaseCount = new PlayerPreference("purchase_count", 0);
		GameObject ddol = Backgrounds();
		ddol.GetComponent<DDOL_Ask4Rate>().popup_Ask4Rate = rate;
		GameObject prefabs = Prefabs();
		notice.GetComponent<ShowAchievements>().prefab_achievement = prefabs.transform.Find("prefab_achievement").gameObject;

		GameObject main = Add(null, "Main", typeof(Main), typeof(Automata), typeof(DailyReward), typeof(MagmaMenu), typeof(GameServicesState));
		Automata a = main.GetComponent<Automata>();
		a.numberLaunch = new PlayerPreference("number_launch", 0);
		a.numberGoodJob = new PlayerPreference("number_good_job", 0);
		GameObject home = Home(main, a);
		GameObject mode = Mode(main);
		GameObject shop = Shop(main);
		GameObject zone = PrivateZone(main, ddol);
		GameObject settings = Settings(main, a);
		GameObject about = Page(main, "About", "about");
		GameObject changelog = Page(main, "Changelog", "changelog");
		GameObject hud = Hud(main, a);
		GameObject ingame = InGame(main, a, hud, prefabs);
		GameObject end = AddStage(main, "EndGame", 0, typeof(EndGame));
		Text(PanelOf(end), "lbl_end_game_title", 420, 150, "end_game_title");
		Label(PanelOf(end), "LBL Total Time", 420, 250, "");
		Label(PanelOf(end), "LBL Total Errors", 420, 300, "");
		GameObject pause = Pause(main, ddol);
		GameObject daily = Daily(main);
		GameObject goodjob = GoodJob(main, false);
		GameObject goodjob2p = GoodJob(main, true);
		GameObject coins = Page(main, "Add Coins", "add_coins");
		GameObject googleplus = AddStage(main, "Google+", 2, typeof(Stage));
		achieve.list = AchievementList(PanelOf(googleplus));
		Button(PanelOf(googleplus), "BTN Back", 20, 10);
		GameObject facebook = AddStage(main, "Facebook", 2, typeof(Stage));
		Text(PanelOf(facebook), "lbl_facebook_title", 420, 150, "facebook_title");
		Button(PanelOf(facebook), "BTN Facebook Oggy", 250, 280);
		Button(PanelOf(facebook), "BTN Facebook Magma", 590, 280);
		Button(PanelOf(facebook), "BTN Back", 20, 20);
		a.alert = AddStage(main, "Alert", 3);
		Label(PanelOf(a.alert), "lbl_alert", 250, 280, "", 500);

		// Automata's screens (ss[0] shows first) and where Back goes from each; popups go back by OnBack's own rules
		a.ss = new[] { home, mode, shop, zone, settings, about, changelog, ingame, hud, end, pause, daily, goodjob, goodjob2p, coins, googleplus, facebook };
		a.bs = new[] { home, home, home, home, home, settings, settings, home, home, home, home, home, home, home, home, home, home };
	}

	// ---- the singletons' objects ----

	static void Sounds() {
		SoundsList list = Add(null, "Sounds", typeof(SoundEventManager), typeof(SoundsList)).GetComponent<SoundsList>();
		List<string> pairs = new List<string>(clips.Split(' '));
		for (int i = 1; i <= 8; i++) pairs.Add("sfx_find" + i + ":sfx_ingame_find" + i);
		for (int i = 1; i <= 6; i++) pairs.Add("m_ingame" + i + ":Music_ingame" + i);
		for (int i = 1; i <= 3; i++) pairs.Add("sfx_star" + i + ":sfx_ingame_star" + i);
		foreach (string p in pairs) {
			string[] kv = p.Split(':');
			typeof(SoundsList).GetField(kv[0]).SetValue(list, new RefAudioClip { name = kv[1] });
		}
		list.sfx_wrong = new RefAudioClip[4];
		string[] wrong = { "sfx_ingame_wrong", "rire_cafard2", "rire_cafard3", "rire_cafard4" };
		for (int i = 0; i < 4; i++) list.sfx_wrong[i] = new RefAudioClip { name = wrong[i] };
	}

	// The rate / share dialog: its own camera over everything; the box is shown by DialogBoxDemoControlScript
	static Popup_Ask4Rate RateDialog() {
		GameObject panel = PanelOf(AddStage(null, "Rate", 5));
		GameObject box = Add(panel, "Ask4Rate", typeof(Popup_Ask4Rate));
		box.SetActive(false);
		Popup_Ask4Rate p = box.GetComponent<Popup_Ask4Rate>();
		Text(box, "lbl_ask4rate", 250, 200, "ask4rate_text", 500, 60);
		p.btnYes = Button(box, "BTN Rate Yes", 250, 300).gameObject;
		p.btnLater = Button(box, "BTN Rate Later", 420, 300).gameObject;
		p.btnNever = Button(box, "BTN Rate Never", 590, 300).gameObject;
		p.pubs = Add(box, "Ask4Rate Pubs");
		return p;
	}

	// The backgrounds behind every screen, the home and good-job animations, and the DDOL_* holders
	static GameObject Backgrounds() {
		GameObject root = AddStage(null, "DDOL", -1, typeof(DDOL_Mode), typeof(DDOL_Background), typeof(DDOL_Pause), typeof(DDOL_PrivateZone), typeof(DDOL_Ask4Rate));
		GameObject panel = PanelOf(root);
		DDOL_Background bg = root.GetComponent<DDOL_Background>();
		TweenAlpha[] fades = new TweenAlpha[3];
		string[] names = { "bg_home", "bg_shop_private_zone", "bg_others" };
		for (int i = 0; i < 3; i++) {
			UITexture t = Widget<UITexture>(panel, names[i], 0, 0, 1000, 600);
			t.alpha = 0;
			fades[i] = t.gameObject.AddComponent<TweenAlpha>();
			fades[i].from = 0;
			fades[i].to = 1;
			fades[i].enabled = false;
		}
		bg.homeBackground = fades[0];
		bg.ShopPzBackground = fades[1];
		bg.othersBackground = fades[2];
		GameObject anim = Add(panel, "HomeAnim", typeof(HomeAnim));
		Widget<UISprite>(anim, "home_anim", 700, 380, 200, 200).gameObject.AddComponent<AnimLive>();
		bg.homeAnim = new[] { anim };
		bg.s_homeAnim = anim.GetComponent<HomeAnim>();
		bg.goodJobAnimHolder = Add(panel, "GoodJobAnim");
		bg.goodJobAnim = new[] { Widget<UISprite>(bg.goodJobAnimHolder, "goodjob_anim_1", 50, 300, 200, 200).gameObject,
			Widget<UISprite>(bg.goodJobAnimHolder, "goodjob_anim_2", 750, 300, 200, 200).gameObject };
		bg.goodJobAnimHolder.SetActive(false);
		return root;
	}

	// What the game instantiates: templates under an inactive root (a copy of an active template is active)
	static GameObject Prefabs() {
		GameObject root = Add(null, "Prefabs");
		root.SetActive(false);
		foreach (string name in new[] { "prefab_found", "prefab_found2", "prefab_error" }) {
			UISprite s = Widget<UISprite>(root, name, 0, 0, 60, 60);
			s.pivot = UIWidget.Pivot.Center;
			s.spriteName = name == "prefab_error" ? "ingame_cross" : "ingame_spot_green";
		}
		GameObject notice = Add(root, "prefab_achievement");
		notice.layer = LayerMask.NameToLayer("Notice");
		Label(notice, "lbl_achiev_unlock", 0, 0, "", 600);
		Label(notice, "lbl_achiev_title", 0, 40, "", 600);
		return root;
	}

	// ---- screens and popups ----

	static GameObject Home(GameObject main, Automata a) {
		GameObject stage = AddStage(main, "Home", 0, typeof(Home));
		GameObject p = PanelOf(stage);
		// The title and the logo (French image under a French system language), centred across the screen
		GameObject title = Add(p, "Title", typeof(AlignCenter), typeof(PSD_AlignCenter));
		UITexture logo = Widget<UITexture>(title, "home_logo", 350, 120, 300, 60);
		SwitchLogo sw = logo.gameObject.AddComponent<SwitchLogo>();
		sw.baseName = "Logos/logo_en";
		sw.frName = "Logos/logo_fr";
		title.GetComponent<PSD_AlignCenter>().all = new UIWidget[] { Text(title, "lbl_home_title", 400, 40, "home_title", 200), logo };
		Label(p, "LBL Coins", 420, 90, "");
		Buttons(p, "BTN Play", 420, 220, "BTN Shop", 250, 330, "BTN Private Zone", 590, 330, "BTN Settings", 830, 20,
			"BTN Quit", 20, 20, "BTN Buy More Coins", 600, 90, "BTN Google+", 420, 420,
			"BTN Facebook", 20, 540, "BTN More Games", 185, 540, "BTN Other Games", 350, 540, "BTN AppOfDay", 515, 540,
			"BTN Share", 680, 540);
		// Two plain buttons: an icon and its caption (ButtonICN sizes the collider), a caption alone (ColliderSize)
		GameObject youtube = Add(p, "BTN Youtube", typeof(ButtonICN));
		youtube.transform.localPosition = new Vector3(730, -485, 0);
		Widget<UISprite>(youtube, "ICN", 0, 0, 30, 30).pivot = UIWidget.Pivot.Left;
		Text(youtube, "LBL", 100, 0, "youtube", 150).pivot = UIWidget.Pivot.Left;
		Text(p, "BTN Magma News", 845, 540, "magma_news").gameObject.AddComponent<ColliderSize>();
		a.alert_newPlanche = Text(p, "lbl_new", 300, 300, "new").gameObject;
		a.alert_newPlanche.SetActive(false);
		Add(p, "Background", typeof(OtherGameButton));
		return stage;
	}

	static GameObject Mode(GameObject main) {
		GameObject stage = AddStage(main, "Mode", 0, typeof(ModeScreen), typeof(Stage));
		GameObject p = PanelOf(stage);
		Text(p, "lbl_mode_title", 420, 40, "mode_title");
		AnimLive bump = Button(p, "BTN Go Play", 420, 450).ws[0].gameObject.AddComponent<AnimLive>();
		Choose mode = Chooser(p, "Choose Mode", bump, "BTN Classic", 100, 150, "BTN Fast", 300, 150, "BTN Blind", 500, 150, "BTN Two Players", 700, 150);
		Choose diff = Chooser(p, "Choose Difficulty", bump, "BTN Easy", 200, 300, "BTN Medium", 420, 300, "BTN Hard", 640, 300);
		diff.gameObject.AddComponent<TextureChooseAlign>().texture = Widget<UITexture>(p, "diff_strip", 200, 350, 600, 20);
		Button(p, "BTN Back", 20, 20);
		return stage;
	}

	static GameObject Shop(GameObject main) {
		GameObject stage = AddStage(main, "Shop", 0, typeof(Shop), typeof(Stage));
		GameObject p = PanelOf(stage);
		Shop shop = stage.GetComponent<Shop>();
		Text(p, "lbl_shop_title", 420, 20, "shop_title");
		shop.totalCoins = new UIWidget[] { Widget<UISprite>(p, "shop_icn_coins", 760, 20, 30, 30), Label(p, "LBL Coins", 800, 20, "") };
		UISprite frame = Widget<UISprite>(p, "tmp_picture_border", 250, 120, 500, 300);
		shop.slideshow = Slides(p, "Slideshow", frame, false);
		shop.slideshowPack = Add(p, "Slideshow Pack", typeof(Slideshow)).GetComponent<Slideshow>();
		shop.slideshowPack.target.widg = frame;
		Widget<UITexture>(shop.slideshowPack.gameObject, "Pack 0", 250, 120, 500, 300);
		Widget<UITexture>(shop.slideshowPack.gameObject, "Pack 1", 250, 120, 500, 300);
		Widget<UISprite>(p, "shop_bg_images_ident", 420, 430, 160, 30);
		Label(p, "lbl_image_ident", 420, 430, "");
		Text(p, "lbl_comingsoon", 420, 250, "coming_soon");
		shop.btnPrev = Button(p, "BTN Shop Prev", 60, 250).gameObject;
		shop.btnNext = Button(p, "BTN Shop Next", 790, 250).gameObject;
		shop.btnBuy = Button(p, "BTN Buy With Coins", 300, 490, 190, "buy_with_coins");
		shop.icnCoins = Widget<UISprite>(p, "shop_icn_coin_buy", 500, 490, 30, 30);
		shop.lblCoins = Label(p, "lbl_price_left", 540, 490, "", 100).GetComponent<PSD_Layer>();
		shop.btnBack = Button(p, "BTN Back", 20, 20, 150, "back", "back");
		foreach (UIWidget w in shop.btnBuy.ws) w.gameObject.AddComponent<AnimLive>().enabled = false;
		foreach (UIWidget w in shop.btnBack.ws) w.gameObject.AddComponent<AnimLive>().enabled = false;
		shop.btnPrivateZone = Button(p, "BTN Private Zone", 790, 490).gameObject;
		shop.mask = Widget<UISprite>(p, "shop_tuto_mask", 0, 0, 1000, 600).gameObject;
		shop.fingers = new[] { Text(p, "lbl_tuto_buy", 300, 440, "tuto_buy", 250).gameObject, Text(p, "lbl_tuto_back", 20, 60, "tuto_back", 250).gameObject };
		shop.coinsDecrement = Label(p, "lbl_coins_decrement", 800, 50, "").gameObject.AddComponent<TweenPosition>();
		shop.icn_newPicture = Text(p, "lbl_new_picture", 700, 130, "new").gameObject;
		foreach (GameObject g in new[] { shop.mask, shop.fingers[0], shop.fingers[1], shop.coinsDecrement.gameObject, shop.icn_newPicture })
			g.SetActive(false);
		foreach (GameObject f in shop.fingers) f.AddComponent<TweenPosition>().enabled = false;
		return stage;
	}

	static GameObject PrivateZone(GameObject main, GameObject ddol) {
		GameObject stage = AddStage(main, "Private Zone", 0, typeof(Stage));
		GameObject p = PanelOf(stage);
		Text(p, "lbl_private_zone_title", 420, 20, "private_zone_title");
		Label(p, "LBL Coins", 800, 20, "");
		UISprite frame = Widget<UISprite>(p, "private_picture_frame", 250, 120, 500, 300);
		frame.gameObject.AddComponent<ForceAlpha>();		// a frame for the slides, not drawn itself
		Slideshow slides = ddol.GetComponent<DDOL_PrivateZone>().slideshow = Slides(p, "Panel My Images", frame, true);
		slides.prev = Button(p, "BTN Prev", 60, 250).gameObject;
		slides.next = Button(p, "BTN Next", 790, 250).gameObject;
		Buttons(p, "BTN Play Current", 420, 490, "BTN Shop", 790, 490, "BTN Back", 20, 20);
		Text(p, "private_btn_shop_indice", 950, 490, "badge", 30);
		Text(p, "goodjob_icn_alert", 700, 440, "can_buy", 290);
		return stage;
	}

	static GameObject Settings(GameObject main, Automata a) {
		GameObject stage = AddStage(main, "Settings", 0, typeof(Stage));
		GameObject p = PanelOf(stage);
		Text(p, "lbl_settings_title", 420, 20, "settings_title");
		Switch(p, "BTN Sound", 250, 150, false);
		Switch(p, "BTN Music", 550, 150, false);
		Buttons(p, "BTN About", 100, 280, "BTN Changelog", 300, 280, "BTN Tuto", 500, 280, "BTN Video", 700, 280,
			"BTN Privacy Policy", 250, 400, "BTN Back", 20, 20);
		Button(p, "BTN Restore Purchase", 550, 400).gameObject.AddComponent<KillMeIfNecessary>().KillMeIfNoInApp = true;
		// Locked until the first game and the tutorial are done (MagmaMenu)
		a.homeButtons = new[] { SuckLess.Find(p.transform, "BTN Tuto") };
		return stage;
	}

	// A screen or popup with a title, a text and Back
	static GameObject Page(GameObject main, string name, string id) {
		GameObject stage = AddStage(main, name, name == "Add Coins" ? 2 : 0, typeof(Stage));
		Text(PanelOf(stage), "lbl_" + id + "_title", 420, 40, id + "_title");
		Text(PanelOf(stage), "lbl_" + id + "_text", 200, 150, id + "_text", 600, 200).gameObject.AddComponent<PSD_Text>().size = new Vector2(600, 200);
		Button(PanelOf(stage), "BTN Back", 20, 20);
		return stage;
	}

	// The round's top bar: pause, the marks of the spots, the clock, hints, blind stop, and the extra-time offer
	static GameObject Hud(GameObject main, Automata a) {
		GameObject stage = AddStage(main, "HUD", 1, typeof(HUD));
		GameObject p = PanelOf(stage);
		HUD hud = stage.GetComponent<HUD>();
		hud.panel_alpha = p.AddComponent<TweenAlpha>();
		hud.panel_alpha.from = 0;
		hud.panel_alpha.to = 1;
		hud.panel_alpha.enabled = false;
		Button(p, "BTN Pause", 10, 5);
		// Hint button: two captions (rest, pressed) a number of hints left, 0 to 2 (ButtonSprite.index)
		Button(p, "BTN Help", 700, 5, 140, "hints_0", "hints_0", "hints_1", "hints_1", "hints_2", "hints_2");
		Button(p, "BTN Blind Stop", 860, 5);
		Add(p, "Marks");
		foreach (string m in new[] { "ingame_spot_bg", "ingame_spot_green_on", "ingame_spot_blue_on" })
			Widget<UISprite>(p, m, 120, 8, 20, 20);
		Widget<UITexture>(p, "ingame_timer_bg", 120, 32, 560, 6);
		Widget<UITexture>(p, "ingame_timer_bar", 120, 32, 560, 6);
		Label(p, "Clock", 690, 28, "", 60);
		GameObject offer = Add(Add(p, "Popup_Continue"), "Continue", typeof(BTN_popupUnityAds));
		BTN_popupUnityAds ads = offer.GetComponent<BTN_popupUnityAds>();
		Text(offer, "lbl_extra_time", 250, 200, "extra_time", 500, 60);
		ads.btnYes = Button(offer, "BTN Video Yes", 330, 300).gameObject;
		ads.btnNo = Button(offer, "BTN Video No", 510, 300).gameObject;
		a.popupContinue = ads;
		GameObject finish = Add(p, "Popup_Finish", typeof(FinishGame));
		finish.SetActive(false);
		a.popupEndGame = finish.GetComponent<FinishGame>();
		return stage;
	}

	// The two picture panels (left and right halves under the HUD) with their picture windows, and the tutorial hand
	static GameObject InGame(GameObject main, Automata a, GameObject hud, GameObject prefabs) {
		GameObject stage = AddStage(main, "InGame", 0, typeof(InGame));
		GameObject p = PanelOf(stage);
		InGame g = stage.GetComponent<InGame>();
		g.firstLaunch = false;		// one scene: the first NewGame shows the round as the later ones do
		g.musicPlayed = new PlayerPreference("music_played", 0);
		g.prefab_found = prefabs.transform.Find("prefab_found").gameObject;
		g.prefab_found2 = prefabs.transform.Find("prefab_found2").gameObject;
		g.prefab_error = prefabs.transform.Find("prefab_error").gameObject;
		g.videoRewards_Retry = a.popupContinue;
		g.gameFinished = a.popupEndGame;
		PSD_Import[] sides = new PSD_Import[2];
		for (int i = 0; i < 2; i++) {
			GameObject side = Add(p, i == 0 ? "Left" : "Right", typeof(PSD_Import), typeof(Panel), typeof(UIPanel), typeof(BoxCollider));
			side.GetComponent<Panel>().side = i == 0;
			side.GetComponent<Panel>().ecartTop = 35;
			Add(side, "Contents", typeof(PSD_Import));
			sides[i] = side.GetComponent<PSD_Import>();
		}
		g.lpsd = sides[0];
		g.rpsd = sides[1];
		g.lWindow = Add(p, "lWindow", typeof(Differences)).GetComponent<Differences>();
		g.rWindow = Add(p, "rWindow", typeof(Differences)).GetComponent<Differences>();
		g.lWindow.mobileMaterial = new Material(Shader.Find("Unlit/Texture"));
		g.rWindow.mobileMaterial = new Material(Shader.Find("Unlit/Texture"));
		g.FX = Add(p, "FX");
		Tuto_Classic tuto = Add(p, "Tuto", typeof(Tuto_Classic)).GetComponent<Tuto_Classic>();
		tuto.pointer = Add(tuto.gameObject, "tuto_hand", typeof(GUI_Texture), typeof(TweenPosition));
		UISprite found = Widget<UISprite>(tuto.gameObject, "tuto_found", 0, 0, 80, 80);
		found.pivot = UIWidget.Pivot.Center;
		tuto.found = found.gameObject;
		Text(tuto.found, "lbl_tuto_find", -100, 45, "tuto_find", 200);
		tuto.HandTargetMove = Add(tuto.gameObject, "tuto_hand_target").transform;
		ButtonSprite help = SuckLess.Find<ButtonSprite>(hud, "BTN Help");
		tuto.btn_Hint = help;
		tuto.btns_Hint = new AnimLive[help.ws.Length];
		for (int i = 0; i < help.ws.Length; i++) {
			tuto.btns_Hint[i] = help.ws[i].gameObject.AddComponent<AnimLive>();
			tuto.btns_Hint[i].enabled = false;
		}
		return stage;
	}

	static GameObject Pause(GameObject main, GameObject ddol) {
		GameObject stage = AddStage(main, "Pause", 2, typeof(Stage));
		GameObject p = PanelOf(stage);
		Text(p, "lbl_pause_title", 420, 100, "pause_title");
		Buttons(p, "BTN Continue", 420, 200, "BTN Retry Game", 420, 260);
		ddol.GetComponent<DDOL_Pause>().btnHome = Button(p, "BTN Pause Home", 420, 320);
		Switch(p, "BTN Global Sound", 420, 400, true);
		return stage;
	}

	// Welcome gift (first show) or the 2-, 3- and 4-day streak (later shows)
	static GameObject Daily(GameObject main) {
		GameObject stage = AddStage(main, "Daily Reward", 2, typeof(Stage));
		GameObject p = PanelOf(stage);
		DailyReward d = main.GetComponent<DailyReward>();
		d.lastPlay = new PlayerPreferenceDateTime("daily_last_play", DateTime.MinValue);
		d.consecutivePlay = new PlayerPreference("daily_consecutive_play", 0);
		d.isFirstLaunch = new PlayerPreferenceBool("daily_first_launch", true);
		d.showCount = new PlayerPreference("daily_show_count", 0);
		d.alreadyShowed = new PlayerPreferenceBool("daily_already_showed", false);
		d.lbl_title = d.lbl_titleWelcomeBack = Label(p, "lbl_title_welcome", 350, 60, "", 300);
		d.lbl_welcomeBack = Label(p, "lbl_welcome_back", 250, 110, "", 500);
		GameObject welcome = Add(p, "Welcome");
		d.lbl_welcome = Label(welcome, "lbl_welcome", 300, 250, "", 400);
		GameObject days = Add(p, "Days");
		UILabel[] day = new UILabel[3];
		GameObject[] mask = new GameObject[3], complete = new GameObject[3], check = new GameObject[3];
		d.lbl_coins = new Transform[3];
		for (int i = 0; i < 3; i++) {
			int x = 150 + 250 * i, n = i + 2;
			mask[i] = Widget<UISprite>(days, "mask_" + n, x, 190, 200, 120).gameObject;
			check[i] = Widget<UISprite>(days, "checked_" + n, x, 160, 30, 30).gameObject;
			day[i] = Label(days, "lbl_day_" + n, x, 200, "");
			d.lbl_coins[i] = Label(days, "lbl_coins_" + n, x, 240, "").transform;
			complete[i] = Text(days, "lbl_complete_" + n, x, 280, "day_complete").gameObject;
			complete[i].SetActive(false);
			check[i].SetActive(false);
		}
		d.lbl_TwoDays = day[0];
		d.lbl_ThreeDays = day[1];
		d.lbl_FourDays = day[2];
		d.TwoDaysMask = mask[0];
		d.ThreeDaysMask = mask[1];
		d.FourDaysMask = mask[2];
		d.TwoDaysComplete = complete[0];
		d.ThreeDaysComplete = complete[1];
		d.FourDaysComplete = complete[2];
		d.TwoDaysChecked = check[0];
		d.ThreeDaysChecked = check[1];
		d.FourDaysChecked = check[2];
		d.welcomeElems = new[] { welcome };
		d.dailyElems = new[] { days };
		Button(p, "BTN Thanks", 420, 480);
		return stage;
	}

	// A round's results: stars (one player) or the two players' faces and crowns
	static GameObject GoodJob(GameObject main, bool two) {
		GameObject stage = AddStage(main, two ? "GoodJob TwoPlayers" : "GoodJob Classic", 2, typeof(GoodJob));
		GameObject p = PanelOf(stage);
		Text(p, "lbl_goodjob_title", 420, 40, two ? "good_job_2p" : "good_job");
		if (two) {
			Texture[] faces = new Texture[5];
			for (int i = 0; i < 5; i++) faces[i] = new Texture2D(120, 100) { name = "common_star_face" + (5 - i) };
			// GoodJob gives "Star Right" player 1's result and "Star Left" player 2's
			for (int i = 0; i < 2; i++) {
				int x = i == 0 ? 250 : 630, n = i + 1;
				StarFace f = Add(p, i == 0 ? "Star Right" : "Star Left", typeof(StarFace)).GetComponent<StarFace>();
				f.target = Widget<UITexture>(p, "face_p" + n, x, 100, 120, 100);
				f.crown = Text(p, "crown_p" + n, x, 70, "winner").GetComponent<PSD_Layer>();
				f.star_textures = faces;
				Label(p, "lbl_count_p" + n, x, 220, "");
				Label(p, "LBL Total Errors P" + n, x, 260, "");
			}
			Label(p, "lbl_total", 420, 220, "");
			Text(p, "goodjob2p_icn_alert", 760, 420, "badge", 30);
		} else {
			string[] star = { "left", "center", "right" };
			for (int i = 0; i < 3; i++) {
				UISprite s = Widget<UISprite>(p, "goodjob_star_" + star[i] + "_on", 330 + 120 * i, 90, 60, 60);
				s.gameObject.AddComponent<AnimLive>();
				Label(s.gameObject, "lbl_star_" + star[i], 20, 20, "*", 20);
			}
			Label(p, "LBL Errors", 250, 180, "");
			Label(p, "LBL Total Errors", 550, 180, "");
			Label(p, "LBL Time Used", 250, 220, "");
			Label(p, "LBL Total Time", 550, 220, "");
			Label(p, "LBL Time Left", 250, 260, "");
			GameObject confetti = Add(p, "Confetti", typeof(Confetti));
			Confetti c = confetti.GetComponent<Confetti>();
			c.origin = Add(confetti, "Confetti1", typeof(ParticleSystem), typeof(ParticleSystemRenderer));
			Material m = new Material(Shader.Find("Particles/Alpha Blended"));
			c.materials = new[] { m, m };
			c.colors = new[] { new Color(1, 0, 0, 1), new Color(1, 1, 0, 1), new Color(0, 1, 0, 1), new Color(0, 0, 1, 1) };
		}
		Label(p, "lbl_increment_credit", 550, 260, "");
		Text(p, "goodjob_icn_alert", 590, 380, "can_buy", 290);
		Buttons(p, "BTN Next Game", 420, 330, "BTN Retry Game", 250, 430, "BTN New Game", 420, 430, "BTN Shop", 590, 430, "BTN Home", 420, 510);
		return stage;
	}

	// The achievement list (in the Google+ popup): one entry an achievement, stacked by StackChildren
	static VisualAchievement[] AchievementList(GameObject p) {
		Text(p, "lbl_achievements_title", 420, 10, "googleplus_title");
		GameObject list = Add(p, "Achievement List", typeof(StackChildren), typeof(UIDragObject), typeof(BoxCollider));
		list.transform.localPosition = new Vector3(100, -50, 0);
		StackChildren stack = list.GetComponent<StackChildren>();
		stack.drag = list.GetComponent<UIDragObject>();
		stack.refresh = true;
		VisualAchievement[] all = new VisualAchievement[achievements.GetLength(0)];
		for (int i = 0; i < all.Length; i++) {
			GameObject e = Add(list, "Achievement " + i, typeof(VisualAchievement));
			all[i] = e.GetComponent<VisualAchievement>();
			all[i].index = i;
			all[i].translation = achievements[i, 0];
			all[i].achievID = new Achievement { idIOS = achievements[i, 0], idAndroid = achievements[i, 1] };
			Widget<UISprite>(e, "bg_logo_achievement", 0, 0, 800, 44);
			Widget<UISprite>(e, "tmp_logo_achievement_off", 5, 5, 34, 34);
			Widget<UISprite>(e, "tmp_logo_achievement_on", 5, 5, 34, 34);
			Label(e, "lbl_achievement_title", 50, 2, "", 400);
			Label(e, "lbl_achievement_label", 50, 22, "", 600, 20);
			Label(e, "lbl_achievement_percent", 700, 10, "", 80);
		}
		return all;
	}

	// ---- helpers ----

	// A screen or popup: on its own layer, with "Camera" (Camera + UICamera, one world unit a pixel) and its "Panel"
	// at the design's top-left corner; its camera draws and takes input on its layer (Automata switches them)
	static GameObject AddStage(GameObject parent, string name, float depth, params Type[] types) {
		GameObject stage = Add(parent, name, types);
		stage.layer = Math.Max(0, LayerMask.NameToLayer(name));
		GameObject cam = Add(stage, "Camera", typeof(Camera), typeof(UICamera), typeof(CameraRatio));
		Camera c = cam.GetComponent<Camera>();
		c.orthographicSize = 300;
		c.depth = depth;
		c.cullingMask = 1 << stage.layer;
		cam.GetComponent<UICamera>().eventReceiverMask = 1 << stage.layer;
		Add(cam, "Panel", typeof(UIPanel)).transform.localPosition = new Vector3(-PSD_UI.width / 2, PSD_UI.height / 2, 0);
		return stage;
	}

	static GameObject PanelOf(GameObject stage) {
		return stage.transform.Find("Camera/Panel").gameObject;
	}

	// An object under parent, on its layer, with its components (their serialised fields as Unity leaves them)
	static GameObject Add(GameObject parent, string name, params Type[] types) {
		GameObject g = new GameObject(name);
		if (parent != null) {
			g.transform.SetParent(parent.transform, false);
			g.layer = parent.layer;
		}
		foreach (Type t in types) Defaults(g.AddComponent(t));
		return g;
	}

	// Unity never leaves a serialised array, list or string null: it is empty
	static void Defaults(Component c) {
		if (!(c is MonoBehaviour)) return;
		for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (f.IsNotSerialized || f.IsInitOnly || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.GetValue(c) != null) continue;
				Type ft = f.FieldType;
				if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft == typeof(string)) f.SetValue(c, "");
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
			}
	}

	// A PSD layer: a widget whose top-left corner is at PSD pixel (x, y)
	static T Widget<T>(GameObject parent, string name, float x, float y, int w, int h) where T : UIWidget {
		T wd = Add(parent, name, typeof(T), typeof(PSD_Layer)).GetComponent<T>();
		wd.pivot = UIWidget.Pivot.TopLeft;
		wd.width = w;
		wd.height = h;
		wd.transform.localPosition = new Vector3(x, -y, 0);
		return wd;
	}

	// A label showing the translation of id (Translate)
	static UILabel Text(GameObject parent, string name, float x, float y, string id, int w = 150, int h = 30) {
		UILabel l = Widget<UILabel>(parent, name, x, y, w, h);
		l.gameObject.AddComponent<Translate>().id = id;
		return l;
	}

	// A label with a fixed text, or one the game writes
	static UILabel Label(GameObject parent, string name, float x, float y, string text, int w = 150, int h = 30) {
		UILabel l = Widget<UILabel>(parent, name, x, y, w, h);
		l.text = text;
		return l;
	}

	// "BTN Play Current" → "play_current": the caption's translation id
	static string Key(string button) {
		return button.Substring(4).ToLowerInvariant().Replace(' ', '_').Replace("+", "plus");
	}

	static void Buttons(GameObject parent, params object[] nxy) {
		for (int i = 0; i < nxy.Length; i += 3) Button(parent, (string)nxy[i], Convert.ToSingle(nxy[i + 1]), Convert.ToSingle(nxy[i + 2]));
	}

	static ButtonSprite Button(GameObject parent, string name, float x, float y) {
		return Button(parent, name, x, y, 150, Key(name));
	}

	// A button whose w x 30 area has its top-left corner at PSD (x, y): its group "grp_KEY" is placed at the area's
	// centre, the button at the group's origin and its captions (ButtonSprite.ws, one a state: "lbl_ID" showing the
	// translation of ID) centred on the button, so ButtonSprite's layout keeps it in place and hiding the button
	// hides them
	static ButtonSprite Button(GameObject parent, string name, float x, float y, int w, params string[] ids) {
		GameObject group = Add(parent, "grp_" + Key(name));
		group.transform.localPosition = new Vector3(x + w / 2f, -y - 15, 0);
		ButtonSprite b = Add(group, name, typeof(ButtonSprite)).GetComponent<ButtonSprite>();
		b.GetComponent<BoxCollider>().size = new Vector3(w, 30, 100);
		b.ws = new UIWidget[ids.Length];
		for (int i = 0; i < ids.Length; i++) b.ws[i] = Text(b.gameObject, "lbl_" + ids[i], -w / 2f, -15, ids[i], w);
		return b;
	}

	// A switch: rest and pressed captions, and its "on" / "off" marks (ButtonSprite.checkbox: [shown when isActive, else])
	static void Switch(GameObject parent, string name, float x, float y, bool activeMeansOff) {
		string k = Key(name);
		ButtonSprite b = Button(parent, name, x, y, 150, k, k);
		UILabel on = Text(b.gameObject, "lbl_" + k + "_on", 85, -15, "on", 60), off = Text(b.gameObject, "lbl_" + k + "_off", 85, -15, "off", 60);
		b.checkbox = activeMeansOff ? new[] { off.GetComponent<PSD_Layer>(), on.GetComponent<PSD_Layer>() } : new[] { on.GetComponent<PSD_Layer>(), off.GetComponent<PSD_Layer>() };
	}

	// A chooser (its object's name is its save key) and its choices: captions for "not chosen" (KEY) and "chosen" (KEY_on)
	static Choose Chooser(GameObject parent, string name, AnimLive bump, params object[] nxy) {
		Choose c = Add(parent, name, typeof(Choose)).GetComponent<Choose>();
		c.animPlay = bump;
		c.choices = new ButtonSprite[nxy.Length / 3];
		for (int i = 0; i < nxy.Length; i += 3) {
			string n = (string)nxy[i], k = Key(n);
			float x = Convert.ToSingle(nxy[i + 1]), y = Convert.ToSingle(nxy[i + 2]);
			c.choices[i / 3] = Button(c.gameObject, n, x, y, 150, k, k + "_on");
		}
		return c;
	}

	// A carousel of the pictures (ShopList: owned ones for the private zone, the others for the shop) shown in frame
	static Slideshow Slides(GameObject parent, string name, UIWidget frame, bool owned) {
		GameObject g = Add(parent, name, typeof(Slideshow), typeof(ShopList));
		g.GetComponent<ShopList>().private_zone = owned;
		Slideshow s = g.GetComponent<Slideshow>();
		s.target.widg = frame;
		return s;
	}

}

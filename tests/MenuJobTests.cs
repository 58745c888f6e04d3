/*
 * Menu tests write saved values with PlayerPrefs, launch the game on them, and then drive the
 * home, shop, settings, mode, private-zone and link screens. They use GameTest's taps, Back key
 * and waits, and check the stage, popup, screen print, money, music and saved keys that result.
 * Saved values are written before the launch call so the starting game reads them from the file.
 * PastTutorial and SetDaily are the shared setups. Relaunch checks what survives a restart on the
 * same saved file.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuJobTests : GameTest {
	[Fact]
	public void LaunchOpensHomeWithMoneyAndMenuMusic() {
		// Written before launch, so the coins label has to show exactly this saved amount.
		PlayerPrefs.SetInt("money", 55);
		LaunchPastWelcome();
		Assert.Equal("Home", Stage);
		Assert.Contains("LBL Coins: 55 coins", Screen);
		Assert.True(SoundEventManager.I.findcfg(SoundsList.I.m_menu).isPlaying);
	}

	[Fact]
	public void FirstLaunchPaysWelcomeGiftThenRunsShopTutorial() {
		// No tuto_shop key is written, so this is a first launch; the wait is 2.5 s instead of the
		// default 1.5 s before the welcome popup is checked.
		Launch(2.5f);
		Assert.Equal("Daily Reward", Popup);
		Assert.Contains("lbl_welcome: You get 200 coins!", Screen);
		Assert.Equal(200, Money);
		Tap("BTN Thanks");
		Assert.Equal("Shop", Stage);
		// The shop tutorial's buy caption is expected only after these eight seconds have passed.
		Host.Wait(8);
		Assert.Contains("lbl_tuto_buy", Screen);
		UIWidget[] back = Main.shop.GetComponent<Shop>().btnBack.ws;		// AnimLive: the tutorial sways Back's captions, the first copying the last, here mirrored
		back[1].GetComponent<AnimLive>().offset = new Vector2(10, 0);
		back[0].GetComponent<AnimLive>().inverseCopy = true;
		// The captions' x positions are recorded before the buy, so the later check measures only
		// the movement made after it.
		float[] x = back.Select(w => w.transform.localPosition.x).ToArray();
		Tap("BTN Buy With Coins");
		Assert.Equal(200 - Pref.firstPrice, Money);
		Host.Wait(1);
		Assert.Contains("lbl_tuto_back", Screen);
		// The two displacements from the recorded x are added: mirrored motion makes them cancel,
		// for example +3 and -3 give 0, which lies within the 0.1 tolerance.
		Assert.InRange(back[0].transform.localPosition.x - x[0] + back[1].transform.localPosition.x - x[1], -0.1f, 0.1f);		// mirrored
		Tap("BTN Back");
		Assert.Equal("Home", Stage);
		// Leaving the shop by Back must clear the saved shop-tutorial flag.
		Assert.False(Pref.I.TutoShop.Value);
		Tap("BTN Settings");		// Tuto is locked until the first game: its caption greyed
		Assert.Equal(new Color32(100, 100, 100, 255), (Color32)SuckLess.Find<ButtonSprite>(Main.settings, "BTN Tuto").ws[0].color);
	}

	[Fact]
	public void NextDayPaysTwoDayBonusOnce() {
		// A streak of 1 and a last play one day ago: the launch must raise the streak to 2 and pay
		// the bonus at index 1.
		SetDaily(1, 1);
		LaunchPastWelcome();
		Assert.Equal("Daily Reward", Popup);
		Assert.Equal(DailyReward.values[1], Money);
		Assert.Equal(2, PlayerPrefs.GetInt("daily_consecutive_play"));
		// A second launch on the same day must show no popup and leave the money unchanged.
		Relaunch();
		Assert.Null(Popup);
		Assert.Equal(DailyReward.values[1], Money);
	}

	// A gap of g >= 2 days: streak = min(streak, 3) - (g - 1), at least 0; a streak of 2 or 3 then pays its bonus.
	[Theory]
	[InlineData(5, 3, 1, 0)]
	[InlineData(4, 2, 2, 80)]
	[InlineData(1, 4, 0, 0)]
	public void GapShrinksStreak(int streak, int gap, int expected, int paid) {
		// Traced through the rule above: (5, 3) gives min(5,3)=3 minus 2 = 1 and pays nothing; (4,
		// 2) gives 3 minus 1 = 2 and pays 80; (1, 4) gives 1 minus 3 = -2, which is floored at 0.
		SetDaily(streak, gap);
		LaunchPastWelcome();
		Assert.Equal(expected, PlayerPrefs.GetInt("daily_consecutive_play"));
		Assert.Equal(paid, Money);
	}

	[Fact]
	public void ModeScreenChoiceIsUsedAndSaved() {
		PastTutorial();
		LaunchPastWelcome();
		Tap("BTN Play");
		Assert.Equal("Mode", Stage);
		Tap("BTN Fast");
		Tap("BTN Hard");
		Tap("BTN Go Play");
		Assert.Equal("InGame", Stage);
		Assert.IsType<Mode_Fast>(InGame.I.mode);
		// Fast with Hard is expected to give four differences and a zoom of 1.6.
		Assert.Equal(4, InGame.I.toFind.Count);
		Assert.Equal(1.6f, InGame.I.zoom_x);
		Relaunch();
		Tap("BTN Play");
		// After a restart the mode screen reopens on the saved choice, with Fast as mode index 1
		// and Hard as difficulty index 2.
		Assert.Equal(1, Main.mode.GetComponent<ModeScreen>().mode.selection);
		Assert.Equal(2, Main.mode.GetComponent<ModeScreen>().diff.selection);
	}

	[Fact]
	public void TutorialPlaysFirstPictureFreeThenRestoresMode() {
		PastTutorial();
		// These are the same indices the previous test saves for Fast and Hard; the end of this
		// test checks that they come back after the tutorial round.
		PlayerPrefs.SetInt("Choose Mode", 1);
		PlayerPrefs.SetInt("Choose Difficulty", 2);
		LaunchPastWelcome();
		Tap("BTN Settings");
		Tap("BTN Tuto");
		Assert.Equal("InGame", Stage);
		Assert.IsType<Mode_Free>(InGame.I.mode);
		Assert.Same(Pictures.Items[0], InGame.I.current_level);
		// The tutorial always plays the first picture, whose four differences have these names;
		// they are sorted so their order does not matter.
		Assert.Equal(new[] { "13", "20", "6", "7" }, InGame.I.toFind.Select(t => t.name).OrderBy(n => n));
		// Two minutes of waiting must not end a free round: no clock ends it.
		Host.Wait(120);
		Assert.True(InGame.I.playing);
		ButtonSprite hint = SuckLess.Find<ButtonSprite>(HUD.I, "BTN Help");
		TapSpots(1);
		// The hint button's state is pinned after the first find (6) and after the second (0).
		Assert.Equal(6, hint.state);
		TapSpots(1);
		Assert.Equal(0, hint.state);
		TapSpots(1);
		TapSpots(1);
		Host.Wait(3);
		Assert.Equal("GoodJob Classic", Popup);
		Tap("BTN Next Game");
		Assert.False(Pref.I.Tuto.Value);
		Assert.IsType<Mode_Fast>(InGame.I.mode);
		Assert.Equal(4, InGame.I.target_nb);
	}

	[Fact]
	public void ShopSellsPicturesAtRisingPrices() {
		PlayerPrefs.SetInt("money", 500);
		LaunchPastWelcome();
		Tap("BTN Shop");
		Assert.True(Automata.I.IsActiveLayer(Main.shop.layer));
		Assert.Contains("lbl_image_ident: 1 / 9", Screen);
		Tap("BTN Shop Next");
		Assert.Contains("lbl_image_ident: 2 / 9", Screen);
		// The second slide costs 136, so buying it from 500 leaves 364.
		Assert.Contains("lbl_price_left: 136", Screen);
		// Reads which picture the second slide shows before buying it, because buying removes it
		// from the slideshow (total 9 becomes 8).
		Picture bought = Pictures.Items[Main.shop.GetComponent<Shop>().slideshow.children[1].GetComponent<HasIndex>().index];
		Tap("BTN Buy With Coins");
		Assert.Equal(364, Money);
		Assert.True(bought.available.Value);
		Assert.Equal(1, PlayerPrefs.GetInt("stat_images_bought"));
		Assert.Contains("lbl_image_ident: 2 / 8", Screen);
		Assert.Contains("lbl_price_left: 408", Screen);
		// The next price is 408, more than the 364 left, so this buy must fail, show the alert and
		// keep the money unchanged.
		Tap("BTN Buy With Coins");
		Assert.Equal(364, Money);
		Assert.Contains("lbl_alert: " + TextManager.translate["not_enough_coins"], Screen);
		Pref.I.Money.Value = 100000;
		// With enough coins, eight more buys empty the slideshow, and the buy caption gives way to
		// the coming-soon label.
		for (int i = 0; i < 8; i++) Tap("BTN Buy With Coins");
		Assert.Contains("lbl_comingsoon", Screen);
		Assert.DoesNotContain("lbl_buy_with_coins", Screen);
	}

	[Fact]
	public void PrivateZonePlaysTheShownPicture() {
		PastTutorial();
		PlayerPrefs.SetInt("level_3_avaialbe", 1);
		PlayerPrefs.SetInt("level_5_avaialbe", 1);
		LaunchPastWelcome();
		Tap("BTN Private Zone");
		// Two Nexts and a Prev leave the viewer a net one step on, which is expected to be picture
		// 3 with pictures 3 and 5 unlocked here.
		Tap("BTN Next");
		Tap("BTN Next");
		Tap("BTN Prev");
		Tap("BTN Play Current");
		Assert.Equal("InGame", Stage);
		Assert.Equal(3, InGame.I.current_level.index);
	}

	[Fact]
	public void SettingsSwitchesAboutAndChangelog() {
		PastTutorial();
		LaunchPastWelcome();
		// The menu clip is taken while the home screen is up, so the same sound entry is checked
		// after the music toggles.
		RefAudioClip menu = SoundsList.I.m_menu;
		Tap("BTN Settings");
		Tap("BTN Music");
		Host.Wait(2);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.False(SoundEventManager.I.findcfg(menu).isPlaying);
		Tap("BTN Music");
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.True(SoundEventManager.I.findcfg(menu).isPlaying);
		Tap("BTN Sound");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Tap("BTN About");
		Assert.Contains("lbl_about_text: " + TextManager.translate["about_text"], Screen);
		Back();
		Tap("BTN Changelog");
		Assert.Equal("Changelog", Stage);
		Assert.Contains("lbl_changelog_text", Screen);
		// Back from Changelog returns to Settings, and the second Back returns to Home, as the
		// Back-key theory below expects.
		Back();
		Back();
		Tap("BTN Play");
		Tap("BTN Go Play");
		Tap("BTN Pause");
		Tap("BTN Global Sound");
		// Before this tap music is 1 and sound is 0; Global Sound sets both to 0 (sum 0), and the
		// next tap sets both to 1 (sum 2).
		Assert.Equal(0, PlayerPrefs.GetInt("music") + PlayerPrefs.GetInt("sound"));
		Tap("BTN Global Sound");
		Assert.Equal(2, PlayerPrefs.GetInt("music") + PlayerPrefs.GetInt("sound"));
	}

	// Taps from home (comma-separated), then Back: the screen and popup Automata.OnBack leads to.
	[Theory]
	[InlineData("BTN Settings,BTN Changelog", "Settings", null)]
	[InlineData("BTN Play", "Home", null)]
	[InlineData("BTN Shop", "Home", null)]
	[InlineData("BTN Private Zone", "Home", null)]
	[InlineData("BTN Settings,BTN About", "Settings", null)]
	[InlineData("BTN Facebook", "Home", null)]
	[InlineData("BTN Buy More Coins", "Home", null)]
	[InlineData("BTN Play,BTN Go Play", "InGame", "Pause")]
	[InlineData("BTN Play,BTN Go Play,BTN Pause", "InGame", null)]
	public void BackKeyFollowsOnBackRules(string taps, string stage, string popup) {
		PastTutorial();
		LaunchPastWelcome();
		foreach (string t in taps.Split(',')) Tap(t);
		// Makes sure Back really changes something: the expected state must differ from the one
		// before it. For example, in a round Back opens Pause, and with Pause open Back closes it.
		Assert.False(Stage == stage && Popup == popup);
		Back();
		Assert.Equal(stage, Stage);
		Assert.Equal(popup, Popup);
	}

	// Launch count (after this launch) and never-ask flags -> the request shown when home shows again, once a session.
	[Theory]
	[InlineData(10, 0, 0, "share")]
	[InlineData(20, 0, 0, "rate")]
	[InlineData(20, 1, 0, "share")]
	[InlineData(10, 1, 1, null)]
	[InlineData(15, 0, 0, null)]
	public void AskToRateOrShare(int launch, int neverRate, int neverShare, string asked) {
		// Stored one lower because launching adds one: the data value 10 is saved as 9, and the
		// launch brings it to 10.
		PlayerPrefs.SetInt("number_launch", launch - 1);
		PlayerPrefs.SetInt("never_ask_rate", neverRate);
		PlayerPrefs.SetInt("never_ask_share", neverShare);
		LaunchPastWelcome();
		// Going to Settings and back shows home again, which is when the request may appear.
		Tap("BTN Settings");
		Back();
		Assert.Equal(asked != null, ScreenPrint.Find("BTN Rate Yes") != null);
		if (asked == null) return;
		Assert.Equal(asked == "rate" ? DDOL_Ask4Rate.Type.Ask4Rate : DDOL_Ask4Rate.Type.Ask4Share, DDOL_Ask4Rate.Instance.type);
		// Later dismisses the request; showing home a second time in the same session must not ask
		// again.
		Tap("BTN Rate Later");
		Tap("BTN Settings");
		Back();
		Assert.Null(ScreenPrint.Find("BTN Rate Yes"));
	}

	[Theory]
	[InlineData("BTN Magma News", "[OpenURL] https://example.com/news")]
	[InlineData("BTN Settings,BTN Privacy Policy", "[OpenURL] https://example.com/privacy-policy")]
	[InlineData("BTN More Games", "[OpenURL] https://example.com/more-games")]
	[InlineData("BTN Other Games", "[OpenURL] https://example.com/other-games")]
	[InlineData("BTN AppOfDay", "[OtherGames]")]
	[InlineData("BTN Facebook,BTN Facebook Oggy", "[OpenURL] https://www.facebook.com/EXAMPLE_SHOW_PAGE")]
	[InlineData("BTN Facebook,BTN Facebook Magma", "[OpenURL] https://www.facebook.com/EXAMPLE_STUDIO_PAGE")]
	[InlineData("BTN Share", "[OpenURL] https://example.com/share")]
	[InlineData("BTN Youtube", "[OpenURL] https://www.youtube.com/")]
	[InlineData("BTN Settings,BTN Restore Purchase", "[Inapp] restorePurchases")]
	[InlineData("BTN Quit", "[Quit]")]
	public void LinksPrintTheirRequest(string taps, string printed) {
		PlayerPrefs.SetInt("tuto_shop", 0);
		// Launch is called directly instead of LaunchPastWelcome so that the in-app flag can be
		// set in the built callback, before the scene wakes.
		Launch(built: () => PluginScript.Instance.inApp = true);
		foreach (string t in taps.Split(',')) Tap(t);
		Host.Wait(2);
		// output is the StringWriter that GameTest sets as the console, so requests the game
		// prints are collected there.
		Assert.Contains(printed, output.ToString());
	}

	[Fact]
	public void LabelsAreTranslatedAndFrenchLogoChosen() {
		// Set before launch, so the labels and logo are chosen in French; the finally block
		// restores English even when an assertion fails, so later tests are not affected.
		Application.systemLanguage = SystemLanguage.French;
		try {
			LaunchPastWelcome();
			Assert.Contains("lbl_play: " + TextManager.translate["play"], Screen);
			Assert.Equal("Logos/logo_fr", ScreenPrint.Find("home_logo").GetComponent<PSD_Layer>().image);
		} finally {
			Application.systemLanguage = SystemLanguage.English;
		}
		// The logo is chosen again at launch, so the restart after English is restored shows the
		// English one.
		Relaunch();
		Assert.Equal("Logos/logo_en", ScreenPrint.Find("home_logo").GetComponent<PSD_Layer>().image);
	}

	// Past the first game and the tutorial: Play leads to the mode screen and Tuto is unlocked.
	void PastTutorial() {
		PlayerPrefs.SetInt("tuto", 0);
		PlayerPrefs.SetInt("first_game_ever", 0);
	}

	// Streak and last play that many days ago, past the first launch.
	void SetDaily(int streak, int daysAgo) {
		PlayerPrefs.SetInt("daily_first_launch", 0);
		PlayerPrefs.SetInt("daily_show_count", 3);
		PlayerPrefs.SetInt("daily_consecutive_play", streak);
		PlayerPrefs.SetInt("daily_already_showed", 1);
		// Midnight of the day daysAgo days back, stored as a decimal tick count, so the gap is
		// counted in whole days whatever the time of the run.
		PlayerPrefs.SetString("daily_last_play", DateTime.Now.Date.AddDays(-daysAgo).Ticks.ToString());
	}
}

/*
 * Round tests start a round with StartRound, which uses Classic and Hard unless a mode is named.
 * They play it by tapping the screen points that SpotsLeft reads from the screen print, missing
 * with WrongSpot and letting game time pass with Host.Wait. They check sounds, spot and mark
 * sprites, the HUD clock, the result popup, money and achievement counters. Copies, SpotSprites
 * and Mark read live markers and HUD marks. Checks made 0.1 s after a tap catch the immediate
 * reaction, and a few seconds are waited before the result popup is checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundJobTests : GameTest {
	static GameObject[] Copies(string prefab) {
		// Only active copies whose name ends in (Clone) are counted, so hidden markers are left
		// out.
		return Host.Objects.Where(g => g.name == prefab + "(Clone)" && g.activeInHierarchy).ToArray();
	}

	static string[] SpotSprites() {
		return Copies("prefab_found2").Select(g => g.GetComponent<UISprite>().spriteName).ToArray();
	}

	static UISprite Mark(int i) {
		// The HUD marks are children named F0, F1 and so on; Mark(0) is the mark lit by the first
		// find.
		return HUD.I.marks_root.transform.Find("F" + i).GetComponent<UISprite>();
	}

	[Fact]
	public void ClassicRoundMarksFindsChargesMissesAndPaysTheWin() {
		StartRound();
		Assert.Equal(4, InGame.I.toFind.Count);
		foreach (GameObject t in InGame.I.toFind) {
			// Spot names are 1-based numbers, while Visibility is indexed from 0; each difference
			// must be shown on exactly one panel.
			int i = int.Parse(t.name) - 1;
			Assert.True(InGame.I.lWindow.Visibility[i] ^ InGame.I.rWindow.Visibility[i]);
		}
		// A 0.1 s wait lets the find sound be checked while it is still playing.
		TapAt(SpotsLeft()[0], 0.1f);
		Assert.True(MakeSound.I.find[0].isPlaying);
		Host.Wait(1);
		Assert.Equal(3, SpotsLeft().Length);
		// One found marker goes on each panel.
		Assert.Equal(new[] { "lWindow", "rWindow" }, Copies("prefab_found2").Select(g => g.transform.parent.name).OrderBy(n => n));
		Assert.True(ScreenPrint.Visible(Mark(0)));
		Assert.False(ScreenPrint.Visible(Mark(1)));

		TapAt(WrongSpot(), 0.1f);
		Media.Sound[] wrong = { MakeSound.I.sfx_ingame_wrong1, MakeSound.I.sfx_ingame_wrong2, MakeSound.I.sfx_ingame_wrong3, MakeSound.I.sfx_ingame_wrong4 };
		Assert.Contains(wrong, s => s.isPlaying);
		Host.Wait(1);
		Assert.Equal(2, Copies("prefab_error").Length);
		// A miss adds two error markers and sets the HUD error time to 2 seconds; the spots left
		// stay at 3.
		Assert.Equal(2f, HUD.I.error_time);
		Assert.Equal(3, SpotsLeft().Length);

		TapSpots();
		Host.Wait(3);
		Assert.Equal("GoodJob Classic", Popup);
		Assert.Contains("lbl_star_right: *", Screen);
		Assert.Contains("LBL Errors: 1 errors", Screen);
		// A win with one error pays 34 coins, against 68 in the error-free blind and two-player
		// rounds below; it counts as three stars but not as three stars without errors.
		Assert.Equal(34, Money);
		Assert.Equal(1, Achievements.I.nb_images_3_stars.Value);
		Assert.Equal(0, Achievements.I.nb_images_3_stars_no_errors.Value);
	}

	[Fact]
	public void ClassicTimeOutRevealsOneSpotAndEndsTheRound() {
		StartRound();
		TapSpots(1);
		// One find, then 62 seconds, outlasts the classic clock: one spot is revealed in yellow,
		// giving 2 found targets and 1 cheat.
		Host.Wait(62);
		Assert.Equal("GoodJob Classic", Popup);
		Assert.Equal(2, InGame.I.found_targets.Count);
		Assert.Equal(1, HUD.I.nb_cheated);
		Assert.Contains("ingame_spot_yellow", SpotSprites());
		Assert.Equal(1, Achievements.I.nb_full_lost.Value);
	}

	[Fact]
	public void HintSpendsASavedHintAndCostsAStar() {
		StartRound();
		Tap("BTN Help");
		// Using a hint leaves one saved hint.
		Assert.Equal(1, PlayerPrefs.GetInt("helpers"));
		Assert.Contains("lbl_hints_1: Hints: 1", Screen);
		// A hint marks one spot with two yellow markers, one on each panel, and takes it off the
		// spots-left list (3 left). The result then has no right star, which counts as two stars.
		Assert.Equal(new[] { "ingame_spot_yellow", "ingame_spot_yellow" }, SpotSprites());
		Assert.Equal(1, HUD.I.nb_cheated);
		Assert.Equal(3, SpotsLeft().Length);
		TapSpots();
		Host.Wait(3);
		Assert.Equal("GoodJob Classic", Popup);
		Assert.DoesNotContain("lbl_star_right", Screen);
		Assert.Equal(1, Achievements.I.nb_images_2_stars.Value);
	}

	[Fact]
	public void FastRoundClockRestartsOnEachFind() {
		StartRound("BTN Fast");
		Assert.Equal(10f, HUD.I.maximum_time);
		Host.Wait(4);
		// With a 10-second clock, about 6 seconds remain after a 4-second wait; the range allows
		// for frame steps. A find resets the clock to nearly 10.
		Assert.InRange(HUD.I.RemainingTime(), 4f, 6f);
		TapAt(SpotsLeft()[0], 0.1f);
		Assert.InRange(HUD.I.RemainingTime(), 9.8f, 10f);
	}

	[Fact]
	public void BlindRoundHidesMarksAndEndsOnStop() {
		StartRound("BTN Blind");
		Host.Wait(3);
		// Blind marks stay hidden even after every spot is found, and the round goes on until
		// Blind Stop is tapped.
		Assert.DoesNotContain(HUD.I.marks_root.transform.Cast<Transform>(), t => t.gameObject.activeSelf);
		TapSpots();
		Assert.Null(Popup);
		Assert.True(InGame.I.playing);
		Assert.DoesNotContain(HUD.I.marks_root.transform.Cast<Transform>(), t => t.gameObject.activeSelf);
		Tap("BTN Blind Stop");
		Host.Wait(2);
		Assert.Equal("GoodJob Classic", Popup);
		Assert.Contains("lbl_star_right: *", Screen);
		Assert.Equal(68, Money);
		Assert.Equal(1, Achievements.I.nb_3stars_blind.Value);
	}

	// Taps the spot on the left panel (player 1) or the right one (player 2), whichever side shows it.
	void TapFor(int player, Vector2 spot) {
		// The panels are 501 px apart. A spot listed at x 700 lies on the right panel, so player 1
		// taps x 199 and player 2 taps 700. A spot at x 200 gives player 1 x 200 and player 2 x
		// 701.
		TapAt(spot + new Vector2(player == 1 ? (spot.x > 500 ? -501 : 0) : (spot.x > 500 ? 0 : 501), 0));
	}

	[Fact]
	public void TwoPlayersScoreTheirPanelsInTheirColours() {
		StartRound("BTN Two Players");
		Vector2[] spots = SpotsLeft();
		TapFor(1, spots[0]);
		// The tapper's colour appears on their own panel, with grey on the other.
		Assert.Equal(new[] { "ingame_spot_blue", "ingame_spot_grey" }, SpotSprites());
		Assert.Equal("ingame_spot_blue_on", Mark(0).spriteName);
		TapFor(2, spots[1]);
		Assert.Contains("ingame_spot_green_2", SpotSprites());
		Assert.Equal("ingame_spot_green_on", Mark(1).spriteName);
		TapFor(1, spots[2]);
		TapFor(2, spots[3]);
		Host.Wait(2);
		Assert.Equal("GoodJob TwoPlayers", Popup);
		Assert.Contains("lbl_total: 2 / 2", Screen);
		// Two finds each is counted as a draw; in the next round player 1 takes all four, which
		// counts a full loss.
		Assert.Equal(1, Achievements.I.nb_2players_equality.Value);
		Assert.Equal(0, Achievements.I.nb_2players_full_lost.Value);

		Tap("BTN Next Game");
		foreach (Vector2 p in SpotsLeft()) TapFor(1, p);
		Host.Wait(2);
		Assert.Equal("GoodJob TwoPlayers", Popup);
		Assert.Equal(4, HUD.I.nb_found_p1);
		Assert.Equal(1, Achievements.I.nb_2players_full_lost.Value);
		Assert.Equal(68, Money);
	}

	[Fact]
	public void PauseStopsTheClockContinueResumesHomeLeaves() {
		StartRound();
		Tap("BTN Pause");
		Assert.Equal("Pause", Popup);
		float left = HUD.I.RemainingTime();
		Host.Wait(3);
		// While paused, the clock must not move at all, so the values are compared exactly.
		Assert.Equal(left, HUD.I.RemainingTime());
		Tap("BTN Continue");
		Assert.Null(Popup);
		Host.Wait(2);
		// The tap waits 1 s and then 2 s more are waited, so the running clock must be more than 2
		// seconds lower.
		Assert.True(HUD.I.RemainingTime() < left - 2);
		Tap("BTN Pause");
		Tap("BTN Pause Home");
		Assert.Equal("Home", Stage);
		Assert.Null(Popup);
		// After leaving by Home, the in-game panel must be fully faded out.
		Assert.Equal(0f, Main.ingame.transform.Find("Camera/Panel").GetComponent<UIPanel>().alpha);		// faded out
	}

	[Theory]
	[InlineData("BTN Classic", 3, "BTN Video Yes", 20)]
	[InlineData("BTN Fast", 3, "BTN Video Yes", 10)]
	[InlineData("BTN Classic", 3, "BTN Video No", 0)]
	[InlineData("BTN Fast", 3, "back", 0)]
	[InlineData("BTN Classic", 3, "closed", 0)]
	[InlineData("BTN Classic", 2, null, 0)]
	public void ExtraTimeOfferAtTimeOut(string mode, int goodJobs, string answer, float timeGiven) {
		PlayerPrefs.SetInt("number_good_job", goodJobs);
		StartRound(mode);
		// Waits one second past the mode's clock. The offer appears only with the saved good-job
		// count 3, not with 2.
		Host.Wait(HUD.I.maximum_time + 1);
		Assert.Equal(answer != null, ScreenPrint.Find("BTN Video Yes") != null);
		if (answer == "back") Back();
		else if (answer == "closed") {		// the player closes the video before its reward
			AndroidPlugin.EventHandler handler = AndroidPlugin.EventHandler.instance;
			AndroidPlugin.EventHandler.instance = null;		// the video stand-in then answers nothing
			Tap("BTN Video Yes");
			AndroidPlugin.EventHandler.instance = handler;
			// Sends the closed event by hand, once the handler is back in place.
			handler.Adskit_onVideoClosed(0);
		}
		else if (answer != null) Tap(answer);
		if (timeGiven > 0) {
			Assert.True(InGame.I.playing);
			// The extra time granted is 20 s for Classic and 10 s for Fast; the range allows for
			// the seconds played since it was given.
			Assert.InRange(HUD.I.RemainingTime(), timeGiven - 2, timeGiven);
		} else {
			Host.Wait(2);
			Assert.Equal("GoodJob Classic", Popup);
			// Without extra time the round ends with a spot revealed, counted as one cheat.
			Assert.Equal(1, HUD.I.nb_cheated);
		}
	}

	[Theory]
	[InlineData("BTN Next Game", "InGame", false)]
	[InlineData("BTN Retry Game", "InGame", true)]
	[InlineData("BTN New Game", "InGame", false)]
	[InlineData("BTN Shop", "Shop", false)]
	[InlineData("BTN Home", "Home", false)]
	public void ResultButtonsLeadOn(string button, string stage, bool samePicture) {
		// Levels 0 to 3 are unlocked so that more than one picture can be played next.
		for (int i = 0; i < 4; i++) PlayerPrefs.SetInt("level_" + i + "_avaialbe", 1);
		StartRound();
		Picture played = InGame.I.current_level;
		TapSpots();
		Host.Wait(2);
		Assert.Equal("GoodJob Classic", Popup);
		Tap(button);
		Assert.Equal(stage, Stage);
		Assert.Null(Popup);
		if (stage == "InGame") {
			Assert.Equal(4, SpotsLeft().Length);
			// Retry must replay the same picture, while Next Game and New Game must play another;
			// each new round starts with all four spots.
			Assert.Equal(samePicture, InGame.I.current_level == played);
		}
	}

	[Fact]
	public void EndGameShowsTotalsThenStartsANewGame() {
		StartRound();
		TapAt(WrongSpot());
		TapSpots(1);
		// Nothing in the game shows this stage; it is shown here as Automata would show any stage.
		Automata.I.Show(EndGame.I);
		// The 00:0 prefix matches any total under ten seconds; one miss and one find give a total
		// of one error.
		Assert.Contains("LBL Total Time: 00:0", Screen);
		Assert.Contains("LBL Total Errors: 1 errors", Screen);
		// EndGame moves on by itself to a new round with four spots.
		Host.Wait(1.5f);
		Assert.Equal("InGame", Stage);
		Assert.Equal(4, SpotsLeft().Length);
	}
}

/*
 * Drives the game end to end under xUnit through the GameTest host. Most tests seed PlayerPrefs,
 * and some also seed the services file named by GAMESERVICES_FILE. They then launch the game, tap
 * buttons by name and advance frames or seconds through Host. Finally they assert on singleton
 * state such as InGame.I and HUD.I, on saved prefs or on the printed Screen text. The small
 * helpers at the top read achievement labels, spot blocs, slide indexes and star counts for the
 * tests below them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest {
	/// <summary>
	/// The variable is read again on each access. The tests write and read this file to stand for
	/// the online services' achievement state.
	/// </summary>
	static string ServicesFile { get { return Environment.GetEnvironmentVariable("GAMESERVICES_FILE"); } }

	static UILabel Percent(int index) {
		return Achievements.I.list[index].transform.Find("lbl_achievement_percent").GetComponent<UILabel>();
	}

	/// <summary>
	/// Spot objects are named by a 1-based number, so a holder named "1" maps to rects[0]. A name
	/// that is not a number makes int.Parse throw.
	/// </summary>
	static Differences.Bloc BlocOf(GameObject holder) {
		return InGame.I.lWindow.rects[int.Parse(holder.name) - 1];
	}

	/// <summary>
	/// Only the direct children of the named object are read, in child order, so the result lists
	/// their HasIndex values from the first child to the last.
	/// </summary>
	static int[] Indexes(string slides) {
		return GameObject.Find(slides).transform.Cast<Transform>().Select(t => t.GetComponent<HasIndex>().index).ToArray();
	}

	/// <summary>
	/// Every occurrence of the prefix counts, so the result is the number of star labels the screen
	/// text lists.
	/// </summary>
	static int Stars(string screen) {
		return Regex.Matches(screen, "lbl_star_").Count;
	}

	[Fact]
	public void AchievementsShowPercentsNotifyOneAtATimeAndComeBackFromTheServices() {
		// The seeded count and the services file are both read at launch, and the check below
		// expects the count read back as 10 rather than the saved 5.
		PlayerPrefs.SetInt("stat_2players", 5);
		File.WriteAllText(ServicesFile, "achievement.Competitive Friends=UNLOCKED\n");
		LaunchPastWelcome();
		Assert.Equal(10, Achievements.I.nb_2players.Value);
		Tap("BTN Google+");
		// The label and the stored fraction must agree: 0.2 shows as "20%".
		Assert.Equal("20%", Percent(9).text);
		Assert.Equal(0.2f, Achievements.I.list[9].percentage);
		Assert.Equal("100%", Percent(8).text);
		Back();
		Tap("BTN Facebook");
		Tap("BTN Facebook Oggy");
		Tap("BTN Back");
		Host.Wait(2);		// a link's button waits 3 s before the next
		Tap("BTN Share");
		int most = 0;
		var titles = new List<string>();
		// Over 600 frames, most keeps the largest number of notice clones alive at once, and
		// titles keeps each distinct title in the order it was first seen.
		for (int i = 0; i < 600; i++) {
			Host.Frame();
			GameObject[] shown = Host.Objects.Where(g => g.name == "prefab_achievement(Clone)").ToArray();
			most = Math.Max(most, shown.Length);
			foreach (GameObject g in shown) {
				string t = g.transform.Find("lbl_achiev_title").GetComponent<UILabel>().text;
				if (!titles.Contains(t)) titles.Add(t);
			}
		}
		Assert.Equal(1, most);
		// Assert.Subset passes only if every title seen is Fan or Share Your Joy. An empty list
		// would also pass, but the check for most being 1 rules that out.
		Assert.Subset(new HashSet<string>(titles), new HashSet<string> { "Fan", "Share Your Joy" });
		// A Friendly Game is never shown as a notice, yet it must still be written back to the
		// services file as unlocked.
		string services = File.ReadAllText(ServicesFile);
		foreach (string name in new[] { "Fan", "Share Your Joy", "A Friendly Game" })
			Assert.Contains("achievement." + name + "=UNLOCKED", services);
	}

	// A script that asks for a notice in its Awake, before the notices' Start has run
	class NoticeOnAwake : MonoBehaviour {
		void Awake() { ShowAchievements.I.Show("Fan"); }
	}

	[Fact]
	public void ANoticeAskedForBeforeTheNoticesStartIsShown() {
		PlayerPrefs.SetInt("tuto_shop", 0);
		// The callback adds the Early object while the launch is under way, so its Awake asks for
		// the notice before the notices' Start has run.
		Launch(2, () => new GameObject("Early").AddComponent<NoticeOnAwake>());
		Assert.Contains("lbl_achiev_title: Fan", Screen);
	}

	[Fact]
	public void MusicFollowsTheScreensAndNothingPlaysWithItsSwitchOff() {
		// Seeding 6 makes the counter read 1 once the round starts and 2 for the next round,
		// matching m_ingame1 and m_ingame2.
		PlayerPrefs.SetInt("music_played", 6);
		StartRound();
		SoundsList s = SoundsList.I;
		Assert.Equal(1, PlayerPrefs.GetInt("music_played"));
		Assert.True(s.m_ingame1.isPlaying);
		Assert.False(s.m_menu.isPlaying);
		TapAt(SpotsLeft()[0], 0.1f);
		Assert.True(MakeSound.I.find[0].isPlaying);
		// The wait stops the clock with five seconds left, which is when the tic-tac clip is
		// expected in the event manager's list.
		Host.Wait(HUD.I.RemainingTime() - 5);
		Assert.Contains(SoundEventManager.I.clips, c => c.clip != null && c.clip.name.StartsWith("sfx_ingame_t"));		// the clock's tic-tac
		TapSpots();
		Host.Wait(3);
		Assert.True(s.m_victory.isPlaying);
		Tap("BTN Next Game");
		Assert.Equal(2, PlayerPrefs.GetInt("music_played"));
		Assert.True(s.m_ingame2.isPlaying);
		Assert.False(s.m_victory.isPlaying);
		// The sound switch is flipped from the pause menu. Afterwards the find still counts, but
		// no find sound and no round music may play.
		Tap("BTN Pause");
		Tap("BTN Global Sound");
		Tap("BTN Continue");
		Assert.False(s.m_ingame2.isPlaying);
		TapAt(SpotsLeft()[0], 0.1f);
		Assert.Single(InGame.I.found_targets);
		Assert.DoesNotContain(MakeSound.I.find, f => f.source != null && f.source.isPlaying);
	}

	[Fact]
	public void CloudSaveRestoresProgressOnAFreshInstall() {
		PlayerPrefs.SetInt("money", 500);
		LaunchPastWelcome();
		Tap("BTN Shop");
		Tap("BTN Buy With Coins");
		// The worked numbers are 500 - 136 = 364, where 136 is the price with no extra pictures
		// owned, as in the price test.
		Assert.Equal(364, Money);
		Host.Quit();
		// Pointing the prefs at a new file makes the relaunch start with empty local prefs. Money,
		// the purchase count and the owned pictures must then come back from the cloud save.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetDirectoryName(ServicesFile), "fresh.txt"));
		Launch();
		Assert.Equal(364, Money);
		Assert.Equal(1, Achievements.I.nb_images_bought.Value);
		// Two available pictures is the same count the price test gets after one purchase with
		// none seeded.
		Assert.Equal(2, Pictures.Items.Count(p => p.available.Value));
	}

	[Fact]
	public void LayoutPartsSizeAlignAndFillTheSceneObjects() {
		StartRound();
		Assert.Equal(501f, GameObject.Find("Right").transform.localPosition.x);		// Panel
		Assert.Equal(0f, GameObject.Find("Left").transform.localPosition.x);
		Assert.Equal(499f, GameObject.Find("Right").GetComponent<BoxCollider>().size.x);
		GUI_Texture hand = GameObject.Find("tuto_hand").GetComponent<GUI_Texture>();		// GUI_Texture
		Assert.NotNull(hand.GetComponent<MeshRenderer>());
		// Hiding and showing the texture across frames must leave its object active.
		hand.Visible = false;
		Host.Wait(0.1f);
		hand.Visible = true;
		Host.Wait(0.1f);
		Assert.True(hand.gameObject.activeSelf);
		TapSpots();
		Host.Wait(4);
		ParticleSystem[] confetti = GameObject.Find("Confetti").GetComponentsInChildren<ParticleSystem>();
		Assert.Equal(4, confetti.Length);
		Assert.All(confetti, p => Assert.True(p.isPlaying));
		Assert.True(GameObject.Find("goodjob_star_right_on").GetComponent<UISprite>().alpha > 0.9f);		// AnimLive's appear
		Tap("BTN Home");
		Assert.All(GameObject.Find("Title").transform.Cast<Transform>(), t => Assert.Equal(350f, t.localPosition.x));		// AlignCenter
		BoxCollider youtube = ScreenPrint.Find("BTN Youtube").GetComponent<BoxCollider>();		// ButtonICN
		// The collider center's x is half the width: 250 / 2 = 125.
		Assert.Equal(new Vector3(250, -30, 0), youtube.size);
		Assert.Equal(125f, youtube.center.x);
		BoxCollider news = ScreenPrint.Find("BTN Magma News").GetComponent<BoxCollider>();		// ColliderSize
		Assert.Equal(new Vector3(150, 30, 100), news.size);
		// Each center component is half the size with the sign shown: 150/2 = 75, 30/2 gives -15,
		// and 100/2 gives -50.
		Assert.Equal(new Vector3(75, -15, -50), news.center);
		Assert.Equal(5f / 3f, GameObject.Find("/Main/Home/Camera").GetComponent<Camera>().aspect);		// CameraRatio
		Assert.DoesNotContain(Host.Objects, g => g.name == "BTN Restore Purchase");		// KillMeIfNecessary
		Assert.NotNull(MakeSound.I.sfx_ingame_coins_loop);		// SoundAutoName keeps the name MakeSound finds it by
		Tap("BTN Google+");
		Transform list = GameObject.Find("Achievement List").transform;		// StackChildren
		// Children are stacked 54 units apart going down, so child 28 sits at -54 × 28 = -1512.
		Assert.Equal(-54f * 28, list.GetChild(28).localPosition.y);
		Back();
		Tap("BTN Shop");
		// The shop slides carry indexes 1 to 9 in child order, and the private panel holds a
		// single child with index 0.
		Assert.Equal(Enumerable.Range(1, 9), Indexes("Slideshow"));		// ShopList
		Tap("BTN Private Zone");
		Assert.Equal(new[] { 0 }, Indexes("Panel My Images"));
		Assert.Equal(0f, GameObject.Find("private_picture_frame").GetComponent<UISprite>().alpha);		// ForceAlpha
		Back();
		Tap("BTN Settings");
		Tap("BTN About");
		GameObject text = GameObject.Find("lbl_about_text");		// PSD_Text
		text.GetComponent<PSD_Text>().size = new Vector2(300, 200);
		Host.Wait(0.1f);
		// Setting the text size to 300 by 200 must give a scale of 0.5 once a frame has run.
		Assert.Equal(new Vector3(0.5f, 0.5f, 1), text.transform.localScale);
		Back();
		Back();
		Tap("BTN Play");
		Tap("BTN Hard");
		// The last argument compares to 4 decimal places.
		Assert.Equal(-1f / 3f, GameObject.Find("Choose Difficulty").GetComponent<TextureChooseAlign>().texture.uvRect.x, 4);		// TextureChooseAlign
		Assert.NotEqual(1f, ScreenPrint.Find("lbl_go_play").transform.localScale.x);		// AnimLive
		Tap("BTN Two Players");
		Tap("BTN Go Play");
		TapSpots();
		Host.Wait(1);
		foreach (StarFace f in new[] { "Star Right", "Star Left" }.Select(n => GameObject.Find(n).GetComponent<StarFace>())) {		// StarFace
			Assert.Same(f.star_textures[f.star], f.GetComponent<UITexture>().mainTexture);
			// The crown label is visible exactly when the face has 3 or more stars.
			Assert.Equal(f.star >= 3, ScreenPrint.Visible(f.crown.GetComponent<UILabel>()));
		}
	}

	[Theory]
	[InlineData(0.5f, 0, 0, 0, 0.5f)]		// inside: the larger axis ratio
	[InlineData(0, 0, -0.8f, 0, 0.8f)]
	[InlineData(1, 10, 0, 0, 11)]			// past a side: 1 + overshoot
	[InlineData(0, 0, -1, -7, 8)]
	[InlineData(1, 3, 1, 4, 6)]				// past a corner: 1 + distance to it
	public void DistanceWithScoresATapAgainstASpotsBox(float fx, float ex, float fy, float ey, float expected) {
		StartRound();
		GameObject t = InGame.I.toFind[0];
		Differences.Bloc b = BlocOf(t);
		float hw = b._W / 2f, hh = b._H / 2f;
		// The box center is the object position plus (hw, -hh), so the box runs right and down
		// from it. fx and fy are in half-sizes from the center, and ex and ey add raw units. For
		// example, fx=1 and ex=10 put the tap 10 units past the right side, so the expected value
		// is 1 + 10 = 11. Overshoots of 3 and 4 past a corner are 5 units away, so the expected
		// value is 6.
		Vector3 pos = t.transform.localPosition + new Vector3(hw + fx * hw + ex, -hh + fy * hh + ey, 0);
		Assert.Equal(expected, InGame.DistanceWith(pos, t.transform, true), 3);
	}

	[Theory]
	[InlineData(8, true)]
	[InlineData(10, false)]
	public void ATapFindsASpotLessThanNineUnitsPastItsEdge(float overshoot, bool found) {
		StartRound();
		GameObject t = InGame.I.toFind[0];
		Differences.Bloc b = BlocOf(t);
		// The point sits overshoot units to the right of the bloc's right edge at mid-height. It
		// is mapped through the parent's matrix and the spot's camera into screen pixels for the
		// tap.
		Vector3 local = t.transform.localPosition + new Vector3(b._W + overshoot, -b._H / 2f, 0);
		Vector3 screen = ScreenPrint.CameraFor(t).WorldToScreenPoint(t.transform.parent.localToWorldMatrix.MultiplyPoint3x4(local));
		TapAt(new Vector2(screen.x, screen.y));
		Assert.Equal(found, InGame.I.found_targets.Contains(t));
		// A tap that misses counts as one error.
		Assert.Equal(found ? 0 : 1, HUD.I.nb_errors);
	}

	[Theory]
	[InlineData("BTN Easy")]
	[InlineData("BTN Medium")]
	[InlineData("BTN Hard")]
	public void EveryChosenDifferenceLiesInsideTheWindowWithAMargin(string difficulty) {
		StartRound("BTN Classic", difficulty);
		Differences w = InGame.I.lWindow;
		Assert.NotEmpty(InGame.I.toFind);
		foreach (GameObject t in InGame.I.toFind) {
			Differences.Bloc b = BlocOf(t);
			Assert.Equal(0, b._Clipped);
			// The second check implies that bloc _Y runs upward with _Y as the top edge, while
			// window top and bottom are measured from the image top. That is why each is taken
			// from ImageHeight. Every side must keep 5 units of margin.
			Assert.True(b._X - 5 >= w.WindowLeft && b._X + b._W + 5 <= w.WindowRight, t.name);
			Assert.True(b._Y - b._H - 5 >= w.ImageHeight - w.WindowBottom && b._Y + 5 <= w.ImageHeight - w.WindowTop, t.name);
		}
	}

	[Theory]
	[InlineData(10, -50, 200, 200, 1, 10, 0)]		// half out on the left: cropped
	[InlineData(-50, 10, 200, 200, 1, 0, 10)]		// half out at the top
	[InlineData(-50, -50, 200, 200, 0, 0, 0)]		// inside
	[InlineData(-50, -50, 0, 200, 2, 0, 0)]			// touching the right edge: not shown
	[InlineData(-50, -50, 200, 0, 2, 0, 0)]			// touching the bottom edge
	public void DifferencesClipsABlocToTheWindow(int left, int top, int right, int bottom, int clipped, int cropLeft, int cropTop) {
		StartRound();
		Differences w = InGame.I.lWindow;
		// The chosen bloc is at least 60 units from the top and left and 260 units from the right
		// and bottom, so window offsets from -50 to 200 stay inside the image.
		int k = Array.FindIndex(w.info.Blocs, p => p.X > 60 && p.Y > 60 && p.X < w.ImageWidth - 260 && p.Y < w.ImageHeight - 260);
		PictureBlocInfo p = w.info.Blocs[k];
		// For example, left=10 puts the window's left edge 10 units into the bloc. The bloc is
		// then cropped by 10, its width becomes p.W - 10, its x becomes the window's left edge,
		// and it is marked 1. With right=0 the window ends at the bloc's left edge, so the bloc is
		// marked 2 and its sizes go unchecked.
		w.WindowLeft = p.X + left;
		w.WindowTop = p.Y + top;
		w.WindowRight = p.X + right;
		w.WindowBottom = p.Y + bottom;
		w.Apply();
		Differences.Bloc b = w.rects[k];
		Assert.Equal(clipped, b._Clipped);
		Assert.Equal(cropLeft, b._CropLeft);
		Assert.Equal(cropTop, b._CropTop);
		if (clipped != 2) {
			Assert.Equal(p.W - cropLeft, b._W);
			Assert.Equal(p.H - cropTop, b._H);
			Assert.Equal(Math.Max(p.X, w.WindowLeft), b._X);
		}
	}

	[Fact]
	public void LoadInfoReadsAPicturesLayoutFile() {
		PictureInfo info = PictureUtils.LoadInfo("Pictures\\oggyplanche_1\\oggyplanche_1_");
		Assert.Equal(1024, info.Width);
		Assert.Equal(1024, info.Height);
		Assert.Equal(40, info.Blocs.Length);
		PictureBlocInfo b = info.Blocs[2];
		// Boxing into object arrays compares X, Y, W, H and Name in one assertion. Note that the
		// bloc at array index 2 is named "3".
		Assert.Equal(new object[] { 294, 84, 53, 37, "3" }, new object[] { b.X, b.Y, b.W, b.H, b.Name });
		Assert.Equal("40", info.Blocs[39].Name);
	}

	[Theory]
	[InlineData("0300616263", "abc", 5)]
	[InlineData("0000616263", "", 2)]
	[InlineData("FFFF616263", "", 2)]		// a negative length reads nothing
	public void ReadLStringReadsALengthThenThatManyBytes(string hex, string expected, int position) {
		// The length prefix is two bytes, low byte first, so 03 00 reads as 3. FFFF reads as
		// negative and yields an empty string with the position left just past the prefix.
		ByteStreamReader r = new ByteStreamReader(Convert.FromHexString(hex));
		Assert.Equal(expected, r.ReadLString());
		Assert.Equal(position, r.Position);
	}

	[Theory]
	[InlineData(0, 136)]
	[InlineData(1, 408)]
	[InlineData(4, 2448)]
	[InlineData(8, 4080)]
	public void ThePicturePriceRisesWithThePicturesOwned(int owned, int price) {
		PlayerPrefs.SetInt("money", 5000);
		// The misspelled key is the one the game reads. Levels 1 through owned are seeded as
		// available.
		for (int i = 1; i <= owned; i++) PlayerPrefs.SetInt("level_" + i + "_avaialbe", 1);
		LaunchPastWelcome();
		Tap("BTN Shop");
		Tap("BTN Buy With Coins");
		Assert.Equal(5000 - price, Money);
		// After the purchase, the seeded pictures plus two are available, and the purchase count
		// is 1.
		Assert.Equal(owned + 2, Pictures.Items.Count(p => p.available.Value));
		Assert.Equal(1, CloudManager.Instance.purchaseCount.val);
	}

	[Theory]
	[InlineData(1, 1, 2)]		// played yesterday: one more
	[InlineData(5, 3, 1)]		// capped to 3, less a day for each missed day
	[InlineData(2, 5, 0)]		// never below 0
	[InlineData(3, 0, 3)]		// same day: unchanged
	public void TheDailyStreakGrowsByADayAndShrinksWithGaps(int streak, int daysAgo, int expected) {
		PlayerPrefs.SetInt("daily_first_launch", 0);
		PlayerPrefs.SetInt("daily_show_count", 1);
		PlayerPrefs.SetInt("daily_consecutive_play", streak);
		// The last play is stored as the tick count of midnight daysAgo days back. For example, a
		// streak of 5 with the last play 3 days ago is capped to 3, then loses a day for each of
		// the 2 missed days, giving 1.
		PlayerPrefs.SetString("daily_last_play", DateTime.Today.AddDays(-daysAgo).Ticks.ToString());
		LaunchPastWelcome();
		Assert.Equal(expected, PlayerPrefs.GetInt("daily_consecutive_play"));
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(5, 2)]
	public void RemainingTimeIsTheMaximumPlusBonusLessElapsedAndErrors(float bonus, int misses) {
		StartRound();
		HUD.I.bonus_time = bonus;
		for (int i = 0; i < misses; i++) TapAt(WrongSpot());
		Host.Wait(3);
		// Each miss adds 2 seconds to the error time. For example, 2 misses with a bonus of 5 give
		// an error time of 4 and a remaining time of maximum + 5 - elapsed - 4.
		Assert.Equal(2f * misses, HUD.I.error_time);
		Assert.Equal(HUD.I.maximum_time + bonus - HUD.I.TotalTime() - 2 * misses, HUD.I.RemainingTime(), 3);
		Assert.True(HUD.I.RemainingTime() < HUD.I.maximum_time + bonus - 3 - 2 * misses + 0.01f);
	}

	[Fact]
	public void ANegativeMaximumMeansNoTimeLimit() {
		StartRound("BTN Two Players");
		// In two-player mode the maximum is negative. After 300 seconds the remaining time reads
		// 0, the round is still playing and no popup is shown.
		Assert.True(HUD.I.maximum_time < 0);
		Host.Wait(300);
		Assert.Equal(0, HUD.I.RemainingTime());
		Assert.True(InGame.I.playing);
		Assert.Null(Popup);
	}

	[Theory]
	[InlineData(56, 2)]
	[InlineData(54, 0)]
	public void HintsRefillAfterFiftyFiveMinutes(int minutesAgo, int hints) {
		PlayerPrefs.SetInt("helpers", 0);
		// The pref holds whole minutes counted on the DateTime tick scale. The test expects 56
		// minutes back to refill to 2 hints and 54 minutes back to leave 0.
		PlayerPrefs.SetInt("last_hint_used", (int)(DateTime.Now.Ticks / TimeSpan.TicksPerMinute) - minutesAgo);
		StartRound();
		Assert.Equal(hints, PlayerPrefs.GetInt("helpers"));
	}

	[Theory]
	[InlineData(2, 2, 1)]		// hints count as spots left
	[InlineData(3, 0, 2)]		// time out: the revealed spot is left too
	[InlineData(0, 1, 0)]		// below nothing: no star
	public void StarsAreThreeLessTheSpotsLeftOrHinted(int finds, int hints, int stars) {
		StartRound();
		for (int i = 0; i < hints; i++) Tap("BTN Help");
		TapSpots(finds);
		// Fewer than 4 finds and hints together leave spots open, so the clock is run out plus 2
		// seconds to end the round.
		if (finds + hints < 4) Host.Wait(HUD.I.RemainingTime() + 2);
		Host.Wait(3);
		Assert.Equal("GoodJob Classic", Popup);
		Assert.Equal(stars, Stars(Screen));
	}

	[Theory]
	[InlineData("0,1,2", "", -1, 4, 4)]			// a forced level, owned or not
	[InlineData("0,3,6", "0", -1, -1, 6)]		// the last owned one never played
	[InlineData("0,3", "0,3", 3, -1, 0)]		// else an owned one other than the previous
	[InlineData("0,3", "0,3", 0, -1, 3)]
	public void RandomLevelPicksInItsOrder(string owned, string played, int previous, int forced, int expected) {
		LaunchPastWelcome();
		foreach (string i in owned.Split(',')) PlayerPrefs.SetInt("level_" + i + "_avaialbe", 1);
		// Empty entries are dropped, so an empty played string marks no level.
		foreach (string i in played.Split(',', StringSplitOptions.RemoveEmptyEntries)) PlayerPrefs.SetInt("level_" + i + "_played", 1);
		Pictures.previous_index = previous;
		Pictures.hack_force_level = forced;
		Pictures.is_replay = false;
		try {
			Assert.Equal(expected, Pictures.RandomLevel().index);
			Assert.Equal(expected, Pictures.previous_index);
		} finally {
			// Only the forced level is reset here. The previous index and is_replay stay as this
			// test left them.
			Pictures.hack_force_level = -1;
		}
	}

	[Fact]
	public void SavedValuesAreSharedByKeyAndTellOnlyChanges() {
		LaunchPastWelcome();
		Persistant_int a = Memory.Get("rule_value", 3);
		// The same key returns the same object, and the second default of 9 is ignored.
		Assert.Same(a, Memory.Get("rule_value", 9));
		int told = 0;
		a.OnChange += v => told++;
		a.Value = 3;
		a.Value = 4;
		a.Value = 4;
		// Setting the default value 3 and then 4 twice fires OnChange only once, for the change to
		// 4.
		Assert.Equal(1, told);
		bool seen = true;
		Memory.Get("rule_flag", false).Do(v => seen = v);
		// Do calls back at once with the current value, so seen drops from true to the stored
		// false.
		Assert.False(seen);
		Relaunch();
		Assert.Equal(4, Memory.Get("rule_value", 3).Value);
		// The value 4 survives the relaunch and is stored under its key in PlayerPrefs.
		Assert.Equal(4, PlayerPrefs.GetInt("rule_value"));
	}
}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One engine, one scene: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the start's scene with its own saved data, through taps, keys and game time as a player would.
/// </summary>
public abstract class GameTest : IDisposable {
	readonly string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
	protected readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest() {
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(dir, "playerprefs.txt"));
		Environment.SetEnvironmentVariable("GAMESERVICES_FILE", Path.Combine(dir, "gameservices.txt"));
		Console.SetOut(output);
		UnityEngine.Random.InitState(7);
	}

	public void Dispose() {
		Console.SetOut(console);
		Directory.Delete(dir, true);
	}

	/// <summary>Launches the game (a new start of the program) and lets its first second pass; built runs before it wakes.</summary>
	protected void Launch(float seconds = 1.5f, Action built = null) {
		// A new program: no saved value handed out yet (listeners left on them are the last scene's), pictures unread
		Memory.ints.Clear();
		Memory.bools.Clear();
		typeof(Pictures).GetField("_Started", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Pictures.hack_force_level = Pictures.previous_index = -1;
		Pictures.is_replay = false;
		D.quittingTime = float.NegativeInfinity;
		Host.LoadScene("Main", () => { Scene.Build(); if (built != null) built(); });
		Host.Wait(seconds);
	}

	/// <summary>Quits, then launches again on the same saved data.</summary>
	protected void Relaunch() {
		Host.Quit();
		Launch();
	}

	/// <summary>Launches past the first launch's welcome gift and the shop tutorial, onto the home screen.</summary>
	protected void LaunchPastWelcome() {
		PlayerPrefs.SetInt("tuto_shop", 0);
		Launch();
	}

	/// <summary>Past the welcome and the tutorial, then a round of the mode and difficulty chosen on the mode screen.</summary>
	protected void StartRound(string mode = "BTN Classic", string diff = "BTN Hard") {
		foreach (string key in new[] { "tuto", "first_game_ever", "first_game" }) PlayerPrefs.SetInt(key, 0);
		PlayerPrefs.SetInt("intro_played", 1);
		LaunchPastWelcome();
		Tap("BTN Play");
		Tap(mode);
		Tap(diff);
		Tap("BTN Go Play");
	}

	protected void Tap(string name) {
		GameObject g = ScreenPrint.Find(name);
		Assert.True(g != null, name + " is not on screen:\n" + Screen);
		Host.Touch(ScreenPrint.OnScreen(g).Value);
		Host.Wait(1f);
	}

	protected void Back() {
		Host.Key(KeyCode.Escape);
		Host.Wait(1f);
	}

	protected void TapAt(Vector2 point, float seconds = 1f) {
		Host.Touch(point);
		Host.Wait(seconds);
	}

	/// <summary>The screen points of the round's differences left to find, as the screen print lists them.</summary>
	protected Vector2[] SpotsLeft() {
		Match m = Regex.Match(Screen, @"Differences: .*; left:(.*)");
		return Regex.Matches(m.Groups[1].Value, @"\((-?\d+),(-?\d+)\)")
			.Select(p => new Vector2(int.Parse(p.Groups[1].Value), int.Parse(p.Groups[2].Value))).ToArray();
	}

	/// <summary>Taps the round's differences left to find (at most count of them), a second apart.</summary>
	protected void TapSpots(int count = int.MaxValue) {
		foreach (Vector2 p in SpotsLeft().Take(count)) TapAt(p);
	}

	/// <summary>A point of the picture panels (under the HUD) far from every spot left, on either panel.</summary>
	protected Vector2 WrongSpot() {
		Vector2[] spots = SpotsLeft().SelectMany(p => new[] { p, p + new Vector2(501, 0), p - new Vector2(501, 0) }).ToArray();
		return (from x in Enumerable.Range(1, 24) from y in Enumerable.Range(1, 26) select new Vector2(20 * x, 20 * y))
			.OrderByDescending(p => spots.Min(s => (s - p).magnitude)).First();
	}

	protected string Screen { get { return ScreenPrint.Text(); } }

	protected string Stage { get { return Automata.I.current == null ? null : Automata.I.current.name; } }

	protected string Popup { get { return Automata.I.popup == null ? null : Automata.I.popup.name; } }

	protected int Money { get { return Pref.I.Money.Value; } }
}

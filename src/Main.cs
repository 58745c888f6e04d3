using UnityEngine;

/// <summary>
/// The screens and popups under "/Main", found by name when it wakes. It must wake before the
/// scripts that read these (first component of the first object built).
/// </summary>
public class Main : MonoBehaviour
{
	public static GameObject home, shop, private_zone, mode, ingame, hud, pause, daily_reward;
	public static GameObject goodjob_classic, goodjob_twoplayers, goodjob_hardspot, add_coins;
	public static GameObject googleplus, facebook, settings, about, changelog;

	void Awake() {
		home = Stage("Home");
		shop = Stage("Shop");
		private_zone = Stage("Private Zone");
		mode = Stage("Mode");
		ingame = Stage("InGame");
		hud = Stage("HUD");
		pause = Stage("Pause");
		daily_reward = Stage("Daily Reward");
		goodjob_classic = Stage("GoodJob Classic");
		goodjob_twoplayers = Stage("GoodJob TwoPlayers");
		goodjob_hardspot = Stage("GoodJob HardSpot");
		add_coins = Stage("Add Coins");
		googleplus = Stage("Google+");
		facebook = Stage("Facebook");
		settings = Stage("Settings");
		about = Stage("About");
		changelog = Stage("Changelog");
	}

	GameObject Stage(string name) {
		return SuckLess.Find(this, name);
	}
}

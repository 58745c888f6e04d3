using UnityEngine;

/// <summary>
/// The app-wide saved flags, settings and money. Made in the constructor, so any Awake can read them.
/// </summary>
public class Pref : MonoBehaviour {
	public static Pref I;

	// The first picture's price (Shop.NowCost's first step; the later steps are all multiples of
	// 136). DailyReward's first gift, values[0] = 200, covers it for the shop tutorial.
	public const int firstPrice = 136;

	public Persistant_bool Tuto = Memory.Get("tuto", true);
	public Persistant_bool TutoShop = Memory.Get("tuto_shop", true);
	public Persistant_bool introPlayed = Memory.Get("intro_played", false);
	public Persistant_bool clickPromo = Memory.Get("click_promo", false);
	public Persistant_bool Sound = Memory.Get("sound", true);
	public Persistant_bool Music = Memory.Get("music", true);
	public Persistant_int Money = Memory.Get("money", 0);
	// Set by the scene: how many pictures could be bought when the shop last showed them.
	public PlayerPreference pref_lastMaxPicturesToBuy;

	public Pref() {
		I = this;
	}
}

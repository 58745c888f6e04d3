using UnityEngine;
using AndroidPlugin;
using PluginProps;

/// <summary>
/// One-call wrappers that hand analytics, achievements, ads, the store and outside links to the
/// platform's services.
/// </summary>
public static class D {
	/// <summary>
	/// Time of the last Quit request; ButtonSprite drops presses within one second of it.
	/// </summary>
	public static float quittingTime = float.NegativeInfinity;

	public static void track(string what) {
		if (PluginScript.Instance != null) PluginScript.Instance.track(what);
	}

	/// <summary>
	/// The services only know unlocked achievements, so progress is reported when it reaches 100.
	/// </summary>
	public static void Achieve(Achievement a, int percent) {
		if (a == null || percent < 100) return;
		GameServices.Achievements.unlock(a.idAndroid);
	}

	public static void Quit() {
		quittingTime = Time.time;
		Application.Quit();
	}

	// The game's own pages are not known here: neutral placeholder addresses.
	public static void News() { Application.OpenURL("https://example.com/news"); }
	public static void PrivacyPolicy() { Application.OpenURL("https://example.com/privacy-policy"); }
	public static void OtherGames() { Application.OpenURL("https://example.com/other-games"); }
	public static void MoreGames() { Application.OpenURL("https://example.com/more-games"); }

	/// <summary>
	/// Counts for the "Share Your Joy" achievement.
	/// </summary>
	public static void Share() {
		if (Achievements.I != null) Achievements.I.nb_share.Value++;
		Application.OpenURL("https://example.com/share");
	}

	/// <summary>
	/// Both pages count for the "Fan" achievement.
	/// </summary>
	public static void FacebookOggy() { Facebook("https://www.facebook.com/EXAMPLE_SHOW_PAGE"); }
	public static void FacebookMagma() { Facebook("https://www.facebook.com/EXAMPLE_STUDIO_PAGE"); }

	static void Facebook(string url) {
		if (Achievements.I != null) Achievements.I.nb_facebook.Value++;
		Application.OpenURL(url);
	}

	public static void RestorePurchases() {
		Inapp.restorePurchases();
	}

	/// <summary>
	/// Around the intro movie. The ad service has no banner to hide, so this only says so.
	/// </summary>
	public static void HideAds() {
		Debug.Log("D.HideAds");
	}

	/// <summary>
	/// Shows the ad (a rewarded video) of that slot; its end comes back through MyEventHandler.
	/// </summary>
	public static void ShowAds(int index) {
		if (PluginScript.Instance != null) PluginScript.Instance.showVideo(index);
	}
}

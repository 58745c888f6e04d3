// Stand-in for the publisher's native plugin bridge (not available here): version code, analytics, store listing, ad callbacks.
// The scene adds it; it loads one rewarded video and signs in to the game services when the game starts.
// The game's D.ShowAds(index) calls showVideo(index): the video "plays" and the reward comes back at once
// through EventHandler.instance.Adskit_onVideoReward(index) (MyEventHandler then reloads the slot).
using System.Collections.Generic;
using UnityEngine;
using AndroidPlugin;

public class PluginScript : MonoBehaviour {
	public class Product {
		public string price = "";
	}

	public static PluginScript Instance;

	public bool inApp;
	public string versionCode = System.Environment.GetEnvironmentVariable("VERSION_CODE") ?? "1.0.3";
	// Shop maps picture index i to entry i-1, skipping entries 7-10 (four other products) from picture 8 on.
	public List<Product> listInApp = new List<Product>();
	internal bool videoReady;

	public PluginScript() {
		Instance = this;
		for (int i = 0; i < 13; i++) listInApp.Add(new Product());
	}

	void Start() {
		Adskit_reload(0);
		GameServices.signIn();
	}

	public void track(string what) {
		System.Console.WriteLine("[track] " + what);
	}

	public void showPromo() {
	}

	public void NotifyInterstitielLoaded() {
	}

	public void NotifyInterstitielClosed() {
	}

	public void Adskit_onVideoLoaded(int index) {
		videoReady = true;
	}

	public void Adskit_reload(int index) {
		if (EventHandler.instance) EventHandler.instance.Adskit_onVideoLoaded(index);
	}

	public void showVideo(int index) {
		if (!videoReady || !EventHandler.instance) return;
		videoReady = false;
		EventHandler.instance.Adskit_onVideoReward(index);
	}
}

// Stand-in for the native plugin's callback receiver (not available here): the scene's handler (MyEventHandler)
// overrides these; the service stand-ins answer through the live one, `instance`.
using System.Collections.Generic;
using UnityEngine;

namespace AndroidPlugin {
	public class EventHandler : MonoBehaviour {
		public static EventHandler instance;

		public EventHandler() {
			instance = this;
		}

		public virtual void Adskit_onInterstitialAdLoaded(int index) { }
		public virtual void Adskit_onInterstitialAdClosed(int index) { }
		public virtual void Adskit_onVideoLoaded(int index) { }
		public virtual void Adskit_onVideoClosed(int index) { }
		public virtual void Adskit_onVideoReward(int index) { }
		public virtual void Adskit_onVideoAdFailedToLoad(int index) { }
		public virtual void Adskit_onVideoAdLeftApplication(int index) { }
		public virtual void Adskit_onVideoAdOpened(int index) { }
		public virtual void Adskit_onVideoStarted(int index) { }
		public virtual void Mmusia_AppOfTheDayReady(string key) { }
		public virtual void GameServices_onSignInFailed() { }
		public virtual void GameServices_onSignInSucceeded() { }
		public virtual void GameServices_onSignInCanceled() { }
		public virtual void GameServices_onStateConflict(int stateKey, string resolvedVersion, byte[] localData, byte[] serverData) { }
		public virtual void GameServices_onStateLoaded(int statusCode, int stateKey, byte[] data) { }
		public virtual void GameServices_onAchievementsLoaded(int statusCode, List<GameServices.Achievements.Achievement> data) { }
		public virtual void Inapp_onProductDetails(List<Inapp.ProductDetails> data) { }
		public virtual void Inapp_onPurchaseDetails(List<Inapp.PurchaseDetails> data) { }
		public virtual void Inapp_onPurchase(Inapp.PurchaseDetails data) { }
	}
}

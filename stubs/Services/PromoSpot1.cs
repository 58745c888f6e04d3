// Stand-in for the publisher's promotion popup (not available here): there is no promotion, so it never shows.
using UnityEngine;

public class PromoSpot1 : MonoBehaviour {
	public bool isShow;

	public void showPromo() {
	}

	public void hidePromo() {
	}
}

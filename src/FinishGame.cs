using UnityEngine;

/// <summary>
/// The end-of-round popup: Back hides it (Automata.OnBack), but not while it animates.
/// </summary>
public class FinishGame : MonoBehaviour {
	public bool isActive;
	public bool isAnimate;

	public void hidePopup() {
		isActive = false;
		gameObject.SetActive(false);
	}
}

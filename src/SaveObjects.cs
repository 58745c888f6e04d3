using UnityEngine;

/// <summary>
/// What outlived a scene switch when the game ran as two scenes, Menu and IG. The one scene "Main"
/// never switches: goIn has nothing to take back, and goOut (a round leaving for the menu) shows home.
/// </summary>
public class SaveObjects : MonoBehaviour {
	public static SaveObjects I;

	// Set in a round to open the shop once the menu is back (Automata.Start).
	public bool goShop;
	// One rate or share dialog a session.
	public bool alreadyShowAsk4Rate;

	public SaveObjects() {
		I = this;
	}

	public void goIn() {
	}

	public void goOut() {
		if (!Automata.I.isMenu && !Automata.I.isIG) Automata.I.Show(Main.home);
	}
}

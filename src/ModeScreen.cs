using UnityEngine;

/// <summary>
/// The mode screen (Main.mode): its two choosers, the mode (Classic, Fast, Blind, Two players) and
/// the difficulty (Easy, Medium, Hard), whose selection is the saved choice.
/// </summary>
public class ModeScreen : MonoBehaviour {
	public Choose mode;
	public Choose diff;

	void Awake() {
		mode = SuckLess.Find<Choose>(this, "Choose Mode");
		diff = SuckLess.Find<Choose>(this, "Choose Difficulty");
	}
}

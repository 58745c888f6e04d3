using UnityEngine;

/// <summary>
/// The chosen mode and difficulty, kept across scene loads from the menu to the round. The
/// defaults are the first choices of the mode screen: Classic, Easy (8 spots, zoom 2).
/// </summary>
public class DDOL_Mode : DDOL<DDOL_Mode> {
	public int modeID;
	public int difficultyID;
	public int lastModeBeforeTuto;
	public int lastDiffBeforeTuto;
	public int target_nb = 8;
	public float zoom_x = 2f;
	public Mode mode;
	// When set, the results show a round's coins doubled (the video offer). Off: they show what is paid.
	public bool useUnityAds = false;
}

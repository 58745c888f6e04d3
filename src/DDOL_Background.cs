using UnityEngine;

/// <summary>
/// The backgrounds and animations behind every screen, kept across scene loads. Automata.SetState
/// fades the three backgrounds and switches the home and good-job animations by screen.
/// </summary>
public class DDOL_Background : DDOL<DDOL_Background> {
	public GameObject[] homeAnim;
	public GameObject[] goodJobAnim;
	public GameObject goodJobAnimHolder;
	public HomeAnim s_homeAnim;

	public TweenAlpha ShopPzBackground;
	public TweenAlpha othersBackground;
	public TweenAlpha homeBackground;
}

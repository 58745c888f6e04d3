using UnityEngine;

/// <summary>
/// The backgrounds and animations behind every screen, kept across scene loads. Automata.SetState
/// fades the three backgrounds and switches the home and good-job animations by screen.
/// </summary>
public class DDOL_Background : MonoBehaviour {
	public static DDOL_Background Instance;

	public GameObject[] homeAnim;
	public GameObject[] goodJobAnim;
	public GameObject goodJobAnimHolder;
	public HomeAnim s_homeAnim;

	public TweenAlpha ShopPzBackground;
	public TweenAlpha othersBackground;
	public TweenAlpha homeBackground;

	void Awake() {
		if (Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
}

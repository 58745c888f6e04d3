using UnityEngine;

/// <summary>
/// The pause popup's parts the menu needs, kept across scene loads: its Home button, locked until
/// the intro has played.
/// </summary>
public class DDOL_Pause : MonoBehaviour {
	public static DDOL_Pause Instance;

	public ButtonSprite btnHome;

	void Awake() {
		if (Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
}

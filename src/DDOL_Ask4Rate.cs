using UnityEngine;

/// <summary>
/// Which request the rate dialog makes this time (Automata picks it by launch count), and the
/// dialog itself, kept across scene loads.
/// </summary>
public class DDOL_Ask4Rate : MonoBehaviour {
	public enum Type { Ask4Rate, Ask4Share }

	public static DDOL_Ask4Rate Instance;

	public Type type;
	public Popup_Ask4Rate popup_Ask4Rate;

	void Awake() {
		if (Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
}

using UnityEngine;

/// <summary>
/// The private zone's slideshow of owned pictures, kept across scene loads.
/// </summary>
public class DDOL_PrivateZone : MonoBehaviour {
	public static DDOL_PrivateZone Instance;

	public Slideshow slideshow;

	void Awake() {
		if (Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
}

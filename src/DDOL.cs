using UnityEngine;

/// <summary>
/// A component kept across scene loads: the first instance is the one Instance names, and a later copy
/// (brought by another scene) destroys its object.
/// </summary>
public class DDOL<T> : MonoBehaviour where T : DDOL<T> {
	public static T Instance;

	void Awake() {
		if (Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}
		Instance = (T)this;
		DontDestroyOnLoad(gameObject);
	}
}

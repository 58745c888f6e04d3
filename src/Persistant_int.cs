using UnityEngine;

/// <summary>
/// A saved int bound to a PlayerPrefs key (Memory.Get hands out one per key). Value is read from
/// PlayerPrefs each time; a write that changes it saves at once and raises OnChange.
/// </summary>
public class Persistant_int {
	public delegate void OnChangeDelegate(int value);
	public event OnChangeDelegate OnChange;

	string key;
	int def;

	internal Persistant_int(string key, int def) {
		this.key = key;
		this.def = def;
	}

	public int Value {
		get { return PlayerPrefs.GetInt(key, def); }
		set {
			if (value == Value) return;
			PlayerPrefs.SetInt(key, value);
			PlayerPrefs.Save();
			if (OnChange != null) OnChange(value);
		}
	}
}

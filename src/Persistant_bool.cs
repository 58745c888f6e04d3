using UnityEngine;

/// <summary>
/// A saved bool bound to a PlayerPrefs key, stored as 0 or 1 (Memory.Get hands out one per key).
/// Value is read from PlayerPrefs each time; a write that changes it saves at once and raises OnChange.
/// </summary>
public class Persistant_bool {
	public delegate void OnChangeDelegate(bool value);
	public event OnChangeDelegate OnChange;

	string key;
	bool def;

	internal Persistant_bool(string key, bool def) {
		this.key = key;
		this.def = def;
	}

	public bool Value {
		get { return PlayerPrefs.GetInt(key, def ? 1 : 0) != 0; }
		set {
			if (value == Value) return;
			PlayerPrefs.SetInt(key, value ? 1 : 0);
			PlayerPrefs.Save();
			if (OnChange != null) OnChange(value);
		}
	}

	// Tells every listener the current value again.
	public void Refresh() {
		if (OnChange != null) OnChange(Value);
	}

	// Listens to every change and runs cb at once with the current value.
	public void Do(OnChangeDelegate cb) {
		OnChange += cb;
		cb(Value);
	}
}

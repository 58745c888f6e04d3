using System;
using UnityEngine;

/// <summary>
/// A saved bool (0 or 1) under a PlayerPrefs key; the scene gives the key and default, as the inspector would.
/// </summary>
[Serializable]
public class PlayerPreferenceBool {
	public string key;
	public bool defaultValue;

	public PlayerPreferenceBool(string key, bool defaultValue) {
		this.key = key;
		this.defaultValue = defaultValue;
	}

	public bool val {
		get { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0; }
		set { PlayerPrefs.SetInt(key, value ? 1 : 0); PlayerPrefs.Save(); }
	}
}

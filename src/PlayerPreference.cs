using System;
using UnityEngine;

/// <summary>
/// A saved int under a PlayerPrefs key; the scene gives the key and default, as the inspector would.
/// </summary>
[Serializable]
public class PlayerPreference {
	public string key;
	public int defaultValue;

	public PlayerPreference(string key, int defaultValue) {
		this.key = key;
		this.defaultValue = defaultValue;
	}

	public int val {
		get { return PlayerPrefs.GetInt(key, defaultValue); }
		set { PlayerPrefs.SetInt(key, value); PlayerPrefs.Save(); }
	}
}

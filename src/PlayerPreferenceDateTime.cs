using System;
using UnityEngine;

/// <summary>
/// A saved date under a PlayerPrefs key, stored as its ticks in a string; the scene gives the key and
/// default, as the inspector would.
/// </summary>
[Serializable]
public class PlayerPreferenceDateTime {
	public string key;
	public DateTime defaultValue;

	public PlayerPreferenceDateTime(string key, DateTime defaultValue) {
		this.key = key;
		this.defaultValue = defaultValue;
	}

	public DateTime val {
		get {
			string s = PlayerPrefs.GetString(key, "");
			return s == "" ? defaultValue : new DateTime(long.Parse(s));
		}
		set { PlayerPrefs.SetString(key, value.Ticks.ToString()); PlayerPrefs.Save(); }
	}
}

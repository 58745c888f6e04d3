using System;
using UnityEngine;

/// <summary>
/// Binds a click action to every object of that name under "/Main" (several screens can hold the
/// same button), through its RunClick.
/// </summary>
public static class Extend_MonoBehaviour
{
	/// <summary>
	/// key: the button's keyboard shortcut (null: none); sfx: its click sound; track: whether the
	/// click is reported to analytics (BTN Go Play reports its own event instead).
	/// </summary>
	public static void OnClick(string name, string key, Media.Sound sfx, bool track, Action cb) {
		GameObject root = GameObject.Find("/Main");
		if (root == null) return;
		foreach (GameObject go in root.FindAll(name)) {
			RunClick r = key == null ? go.OnClick() : go.OnClick(key);
			r.sfx = sfx;
			if (!track) r.NoTrack();
			r.Run += cb;
		}
	}

	public static void OnClick(string name, string key, Media.Sound sfx, Action cb) {
		OnClick(name, key, sfx, true, cb);
	}

	public static void OnClick(string name, Action cb) {
		OnClick(name, null, null, true, cb);
	}
}

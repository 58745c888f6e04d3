using System;
using UnityEngine;

/// <summary>
/// Runs its actions when the object is clicked (NGUI's OnClick message, a direct OnClick() call,
/// or its keyboard key while the object's screen takes input). The click first plays its sound
/// and reports "click/NAME" to analytics, unless NoSound() / NoTrack().
/// </summary>
public class RunClick : MonoBehaviour
{
	public event Action Run;
	public string key;
	/// <summary>
	/// The click sound; null plays the menu click.
	/// </summary>
	public Media.Sound sfx;
	bool noSound, noTrack;

	public RunClick NoSound() {
		noSound = true;
		return this;
	}

	public RunClick NoTrack() {
		noTrack = true;
		return this;
	}

	public RunClick Clear() {
		Run = null;
		return this;
	}

	void Update() {
		if (!string.IsNullOrEmpty(key) && Input.GetKeyDown(key) && TakesInput()) OnClick();
	}

	public void OnClick() {
		// As ButtonSprite does: input right after a quit request is dropped.
		if (Time.time - D.quittingTime < 1f) return;
		// A locked button plays its own "wrong" sound on press and does nothing.
		ButtonSprite b = GetComponent<ButtonSprite>();
		if (b != null && b.state == ButtonSprite.S.UNUSABLE) return;
		if (!noSound) Extend_Sound.P(sfx != null || MakeSound.I == null ? sfx : MakeSound.I.sfx_menu_click);
		if (!noTrack) D.track("click/" + name);
		if (Run != null) Run();
	}

	// Same rule as a tap: the camera of the object's screen (its ancestor's "Camera" child) must
	// take events on the object's layer.
	bool TakesInput() {
		for (Transform t = transform; t != null; t = t.parent) {
			Transform cam = t.Find("Camera");
			UICamera ui = cam == null ? null : cam.GetComponent<UICamera>();
			if (ui != null) return ui.isActiveAndEnabled && (ui.eventReceiverMask & (1 << gameObject.layer)) != 0;
		}
		return true;
	}
}

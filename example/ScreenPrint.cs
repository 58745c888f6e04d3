using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// What the screen shows, as text: the current stage and popup, then each visible label, one a line
/// ("  Name: text"), each visible filled bar (the round's clock) as "  Name: N%", the buttons a tap would reach
/// ("  buttons: A, B"), and during a round the differences left to find with the screen points of their centres.
/// </summary>
public static class ScreenPrint {
	public static string Text() {
		StringBuilder s = new StringBuilder();
		Automata a = Automata.I;
		s.Append("stage: ").Append(a != null && a.current != null ? a.current.name : "none")
			.Append(", popup: ").Append(a != null && a.popup != null ? a.popup.name : "none").Append('\n');
		foreach (GameObject g in Host.Objects) {
			UILabel l = g.GetComponent<UILabel>();
			UIBasicSprite bar = g.GetComponent<UIBasicSprite>();
			if (l != null && Visible(l) && !string.IsNullOrWhiteSpace(l.text))
				s.Append("  ").Append(g.name).Append(": ").Append(l.text.Replace("\n", " ")).Append('\n');
			else if (bar != null && bar.type == UIBasicSprite.Type.Filled && Visible(bar))
				s.Append("  ").Append(g.name).Append(": ").Append(Mathf.RoundToInt(100 * bar.fillAmount)).Append("%\n");
		}
		// A tap reaches active objects with a BoxCollider on a layer that an active UICamera takes events from
		int events = 0;
		foreach (GameObject c in Host.Objects) {
			UICamera ui = c.GetComponent<UICamera>();
			if (ui != null && c.GetComponent<Camera>() != null && ui.isActiveAndEnabled) events |= ui.eventReceiverMask;
		}
		List<string> buttons = new List<string>();
		foreach (GameObject g in Host.Objects)
			if (g.activeInHierarchy && g.GetComponent<BoxCollider>() != null && (events & (1 << g.layer)) != 0 && !buttons.Contains(g.name))
				buttons.Add(g.name);
		if (buttons.Count > 0) s.Append("  buttons: ").Append(string.Join(", ", buttons)).Append('\n');
		InGame ig = InGame.I;
		if (ig != null && a != null && a.current == Main.ingame && a.popup == null && ig.playing && ig.toFind != null && ig.toFind.Count > 0) {
			s.Append("  Differences: found ").Append(ig.found_targets.Count).Append('/').Append(ig.toFind.Count).Append("; left:");
			foreach (GameObject t in ig.toFind) {
				if (t == null || ig.found_targets.Contains(t)) continue;
				Vector2? p = SpotCentre(t);
				if (p != null) s.Append(' ').Append(t.name).Append(" (").Append(Mathf.RoundToInt(p.Value.x)).Append(',').Append(Mathf.RoundToInt(p.Value.y)).Append(')');
			}
			s.Append('\n');
		}
		return s.ToString();
	}

	/// <summary>
	/// Drawn: active, enabled, not faded out (its alpha times its parents' widget and panel alphas, as NGUI
	/// does), on a layer that an active camera draws.
	/// </summary>
	public static bool Visible(UIWidget w) {
		if (!w.enabled || !w.gameObject.activeInHierarchy || CameraFor(w.gameObject) == null) return false;
		float alpha = 1;
		for (Transform t = w.transform; t != null; t = t.parent) {
			UIWidget pw = t.GetComponent<UIWidget>();
			UIPanel pp = t.GetComponent<UIPanel>();
			if (pw != null) alpha *= pw.alpha;
			if (pp != null) alpha *= pp.alpha;
		}
		return alpha > 0.01f;
	}

	/// <summary>
	/// The active camera that draws the object's layer (the front-most when several do).
	/// </summary>
	public static Camera CameraFor(GameObject g) {
		Camera best = null;
		foreach (GameObject c in Host.Objects) {
			Camera cam = c.GetComponent<Camera>();
			if (cam != null && cam.isActiveAndEnabled && (cam.cullingMask & (1 << g.layer)) != 0 && (best == null || cam.depth > best.depth))
				best = cam;
		}
		return best;
	}

	/// <summary>
	/// The screen point of the object: its BoxCollider's centre, else its position; null when no camera draws it.
	/// </summary>
	public static Vector2? OnScreen(GameObject g) {
		BoxCollider box = g.GetComponent<BoxCollider>();
		return OnScreen(g, box != null ? box.center : Vector3.zero);
	}

	static Vector2? OnScreen(GameObject g, Vector3 local) {
		Camera cam = CameraFor(g);
		if (cam == null) return null;
		Vector3 p = cam.WorldToScreenPoint(g.transform.localToWorldMatrix.MultiplyPoint3x4(local));
		return new Vector2(p.x, p.y);
	}

	/// <summary>
	/// The active object of that name (or "/path") that is on screen; the front-most when several are.
	/// </summary>
	public static GameObject Find(string name) {
		if (name.Contains("/")) return GameObject.Find(name);
		GameObject best = null;
		float depth = float.MinValue;
		foreach (GameObject g in Host.Objects) {
			if (g.name != name || !g.activeInHierarchy) continue;
			Camera cam = CameraFor(g);
			if (cam != null && cam.depth > depth) {
				best = g;
				depth = cam.depth;
			}
		}
		return best;
	}

	// A difference's holder marks its spot's top-left corner; the spot is its bloc's size down and right
	static Vector2? SpotCentre(GameObject holder) {
		Differences.Bloc b = InGame.I.lWindow.rects[int.Parse(holder.name) - 1];
		return OnScreen(holder, new Vector3(b._W / 2f, -b._H / 2f, 0));
	}
}

// Replaces NGUI (UI library): UICamera, which turns a touch into OnPress/OnClick messages to the front-most collider under it
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour {
	/// <summary>Layers whose colliders this camera lets take touches.</summary>
	public LayerMask eventReceiverMask = -1;
	/// <summary>Screen point of the last touch.</summary>
	public static Vector2 lastTouchPosition;
	// The camera that took this frame's touch and when, so that several cameras handle one touch once
	static UICamera handler;
	static float handledAt;

	void Update() {
		if (!Input.GetMouseButtonDown(0) || handler != null && handledAt == Time.time) return;
		handler = this;
		handledAt = Time.time;
		Vector3 point = Input.mousePosition;
		lastTouchPosition = new Vector2(point.x, point.y);
		GameObject hit = Hit(point);
		if (hit == null) return;
		hit.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		hit.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		hit.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	// Among the active BoxColliders under the point on a layer of an active UICamera's mask, the one with the highest
	// (camera depth, widget depth, creation order)
	static GameObject Hit(Vector3 point) {
		GameObject best = null;
		(float, int, int) bestKey = default;
		var objects = new List<GameObject>(Host.Objects);
		foreach (GameObject cg in objects) {
			UICamera ui = cg.GetComponent<UICamera>();
			Camera cam = cg.GetComponent<Camera>();
			if (ui == null || cam == null || !ui.isActiveAndEnabled) continue;
			foreach (GameObject go in objects) {
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !go.activeInHierarchy || (ui.eventReceiverMask & (1 << go.layer)) == 0 || !Contains(cam, box, point)) continue;
				var key = (cam.depth, Depth(go), go.GetInstanceID());
				if (best == null || key.CompareTo(bestKey) > 0) {
					best = go;
					bestKey = key;
				}
			}
		}
		return best;
	}

	// The box's screen rectangle: its corners in world space, seen through the camera
	static bool Contains(Camera cam, BoxCollider box, Vector3 point) {
		Matrix4x4 m = box.transform.localToWorldMatrix;
		float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
		for (int i = 0; i < 4; i++) {
			Vector3 corner = box.center + new Vector3(((i & 1) - 0.5f) * box.size.x, ((i >> 1) - 0.5f) * box.size.y, 0f);
			Vector3 s = cam.WorldToScreenPoint(m.MultiplyPoint(corner));
			x0 = Mathf.Min(x0, s.x); x1 = Mathf.Max(x1, s.x);
			y0 = Mathf.Min(y0, s.y); y1 = Mathf.Max(y1, s.y);
		}
		return point.x >= x0 && point.x <= x1 && point.y >= y0 && point.y <= y1;
	}

	// The depth of the widget on the object, else the lowest of the enabled widgets under it, else 0
	static int Depth(GameObject go) {
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null) return w.depth;
		int depth = int.MaxValue;
		foreach (UIWidget c in go.GetComponentsInChildren<UIWidget>()) if (c.enabled) depth = Mathf.Min(depth, c.depth);
		return depth == int.MaxValue ? 0 : depth;
	}
}

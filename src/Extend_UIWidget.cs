using UnityEngine;

/// <summary>
/// Corners and size of the union of widget rectangles, in the local space of the (first) widget's
/// parent, or of the object's parent for the GameObject forms: the space its localPosition lives
/// in. x grows rightward and y upward, so the top-left corner has the smallest x and the largest y.
/// The array and GameObject forms give null when there is no widget.
/// </summary>
public static class Extend_UIWidget
{
	public static Vector2 TopLeft(UIWidget w, bool debug) {
		return TopLeft(new UIWidget[] { w }, debug).Value;
	}

	public static Vector2 BottomRight(UIWidget w, bool debug) {
		return BottomRight(new UIWidget[] { w }, debug).Value;
	}

	public static Vector2? TopLeft(UIWidget[] ws) {
		return TopLeft(ws, false);
	}

	public static Vector2? BottomRight(UIWidget[] ws) {
		return BottomRight(ws, false);
	}

	public static Vector2? UISize(UIWidget[] ws, bool debug) {
		return UISize(ws, Space(ws), debug);
	}

	public static Vector2 UISize(UIWidget w) {
		return UISize(new UIWidget[] { w }, false).Value;
	}

	public static Vector2? TopLeft(this GameObject go) {
		Vector2 min, max;
		if (!Bounds(go.GetComponentsInChildren<UIWidget>(), go.transform.parent, out min, out max)) return null;
		return new Vector2(min.x, max.y);
	}

	public static Vector2? UISize(this GameObject go, bool debug) {
		return UISize(go.GetComponentsInChildren<UIWidget>(), go.transform.parent, debug);
	}

	static Vector2? TopLeft(UIWidget[] ws, bool debug) {
		Vector2 min, max;
		if (!Bounds(ws, Space(ws), out min, out max)) return null;
		if (debug) Debug.Log("TopLeft " + new Vector2(min.x, max.y));
		return new Vector2(min.x, max.y);
	}

	static Vector2? BottomRight(UIWidget[] ws, bool debug) {
		Vector2 min, max;
		if (!Bounds(ws, Space(ws), out min, out max)) return null;
		if (debug) Debug.Log("BottomRight " + new Vector2(max.x, min.y));
		return new Vector2(max.x, min.y);
	}

	static Vector2? UISize(UIWidget[] ws, Transform space, bool debug) {
		Vector2 min, max;
		if (!Bounds(ws, space, out min, out max)) return null;
		if (debug) Debug.Log("UISize " + (max - min));
		return max - min;
	}

	static Transform Space(UIWidget[] ws) {
		foreach (UIWidget w in ws) if (w != null) return w.transform.parent;
		return null;
	}

	// A widget spans width x height around its pivot (pivotOffset (0,1) = top left); each corner
	// is carried into the space (null: world).
	static bool Bounds(UIWidget[] ws, Transform space, out Vector2 min, out Vector2 max) {
		min = new Vector2(float.MaxValue, float.MaxValue);
		max = new Vector2(float.MinValue, float.MinValue);
		bool any = false;
		foreach (UIWidget w in ws) {
			if (w == null) continue;
			any = true;
			Matrix4x4 m = w.transform.localToWorldMatrix;
			if (space != null) m = space.worldToLocalMatrix * m;
			Vector2 p = w.pivotOffset;
			for (int i = 0; i < 4; i++) {
				Vector3 c = m.MultiplyPoint3x4(new Vector3(((i & 1) - p.x) * w.width, ((i >> 1) - p.y) * w.height, 0));
				min = new Vector2(Mathf.Min(min.x, c.x), Mathf.Min(min.y, c.y));
				max = new Vector2(Mathf.Max(max.x, c.x), Mathf.Max(max.y, c.y));
			}
		}
		return any;
	}
}

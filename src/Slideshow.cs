using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A carousel over its child objects: only children[current] is active, placed and sized on the
/// target widget. Next and Prev wrap around. current is -1 while there is no child (or before the
/// first build).
/// </summary>
public class Slideshow : MonoBehaviour
{
	[System.Serializable]
	public class Target
	{
		/// <summary>
		/// The frame the shown child fills (its top-left corner and size).
		/// </summary>
		public UIWidget widg;
	}

	public Target target = new Target();
	/// <summary>
	/// Optional page buttons (the private zone's; the shop binds its own).
	/// </summary>
	public GameObject next, prev;
	public int current = -1;
	public List<Transform> children = new List<Transform>();
	bool visible = true;
	int refreshFrame = -1;

	void Start() {
		if (next != null) next.OnClick().Run += Next;
		if (prev != null) prev.OnClick().Run += Prev;
		InstantRefresh();
	}

	// A Refresh waits for the next frame, when the children destroyed with it are gone.
	void Update() {
		if (refreshFrame >= 0 && Time.frameCount > refreshFrame) InstantRefresh();
	}

	public void Refresh() {
		refreshFrame = Time.frameCount;
	}

	public void InstantRefresh() {
		refreshFrame = -1;
		children.Clear();
		foreach (Transform t in transform) {
			children.Add(t);
			Fit(t);
		}
		SetCurrent(current);
	}

	public void SetCurrent(int i) {
		current = children.Count == 0 ? -1 : Mathf.Max(0, Mathf.Min(i, children.Count - 1));
		Show();
	}

	public void Next() {
		if (children.Count > 0) SetCurrent((current + 1) % children.Count);
	}

	public void Prev() {
		if (children.Count > 0) SetCurrent((current + children.Count - 1) % children.Count);
	}

	public void Visible(bool v) {
		visible = v;
		Show();
	}

	void Show() {
		for (int i = 0; i < children.Count; i++)
			if (children[i] != null) children[i].gameObject.SetActive(visible && i == current);
	}

	void Fit(Transform t) {
		UIWidget w = t.GetComponent<UIWidget>();
		UIWidget frame = target == null ? null : target.widg;
		if (w == null || frame == null) return;
		w.width = frame.width;
		w.height = frame.height;
		Vector2 p = frame.pivotOffset;
		t.position = frame.transform.localToWorldMatrix.MultiplyPoint3x4(new Vector3(-p.x * frame.width, (1 - p.y) * frame.height, 0));
	}
}

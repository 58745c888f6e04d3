using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameObject look-ups by name, usable as static calls or as extension methods. Get is a direct
/// child (a Transform.Find path); Find is the nearest object of that name below (breadth first,
/// inactive ones included); FindFirst and RecChild take the first one depth first. A missing object
/// gives null.
/// </summary>
public static class SuckLess
{
	public static T Get<T>(this GameObject go) {
		return go.GetComponent<T>();
	}

	public static GameObject Get(this GameObject go, string childName) {
		Transform t = go.transform.Find(childName);
		return t == null ? null : t.gameObject;
	}

	public static T Get<T>(this GameObject go, string childName) {
		GameObject g = Get(go, childName);
		return g == null ? default(T) : g.GetComponent<T>();
	}

	public static T Add<T>(this GameObject go) where T : Component {
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The nearest object of that name that has a T.
	/// </summary>
	public static T Find<T>(this GameObject go, string name) {
		foreach (Transform t in Breadth(go.transform)) {
			if (t.name != name) continue;
			T c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return default(T);
	}

	public static T Find<T>(this Component c, string name) {
		return Find<T>(c.gameObject, name);
	}

	public static GameObject Find(Component c, string name) {
		foreach (Transform t in Breadth(c.transform)) if (t.name == name) return t.gameObject;
		return null;
	}

	public static T FindFirst<T>(GameObject go, string name) {
		GameObject g = RecChild(go, name);
		return g == null ? default(T) : g.GetComponent<T>();
	}

	public static GameObject RecChild(GameObject go, string name) {
		foreach (Transform t in Depth(go.transform)) if (t.name == name) return t.gameObject;
		return null;
	}

	public static List<GameObject> FindAll(this GameObject go, string name) {
		List<GameObject> all = new List<GameObject>();
		foreach (Transform t in Depth(go.transform)) if (t.name == name) all.Add(t.gameObject);
		return all;
	}

	public static List<T> FindAll<T>(this GameObject go, string name) {
		List<T> all = new List<T>();
		foreach (GameObject g in FindAll(go, name)) {
			T c = g.GetComponent<T>();
			if (c != null) all.Add(c);
		}
		return all;
	}

	/// <summary>
	/// The object's RunClick, added on first use; the key is its keyboard shortcut.
	/// </summary>
	public static RunClick OnClick(this GameObject go) {
		RunClick r = go.GetComponent<RunClick>();
		return r != null ? r : go.AddComponent<RunClick>();
	}

	public static RunClick OnClick(this GameObject go, string key) {
		RunClick r = OnClick(go);
		r.key = key;
		return r;
	}

	/// <summary>
	/// The size of the union of the widgets under the object (zero without any).
	/// </summary>
	public static Vector3 Size(GameObject go) {
		Vector2? size = go.UISize(false);
		return size.HasValue ? (Vector3)size.Value : Vector3.zero;
	}

	public static bool IsEmpty(this string s) {
		return string.IsNullOrEmpty(s);
	}

	static IEnumerable<Transform> Breadth(Transform root) {
		Queue<Transform> queue = new Queue<Transform>();
		queue.Enqueue(root);
		while (queue.Count > 0) {
			Transform t = queue.Dequeue();
			yield return t;
			foreach (Transform c in t) queue.Enqueue(c);
		}
	}

	static IEnumerable<Transform> Depth(Transform root) {
		yield return root;
		foreach (Transform c in root)
			foreach (Transform t in Depth(c)) yield return t;
	}
}

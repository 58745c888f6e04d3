using UnityEngine;

/// <summary>
/// One imported PSD layer on its widget. x, y are PSD pixels from the top-left corner of the PSD
/// root, y downward: they are localPosition.x and -localPosition.y (the widget's pivot, top left
/// for imported layers). A hidden layer keeps its object active and its widget at alpha 0 (held
/// there every frame, so a fade elsewhere cannot show it) unless ignore_alpha is set; showing it
/// sets alpha 1 once.
/// </summary>
public class PSD_Layer : MonoBehaviour
{
	public bool ignore_alpha;
	bool visible = true;
	string img;

	UIWidget widget {
		get { return GetComponent<UIWidget>(); }
	}

	public float x {
		get { return transform.localPosition.x; }
		set { Vector3 p = transform.localPosition; p.x = value; transform.localPosition = p; }
	}

	public float y {
		get { return -transform.localPosition.y; }
		set { Vector3 p = transform.localPosition; p.y = -value; transform.localPosition = p; }
	}

	public int w {
		get { return widget.width; }
		set { widget.width = value; }
	}

	public int depth {
		get { return widget.depth; }
		set { widget.depth = value; }
	}

	public bool is_visible {
		get { return visible; }
		set {
			visible = value;
			UIWidget wd = widget;
			if (wd != null && !ignore_alpha) wd.alpha = value ? 1 : 0;
		}
	}

	/// <summary>
	/// The layer's image: the sprite's name, or for a texture the one of that name in Resources.
	/// </summary>
	public string image {
		get { return img; }
		set {
			img = value;
			UISprite s = GetComponent<UISprite>();
			UITexture t = GetComponent<UITexture>();
			if (s != null) s.spriteName = value;
			else if (t != null && !string.IsNullOrEmpty(value)) {
				Texture2D tex = Resources.Load<Texture2D>(value);
				if (tex != null) t.mainTexture = tex;
			}
		}
	}

	void LateUpdate() {
		UIWidget wd = widget;
		if (!visible && !ignore_alpha && wd != null) wd.alpha = 0;
	}
}

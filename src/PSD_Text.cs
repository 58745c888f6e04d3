/*
 * Scales a UILabel uniformly so it fits inside the box given by size. It recomputes in the editor
 * and at runtime whenever the label text or size changes, or on every Update while force_update is
 * set.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UILabel))]
public class PSD_Text : MonoBehaviour
{
	public Vector2 size = new Vector2(300, 100);
	public float max_ratio = -1;
	public bool debug;
	UILabel lbl;
	public bool force_update = false;
	/// <summary>
	/// Setting this from the inspector runs FindTextSize once; reading it always gives false.
	/// </summary>
	public bool doItNow { get { return false;} set {FindTextSize();} }
	string prev_text;
	Vector2 prev_size = Vector2.zero;

	void Init()
	{
		if(lbl != null) return;
		lbl = gameObject.Get<UILabel>();
	}

	void Update()
	{
		FindTextSize();
	}

	public void FindTextSize()
	{
		Init();

		var txt = lbl.text;
		if(!force_update && prev_text == txt && prev_size == size)
			return;
		prev_text = txt;
		prev_size = size;

		// The cache is already updated at this point, so a zero-sized label is not retried until
		// its text or size changes.
		if(lbl.width == 0 || lbl.height == 0) return;
		Vector2 relativeSize = new Vector2(1f/lbl.width, 1f/lbl.height);

		Vector3 target = ((Vector3)size).ScaleBy(relativeSize);

		var mini = Mathf.Min(target.x, target.y);
		var maxi = Mathf.Max(target.x, target.y);
		var ratio = maxi/mini;
		ratio = Mathf.Min(ratio, 1.1f);	// Failsafe

		if(max_ratio > 0 && mini > max_ratio)
			mini = max_ratio;
		// Both axes get the smaller factor. For example, size 300x100 on a 150x100 label gives a
		// target of (2,1), so the scale becomes (1,1).
		maxi = mini;

		if(target.x < target.y)
			target = new Vector3(mini, maxi, target.z);
		else
			target = new Vector3(maxi, mini, target.z);
		
		var s = new Vector3(target.x, target.y, lbl.transform.localScale.z);
		lbl.transform.localScale = s;

		if(debug)
			Debug.Log("s = " + s + ", target = " + target + ", relativeSize = " + relativeSize + ", lbl_width = " + lbl.width + ", final_width = " + (lbl.width * s.x));
	}
}

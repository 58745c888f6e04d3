/*
 * Every frame, in edit mode too, sets each direct child's local x to half the gap between
 * PSD_UI.width and the widest child, keeping y and z.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class AlignCenter : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		Vector3 csize = ChildrenSize();

		Vector3 size = new Vector3(PSD_UI.width, PSD_UI.height, 0);
		// For example, width 800 with a widest child of 300 gives 500, halved to an offset of 250.
		size -= csize;
		size *= 0.5f;
		float SPC = size.x;

		// align horizontally
		foreach (Transform child in transform)
			child.localPosition = new Vector3(SPC, child.localPosition.y , child.localPosition.z);
	}

	Vector3 ChildrenSize ()
	{
		Vector3 size = Vector3.zero;
		
		foreach (Transform child in transform) {
			Vector3 boundSize = SuckLess.Size(child.gameObject);
			size.x = Mathf.Max(size.x, boundSize.x);
			size.y = Mathf.Max(size.y, boundSize.y);
			size.z = Mathf.Max(size.z, boundSize.z);
		}
		
		return size;
	}
}

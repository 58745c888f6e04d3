/*
 * Each frame, sizes a panel to half the PSD_UI layout width below the HUD and the ecartTop gap. It
 * then updates the UIPanel clip region, the BoxCollider and the "Contents" PSD_Import screen to
 * match; side chooses which half.
 */
using UnityEngine;
using Zenterix;


public class Panel : MonoBehaviour
{
	public bool side;
	public static float space = 1f;
	public Vector3 localPosition;
	public int ecartTop;

	void Update () {
		float h = HUD.I.height + ecartTop;
		float height = PSD_UI.height - h;
		float width = PSD_UI.width / 2f - space;
		float x = width / 2;
		float y = height / 2;
		// Example: with a layout width of 1024 and space 1, width is 511; side false places the
		// panel at x 513, and side true at 0.
		float sside = side ? 0 : PSD_UI.width - width; 
		transform.localPosition = localPosition = new Vector3(sside, -h, 0);
		UIPanel pan = SuckLess.Get<UIPanel>(gameObject);
		pan.baseClipRegion = new Vector4(x, -y, width, height);
		
		BoxCollider box = SuckLess.Get<BoxCollider>(gameObject);
		box.center = new Vector3 (x, -y, 0);
		box.size = new Vector3 (width, height, 1);
		var cont = SuckLess.Get<PSD_Import>(gameObject, "Contents");
		cont.real_screen = cont.screen = new Vector2(width, height);
	}
}

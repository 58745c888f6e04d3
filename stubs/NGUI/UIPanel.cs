// Replaces NGUI (UI library): UIPanel, the group that draws the widgets under it, with its alpha and clip region
using UnityEngine;

public class UIPanel : MonoBehaviour {
	public float alpha = 1f;
	public Vector4 baseClipRegion;

	// Nothing is drawn here, so there is no draw buffer to rebuild.
	public void SetDirty() {}
	public void Refresh() {}
}

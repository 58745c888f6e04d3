// Replaces NGUI (UI library): NGUITools, the helpers the game calls
using UnityEngine;

public static class NGUITools {
	/// <summary>Puts the object and everything under it on the layer.</summary>
	public static void SetLayer(GameObject go, int layer) {
		go.layer = layer;
		foreach (Transform child in go.transform) SetLayer(child.gameObject, layer);
	}
}

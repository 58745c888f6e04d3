// Replaces NGUI (UI library): UITexture, a widget showing a texture or a part of it
using UnityEngine;

public class UITexture : UIBasicSprite {
	public Texture mainTexture;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

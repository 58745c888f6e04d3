// Replaces NGUI (UI library): UILabel, a widget showing text
using UnityEngine;

public class UILabel : UIWidget {
	public string text = "";
	public Color effectColor = Color.black;
	public Vector2 effectDistance = new Vector2(1f, 1f);
	public int maxLineCount;
}

// Replaces NGUI (UI library): UISpriteData, one sprite's rectangle in its atlas, in pixels from the top left
public class UISpriteData {
	public string name;
	public int x, y, width, height;
}

// Replaces NGUI (UI library): UISprite, a widget showing one sprite of an atlas
public class UISprite : UIBasicSprite {
	public UIAtlas atlas;
	public string spriteName;
}

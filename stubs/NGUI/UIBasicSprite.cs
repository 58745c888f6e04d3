// Replaces NGUI (UI library): UIBasicSprite, the base of sprites and textures, with its fill settings
public abstract class UIBasicSprite : UIWidget {
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

	public Type type = Type.Simple;
	public FillDirection fillDirection = FillDirection.Radial360;
	public bool invert;
	[UnityEngine.SerializeField] float mFillAmount = 1f;

	/// <summary>The shown part, clamped to 0..1.</summary>
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = UnityEngine.Mathf.Clamp01(value); } }
}

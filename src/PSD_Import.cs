using UnityEngine;

/// <summary>
/// The root of an imported PSD: the screen size its layers are laid out for.
/// </summary>
public class PSD_Import : MonoBehaviour
{
	public Vector2 screen = new Vector2(PSD_UI.width, PSD_UI.height);
	public Vector2 real_screen = new Vector2(PSD_UI.width, PSD_UI.height);
}

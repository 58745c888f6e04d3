using UnityEngine;

/// <summary>
/// The pause popup's parts the menu needs, kept across scene loads: its Home button, locked until
/// the intro has played.
/// </summary>
public class DDOL_Pause : DDOL<DDOL_Pause> {
	public ButtonSprite btnHome;
}

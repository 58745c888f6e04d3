using UnityEngine;

/// <summary>
/// The private zone's slideshow of owned pictures, kept across scene loads.
/// </summary>
public class DDOL_PrivateZone : DDOL<DDOL_PrivateZone> {
	public Slideshow slideshow;
}

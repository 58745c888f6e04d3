using UnityEngine;

/// <summary>
/// Which request the rate dialog makes this time (Automata picks it by launch count), and the
/// dialog itself, kept across scene loads.
/// </summary>
public class DDOL_Ask4Rate : DDOL<DDOL_Ask4Rate> {
	public enum Type { Ask4Rate, Ask4Share }

	public Type type;
	public Popup_Ask4Rate popup_Ask4Rate;
}

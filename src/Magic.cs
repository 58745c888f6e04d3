using UnityEngine;

/// <summary>
/// Global flags: whether a button is held down right now, and whether the finger effects
/// (confetti) are generated.
/// </summary>
public class Magic : MonoBehaviour
{
	public static Magic I;
	public bool pressing;
	public bool generateOnlyFinger;

	public Magic() {
		I = this;
	}
}

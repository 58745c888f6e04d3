/*
 * Holds an inspector-set array of widgets and does nothing with it.
 */
using UnityEngine;

public class PSD_AlignCenter : MonoBehaviour
{

	public UIWidget[] all;
	
}

// Replaces NGUI (UI library): UIDragObject, which lets a drag move an object; the host only taps, so it holds its setting
using UnityEngine;

public class UIDragObject : MonoBehaviour {
	public bool restrictWithinPanel;
}

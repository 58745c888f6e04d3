using UnityEngine;

public class CameraRatio : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The aspect is fixed at 5:3, so 1.667 is used whatever the screen shape.
		GetComponent<Camera>().aspect = 5f/3f;
	}
}

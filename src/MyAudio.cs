/*
 * Holds a component whose Start and Update are both empty.
 */
using UnityEngine;
using Media;

public class MyAudio : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	
	}
}

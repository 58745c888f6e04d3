// Stand-in for the third-party rate/share dialog (not available here): show() shows its box, which the scene sets.
using UnityEngine;

public class DialogBoxDemoControlScript : MonoBehaviour {
	public GameObject dialbox;
	public bool havePub;

	public void show() {
		dialbox.SetActive(true);
	}
}

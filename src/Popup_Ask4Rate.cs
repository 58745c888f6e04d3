using UnityEngine;

/// <summary>
/// The rate / share request, on the rate dialog's box (DialogBoxDemoControlScript.dialbox). Yes
/// rates the game or shares it (by DDOL_Ask4Rate.Instance.type), Later closes, Never stops that
/// request for good (CloudManager's never-ask flags).
/// </summary>
public class Popup_Ask4Rate : MonoBehaviour {
	public GameObject pubs;		// the ad area of the dialog
	public GameObject btnYes;
	public GameObject btnLater;
	public GameObject btnNever;

	bool rate { get { return DDOL_Ask4Rate.Instance.type == DDOL_Ask4Rate.Type.Ask4Rate; } }

	void Start() {
		btnYes.OnClick().Run += () => {
			if (rate) {
				// The store page is not known here: a neutral placeholder address.
				Application.OpenURL("https://example.com/rate");
				Never();
			} else {
				D.Share();
				close();
			}
		};
		btnLater.OnClick().Run += close;
		btnNever.OnClick().Run += Never;
	}

	void Never() {
		if (rate) CloudManager.Instance.neverAskRate.val = true;
		else CloudManager.Instance.neverAskShare.val = true;
		CloudManager.Instance.saveData();
		close();
	}

	public void hidePubs() {
		if (pubs != null) pubs.SetActive(false);
	}

	public void close() {
		CloudManager.Instance.GetComponent<DialogBoxDemoControlScript>().dialbox.SetActive(false);
		gameObject.SetActive(false);
	}
}

using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The extra-time offer that InGame.DoTimeOver shows at time out. Yes plays a rewarded video, after
/// which the round goes on (Timer.ExtraContinue); No or Back (hidePopup) ends the round as
/// DoTimeOver does without the offer: one remaining spot is shown, then the mode's TimeOver.
/// </summary>
public class BTN_popupUnityAds : MonoBehaviour {
	public bool isActive;
	public bool isAnimate;
	public string RewardType = "ExtraTime";
	public GameObject btnYes;
	public GameObject btnNo;
	public float animTime = 0.3f;

	void Start() {
		btnYes.OnClick().Run += Accept;
		btnNo.OnClick().Run += () => {
			D.track("unityads/clicknovideo/" + RewardType);
			hidePopup();
		};
		if (!isActive) SetVisible(false);
	}

	public void showPopup() {
		isActive = true;
		SetVisible(true);
		StartCoroutine(Animate(0f, 1f));
	}

	public void hidePopup() {
		if (!isActive) return;
		Close();
		EndRound();
	}

	void Accept() {
		D.track("unityads/clickvideo/" + RewardType);
		Close();
		if (!VideoReward.Instance.IsReady()) {
			EndRound();
			return;
		}
		MyEventHandler.onvideoend += (ShowResult r) => {
			if (r != ShowResult.Finished) {
				EndRound();
				return;
			}
			InGame.I.alreadyUsedExtraTime = true;
			HUD.I.timer.ExtraContinue();
		};
		D.ShowAds(0);
	}

	/// <summary>
	/// The offer is used up, so the time out runs again and takes its other branch.
	/// </summary>
	void EndRound() {
		InGame.I.alreadyUsedExtraTime = true;
		InGame.I.timeover = false;
		InGame.I.TimeOver();
	}

	void Close() {
		isActive = false;
		StartCoroutine(Animate(1f, 0f));
	}

	IEnumerator Animate(float from, float to) {
		isAnimate = true;
		for (float t = 0; t < 1; t += Time.deltaTime / animTime) {
			transform.localScale = Vector3.one * Mathf.Lerp(from, to, t);
			yield return null;
		}
		transform.localScale = Vector3.one * to;
		if (to == 0) SetVisible(false);
		isAnimate = false;
	}

	void SetVisible(bool b) {
		foreach (Transform t in transform) t.gameObject.SetActive(b);
	}
}

/*
 * Queues achievement texts and shows them one at a time as an animated banner instantiated under a
 * UI panel. Show pushes onto a stack, so the most recent pending text is shown first. Update
 * starts a DoShow coroutine whenever none is running. The showing_achievement flag holds back
 * further pops until the banner is destroyed. The first instance stays reachable through I.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowAchievements : MonoBehaviour {

	const float anim_time = 0.5f;
	const float wait_before = 1f;

	public GameObject prefab_achievement;

	private static ShowAchievements instance = null;		
	public static ShowAchievements I { get { return instance; }}

	Stack<string> stack;
	bool showing_achievement;

	const float waiting_time = 2f;
	UIPanel panel;

	bool started = false;


	/// <summary>
	/// Guarded so it can be called again from Update and Show, because Show may push before Unity
	/// has run Start.
	/// </summary>
	void Start()
	{
		if (started) {
			return;
		}

		started = true;

		stack = new Stack<string>();
		showing_achievement = false;
		panel = SuckLess.Get<UIPanel>(SuckLess.Get(gameObject,"Camera"),"Panel");
	}


	/// <summary>
	/// Waits one second, then fades the panel in over half a second while sliding the banner up. It
	/// holds for two seconds, fades out and destroys the banner. While a promo popup is open every
	/// y is 85 lower.
	/// </summary>
	IEnumerator DoShow(string txt)
	{
		showing_achievement = true;
		yield return new WaitForSeconds(wait_before);

		GameObject ani = GameObject.Instantiate(prefab_achievement) as GameObject;
		ani.transform.parent = panel.transform;
		ani.transform.localScale = new Vector3(0.4f,0.4f,1);

		float pad = 5f;
		if (Automata.I.popupPromo != null && Automata.I.popupPromo.isShow) {
			ani.transform.localPosition = new Vector3 (pad, -pad-3*pad-85, pad);
		} else {
			ani.transform.localPosition = new Vector3 (pad, -pad-3*pad, pad);
		}

		SuckLess.Get<UILabel>(ani, "lbl_achiev_unlock").text = TextManager.translate["has_unlock"];
		SuckLess.Get<UILabel>(ani, "lbl_achiev_title").text = SuckLess.IsEmpty(txt)?"no text?":txt;
		float start = Time.time;
		float factor;
		while( (factor = (Time.time - start)/anim_time)<1)
		{
			// Ease-out curve: factor 0.5 gives t 0.75, so with pad 5 the banner's y moves from -20
			// toward -5 quickly at first.
			float t = 1 - (1 - factor) * (1 - factor);

			panel.alpha = t;
			if (Automata.I.popupPromo != null && Automata.I.popupPromo.isShow) {
				ani.transform.localPosition = new Vector3 (pad, -pad-3 * pad * (1 - t) -85, pad);
			} else {
				ani.transform.localPosition = new Vector3 (pad, -pad-3 * pad * (1 - t), pad);
			}

			yield return null;
		}

		panel.alpha = 1f;
		if (Automata.I.popupPromo != null && Automata.I.popupPromo.isShow) {
			ani.transform.localPosition = new Vector3 (pad, -pad-85, pad);
		} else {
			ani.transform.localPosition = new Vector3 (pad, -pad, pad);
		}

		yield return new WaitForSeconds(waiting_time);

		start = Time.time;
		while( (factor = (Time.time - start)/anim_time)<1)
		{
			panel.alpha = 1-factor ;
			yield return null;
		}

		panel.alpha = 0f;

		GameObject.Destroy(ani);
		showing_achievement = false;
	}

	void Awake() {
		if(instance != null && instance != this)
		{

			Destroy(this);
			Destroy(gameObject);
			return;
		}
		instance = this;
		if (transform.parent == null) {
			DontDestroyOnLoad(this);
		}

	}

	void Update()
	{

		Start ();
		if (showing_achievement) {
			return;
		}
		if (stack.Count == 0) {
			return;
		}
		StartCoroutine(DoShow(stack.Pop()));
	}

	public void Show(string txt)
	{
		Start ();
		stack.Push(txt);
	}
}

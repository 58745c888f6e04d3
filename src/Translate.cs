/*
 * Keeps a UILabel's text equal to the translation for id, upper-cased when Captitalize is set.
 */
using UnityEngine;

public class Translate : MonoBehaviour
{
	public string id;

	private UILabel lbl;

	public bool Captitalize;

	public string lang;
	public string translation;
	string trad = string.Empty;

	void Start()
	{
		lang = null;
		lbl = SuckLess.Get<UILabel>(gameObject);
		// Applies the translation at once, before the first frame.
		Update();
	}

	void Update()
	{

		if (lbl.text != TextManager.translate[id])
		{
			trad = TextManager.translate[id];
			if (Captitalize) trad = trad.ToUpper();
			lbl.text = trad;
		}
	}

}

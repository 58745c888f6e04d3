/*
 * Shows and records one achievement's progress as a whole percent from 0 to 100, kept in Memory
 * under "achiev_" plus index. The percentage setter only raises it, shows a popup on completion
 * and reports it through D.Achieve. Update redraws the labels, colours and icons when the percent
 * changes.
 */
using PluginProps;
using UnityEngine;

public class VisualAchievement : MonoBehaviour {
	public int index;
	public string translation;
	/// <summary>
	/// Για να μην χρειάζεται να αγγίζω το translation.csv (με 58 λέξεις), δίνω απλά την μετάφραση εδω.
	/// </summary>
	public string name, description;
	/// <summary>
	/// This stays null until AcquirePercent loads it, so every access calls that method first.
	/// </summary>
	private Persistant_int percent;
	public Achievement achievID;
	/// <summary>
	/// First one is turned off, second one is turned on
	/// </summary>
	public Color[] lbl_color = new Color[] { Color.white, Color.white };
	/// <summary>
	/// First one is turned off, second one is turned on
	/// </summary>
	public Color[] bg_color = new Color[] { Color.white, Color.white };
	private UILabel lbl_name, lbl_description, lbl_percentage;
	private PSD_Layer icon_off;
	private PSD_Layer icon_on;
	private UISprite bg;

	/// <summary>
	/// For optimization
	/// </summary>
	private int current_percentage = -1;

	public float percentage {
		get {
			AcquirePercent();
			return (percent.Value / 100f);
		} set {
			AcquirePercent();
			// The value is floored to a whole percent, so 0.457 becomes 45; anything above 100 is
			// then capped.
			int val = (int)Mathf.Floor(100 * value);
			if (val > 100) val = 100;
			// Progress only rises, so once 100 is stored, later sets stop here and the popup shows
			// only once.
			if (val <= percent.Value) return;
			percent.Value = val;
			// The value is saved even without an achievement id; only the popup and the report
			// need one.
			if (achievID == null) return;
			if(translation == "more_games") {
				if (val >= 100)
					ShowAchievements.I.Show(TextManager.translate["res_more_games"]);
			} else if(translation == "facebook") {
				if (val >= 100)
					ShowAchievements.I.Show(TextManager.translate["fan_title"]);
			} else {
				if (val >= 100)
					ShowAchievements.I.Show(TextManager.translate[translation+"_title"]);
			}
			D.Achieve(achievID, val);
		}
	}

	public void OnSignIn() {
		if (achievID == null) return;
		AcquirePercent();
		Debug.Log("Achievement.OnSignIn: " + achievID.idIOS + " => " + percent.Value + " ... " + achievID.idAndroid);
		// This re-sends the saved percent, including 0, without the popup that the setter shows.
		D.Achieve(achievID, percent.Value);
	}

	private void AcquirePercent() {
		if (percent == null) percent = Memory.Get("achiev_" + index, 0);
	}

	void Start() {
		AcquirePercent();
		// Unity runs Start before the first Update, which uses these widgets found by name.
		lbl_name = SuckLess.Get<UILabel>(gameObject, "lbl_achievement_title");
		lbl_description = SuckLess.Get<UILabel>(gameObject, "lbl_achievement_label");
		lbl_percentage = SuckLess.Get<UILabel>(gameObject, "lbl_achievement_percent");
		bg = SuckLess.Get<UISprite>(gameObject, "bg_logo_achievement");
		icon_off = SuckLess.Get<PSD_Layer>(gameObject, "tmp_logo_achievement_off");
		icon_on = SuckLess.Get<PSD_Layer>(gameObject, "tmp_logo_achievement_on");
	}

	void Update() {
		// Καθαρά για optimization (όχι ότι έχει πρόβλημα)
		int val = (int)Mathf.Floor(100 * percentage);
		if (val < 0) val = 0;
		if (val > 100) val = 100;
		if (current_percentage == val) return;
		current_percentage = val;

		// With an empty key, the name and description set in the inspector are shown unchanged.
		if (!translation.IsEmpty()) {
			if(translation == "more_games") name = TextManager.translate["res_more_games"];
			else if(translation == "facebook") name = TextManager.translate["fan_title"];
			else name = TextManager.translate[translation + "_title"];
			
			if (translation == "facebook") description = TextManager.translate["fan_descr"];
			else description = TextManager.translate[translation + "_descr"];
			
			if (description.Length > 40) {
				string _newDescription = "";
				string readyDescript = "";
				string[] newDescriptSplit = description.Split(' ');
				
				for (int i = 0; i < newDescriptSplit.Length; i++) {
					if (i == 0) {
						readyDescript = readyDescript + newDescriptSplit[i];
					} else {
						readyDescript = readyDescript + " " + newDescriptSplit[i];
					}
				}
				
				_newDescription = _newDescription + readyDescript;
				
				description = _newDescription;
			}
			description = description.Substring(0, description.Length);
		}
		
		lbl_name.text = name;
		lbl_description.text = description;
		lbl_percentage.text = val + "%";
		gameObject.name = "Achievement " + index + ": " + name;
		// Index 1 applies only at exactly 100; 99 and below use index 0.
		bg.color = val == 100 ? bg_color[1] : bg_color[0];
		lbl_name.color = lbl_percentage.color = lbl_description.color = val == 100 ? lbl_color[1] : lbl_color[0];
		icon_off.is_visible = val != 100;
		icon_on.is_visible = val == 100;
	}

}

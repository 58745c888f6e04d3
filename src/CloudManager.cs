using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Cloud save. The game's progress (every value Memory hands out, plus purchaseCount and firstGame)
/// goes to the game services' cloud state 0 as UTF-8 text: the save time (UTC ticks) on the first
/// line, then one "key=value" line each (bools as 0 or 1).
/// A received copy replaces the local values only when it was saved after the local copy last was.
/// </summary>
public class CloudManager : MonoBehaviour {
	public static CloudManager Instance;

	// Set by the scene.
	public PlayerPreferenceBool firstGame;
	public PlayerPreferenceBool neverAskRate;
	public PlayerPreferenceBool neverAskShare;
	public PlayerPreference purchaseCount;

	const int stateKey = 0;						// the state MyEventHandler loads
	const string savedAtKey = "cloud_saved_at";
	// Nothing is uploaded before the cloud copy was read, so a fresh install cannot overwrite it.
	bool received;

	public CloudManager() {
		Instance = this;
	}

	// The price the shop asks now (Shop.NowCost keeps it current).
	public int shopPrice {
		get { return Memory.Get("shop_price", Pref.firstPrice).Value; }
		set { Memory.Get("shop_price", Pref.firstPrice).Value = value; }
	}

	public void saveData() {
		if (!received) return;
		string now = DateTime.UtcNow.Ticks.ToString();
		StringBuilder s = new StringBuilder(now).Append('\n');
		foreach (KeyValuePair<string, Persistant_int> kv in Memory.ints)
			s.Append(kv.Key).Append('=').Append(kv.Value.Value).Append('\n');
		foreach (KeyValuePair<string, Persistant_bool> kv in Memory.bools)
			s.Append(kv.Key).Append('=').Append(kv.Value.Value ? 1 : 0).Append('\n');
		s.Append(purchaseCount.key).Append('=').Append(purchaseCount.val).Append('\n');
		s.Append(firstGame.key).Append('=').Append(firstGame.val ? 1 : 0).Append('\n');
		PlayerPrefs.SetString(savedAtKey, now);
		PlayerPrefs.Save();
		AndroidPlugin.GameServices.AppState.update(stateKey, Encoding.UTF8.GetBytes(s.ToString()));
	}

	// Values go through their Persistant objects when there are some, so their listeners hear of them.
	public void dataReceived(byte[] data) {
		received = true;
		if (data == null) return;
		string[] lines = Encoding.UTF8.GetString(data).Split('\n');
		long savedAt;
		if (!long.TryParse(lines[0], out savedAt) || savedAt <= long.Parse(PlayerPrefs.GetString(savedAtKey, "0"))) return;
		PlayerPrefs.SetString(savedAtKey, lines[0]);
		for (int i = 1; i < lines.Length; i++) {
			int eq = lines[i].LastIndexOf('=');
			if (eq < 0) continue;
			string key = lines[i].Substring(0, eq);
			int v = int.Parse(lines[i].Substring(eq + 1));
			Persistant_int pi;
			Persistant_bool pb;
			if (Memory.ints.TryGetValue(key, out pi)) pi.Value = v;
			else if (Memory.bools.TryGetValue(key, out pb)) pb.Value = v != 0;
			else PlayerPrefs.SetInt(key, v);
		}
		PlayerPrefs.Save();
	}
}

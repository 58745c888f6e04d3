using System.Collections.Generic;

/// <summary>
/// Hands out one saved value per PlayerPrefs key, shared by every caller of that key.
/// </summary>
public static class Memory {
	// Every value handed out so far, by key; CloudManager saves and restores them all.
	public static readonly Dictionary<string, Persistant_int> ints = new Dictionary<string, Persistant_int>();
	public static readonly Dictionary<string, Persistant_bool> bools = new Dictionary<string, Persistant_bool>();

	public static Persistant_int Get(string key, int def) {
		Persistant_int p;
		if (!ints.TryGetValue(key, out p)) ints[key] = p = new Persistant_int(key, def);
		return p;
	}

	public static Persistant_bool Get(string key, bool def) {
		Persistant_bool p;
		if (!bools.TryGetValue(key, out p)) bools[key] = p = new Persistant_bool(key, def);
		return p;
	}
}

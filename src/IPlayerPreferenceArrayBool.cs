/*
 * One-index bool indexer with a per-slot change event and plain callback.
 */
using System;

public interface IPlayerPreferenceArrayBool {
	event Action<int, bool> onchange;
	void addOnChange(Action a);
	bool this[int index] { get; set; }
}

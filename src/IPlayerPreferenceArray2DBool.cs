/*
 * Two-index bool indexer with a per-cell change event and plain callback.
 */
using System;

public interface IPlayerPreferenceArray2DBool {
	event Action<int, int, bool> onchange;
	void addOnChange(Action a);
	bool this[int index1, int index2] { get; set; }
}

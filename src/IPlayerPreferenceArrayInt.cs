/*
 * One-index int indexer with a per-slot change event and plain callback.
 */
using System;

public interface IPlayerPreferenceArrayInt {
	event Action<int, int> onchange;
	void addOnChange(Action a);
	int this[int index] { get; set; }
}

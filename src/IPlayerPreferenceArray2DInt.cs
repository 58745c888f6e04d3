/*
 * Two-index int indexer with a per-cell change event and plain callback.
 */
using System;

public interface IPlayerPreferenceArray2DInt {
	event Action<int, int, int> onchange;
	void addOnChange(Action a);
	int this[int index1, int index2] { get; set; }
}

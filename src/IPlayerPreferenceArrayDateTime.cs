/*
 * One-index DateTime indexer with a per-slot change event and plain callback.
 */
using System;

public interface IPlayerPreferenceArrayDateTime {
	event Action<int, DateTime> onchange;
	void addOnChange(Action a);
	DateTime this[int index] { get; set; }
}

using System;

/// <summary>
/// See ObservableObject class for a noob-friendly implementation
/// </summary>
public interface IObservable<T> {
	/// <summary>
	/// Returns the current value that observers are told about.
	/// </summary>
	T Get();
	void addObserver(Action<T> act);
	void removeObserver(Action<T> act);
}

using System;

/// <summary>
/// Follows a Persistant_int for callers that take a float.
/// </summary>
public class Reactive_int {
	Persistant_int source;

	public Reactive_int(Persistant_int source) {
		this.source = source;
	}

	// Runs cb now with the current value, then on every change.
	public void Do(Action<float> cb) {
		source.OnChange += (int v) => cb(v);
		cb(source.Value);
	}
}

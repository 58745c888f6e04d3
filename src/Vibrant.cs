using UnityEngine;

/// <summary>
/// Shakes the object around its place for a short while (a found spot), then puts it back and
/// removes itself.
/// </summary>
public class Vibrant : MonoBehaviour
{
	public float duration = 0.5f;
	public float amplitude = 4f;
	Vector3 origin;
	float start;

	void Awake() {
		origin = transform.localPosition;
		start = Time.time;
	}

	void Update() {
		float t = Time.time - start;
		if (t >= duration) {
			transform.localPosition = origin;
			Destroy(this);
			return;
		}
		// Fades out as it ends; two frequencies so it does not just swing on a line.
		float a = amplitude * (1 - t / duration);
		transform.localPosition = origin + new Vector3(a * Mathf.Sin(t * 70f), a * Mathf.Sin(t * 50f + 1f), 0);
	}
}

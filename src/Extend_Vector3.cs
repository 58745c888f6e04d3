using UnityEngine;

public static class Extend_Vector3
{
	public static Vector3 WithY(this Vector3 v, float y) {
		return new Vector3(v.x, y, v.z);
	}

	/// <summary>
	/// from.Lerp(t, to): t = 0 gives from, 1 gives to.
	/// </summary>
	public static Vector3 Lerp(this Vector3 from, float t, Vector3 to) {
		return Vector3.Lerp(from, to, t);
	}

	public static Vector3 ScaleBy(this Vector3 v, Vector2 s) {
		return new Vector3(v.x * s.x, v.y * s.y, v.z);
	}
}

// Stand-in for the Unity engine: Camera (orthographic; one screen pixel = 2 * orthographicSize / Screen.height world units)
namespace UnityEngine {
	public class Camera : Behaviour {
		float? _aspect;
		public bool orthographic = true;
		public float orthographicSize = 5;
		public int cullingMask = -1;
		public float depth;
		public float aspect { get { return _aspect ?? (float)Screen.width / Screen.height; } set { _aspect = value; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float k = 2 * orthographicSize / Screen.height;
			// Unity puts the point p.z ahead of the camera; here z is ignored.
			return transform.localToWorldMatrix.MultiplyPoint(new Vector3((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, 0));
		}
		public Vector3 WorldToScreenPoint(Vector3 w) {
			float k = 2 * orthographicSize / Screen.height;
			Vector3 v = transform.worldToLocalMatrix.MultiplyPoint(w);
			return new Vector3(v.x / k + Screen.width / 2f, v.y / k + Screen.height / 2f, v.z);
		}
	}
}

// Stand-in for the Unity engine: Time (a fixed step of 1/30 s a frame)
namespace UnityEngine {
	public static class Time {
		internal static double now;
		internal static bool inFixed;
		static float _fixedTime;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : 1f / 30; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get { return _fixedTime; } internal set { _fixedTime = value; } }
		public static int frameCount { get; private set; }

		internal static void Reset() { now = 0; _fixedTime = 0; frameCount = 0; }
		internal static void Advance() { now += 1.0 / 30; frameCount++; }
	}
}

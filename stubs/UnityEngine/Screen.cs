// Stand-in for the Unity engine: Screen (1000 x 600 pixels unless set)
namespace UnityEngine {
	public static class Screen {
		public static int width { get; private set; } = 1000;
		public static int height { get; private set; } = 600;
		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}
}

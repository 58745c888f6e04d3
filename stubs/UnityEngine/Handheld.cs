// Stand-in for the Unity engine: Handheld (full-screen movies are only announced)
namespace UnityEngine {
	public static class Handheld {
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) {
			System.Console.WriteLine("[Handheld] movie " + path);
			return true;
		}
	}
}

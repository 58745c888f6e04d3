// Stand-in for the Unity engine: Application (OpenURL and CaptureScreenshot print what was asked)
using System;

namespace UnityEngine {
	public static class Application {
		static SystemLanguage? language;
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get; internal set; } = "";
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		// From SYSTEM_LANGUAGE (a SystemLanguage name), English by default; the host may set it
		public static SystemLanguage systemLanguage {
			get {
				if (language.HasValue) return language.Value;
				return Enum.TryParse(Environment.GetEnvironmentVariable("SYSTEM_LANGUAGE"), true, out SystemLanguage l) ? l : SystemLanguage.English;
			}
			set { language = value; }
		}
		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
		public static void CaptureScreenshot(string filename, int superSize) { Console.WriteLine("[CaptureScreenshot] " + filename); }
		public static void Quit() { Console.WriteLine("[Quit]"); }
	}
}

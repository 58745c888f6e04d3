// Stand-in for the Unity engine: Debug (to standard error only when UNITY_LOG=1)
using System;

namespace UnityEngine {
	public static class Debug {
		static void Write(string kind, object message) {
			if (Environment.GetEnvironmentVariable("UNITY_LOG") == "1") Console.Error.WriteLine(kind + message);
		}
		public static void Log(object message) { Write("", message); }
		public static void LogError(object message) { Write("Error: ", message); }
	}
}

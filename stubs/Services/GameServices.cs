// Stand-in for the native game services (not available here): sign-in succeeds locally; cloud state and unlocked
// achievements are kept as `key=value` lines in the file GAMESERVICES_FILE names, and answered through EventHandler.instance.
using System;
using System.Collections.Generic;
using System.IO;

namespace AndroidPlugin {
	public static class GameServices {
		public static void signIn() {
			if (EventHandler.instance) EventHandler.instance.GameServices_onSignInSucceeded();
		}

		public static class AppState {
			// Answers statusCode 0 with the saved bytes, or 4 (no such state) with null data.
			public static void load(int key) {
				string v;
				bool found = Read().TryGetValue("state." + key, out v);
				if (EventHandler.instance) EventHandler.instance.GameServices_onStateLoaded(found ? 0 : 4, key, found ? Convert.FromBase64String(v) : null);
			}

			public static void update(int key, byte[] data) {
				Write("state." + key, Convert.ToBase64String(data));
			}

			public static void resolve(int key, string version, byte[] data) {
				update(key, data);
			}
		}

		public static class Achievements {
			public class Achievement {
				public enum State { UNLOCKED, REVEALED, HIDDEN }
				public string name;
				public State state;
			}

			public static void unlock(string name) {
				Console.WriteLine("[achievement] " + name);
				Write("achievement." + name, Achievement.State.UNLOCKED.ToString());
			}

			public static void load() {
				List<Achievement> list = new List<Achievement>();
				foreach (KeyValuePair<string, string> kv in Read()) {
					if (kv.Key.StartsWith("achievement.")) list.Add(new Achievement { name = kv.Key.Substring(12), state = Enum.Parse<Achievement.State>(kv.Value) });
				}
				if (EventHandler.instance) EventHandler.instance.GameServices_onAchievementsLoaded(0, list);
			}
		}

		static string FilePath {
			get { return Environment.GetEnvironmentVariable("GAMESERVICES_FILE") ?? Path.Combine(AppContext.BaseDirectory, "gameservices.txt"); }
		}

		static Dictionary<string, string> Read() {
			Dictionary<string, string> d = new Dictionary<string, string>();
			if (!File.Exists(FilePath)) return d;
			foreach (string line in File.ReadAllLines(FilePath)) {
				int eq = line.IndexOf('=');
				if (eq > 0) d[line.Substring(0, eq)] = line.Substring(eq + 1);
			}
			return d;
		}

		static void Write(string key, string value) {
			Dictionary<string, string> d = Read();
			d[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in d) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(FilePath, lines);
		}
	}
}

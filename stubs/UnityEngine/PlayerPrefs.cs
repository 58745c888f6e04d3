// Stand-in for the Unity engine: PlayerPrefs, kept in the file named by PLAYERPREFS_FILE
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, object> values;
		static string loaded;		// the file values came from: another PLAYERPREFS_FILE is loaded afresh

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key) is int v ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key) is string v ? v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		static object Get(string key) {
			if (values == null || loaded != FilePath) Load();
			return values.TryGetValue(key, out object v) ? v : null;
		}
		static void Set(string key, object value) {
			if (values == null || loaded != FilePath) Load();
			values[key] = value;
			// Writes the whole file on every set, unlike Unity, which keeps changes in memory
			// until Save is called or the application quits.
			Save();
		}

		static string FilePath {
			get {
				string f = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				return string.IsNullOrEmpty(f) ? Path.Combine(AppContext.BaseDirectory, "playerprefs.txt") : f;
			}
		}
		// One entry a line: kind (i or s), tab, key, tab, value; \ escapes \, tab and line breaks
		internal static void Load() {
			values = new Dictionary<string, object>();
			loaded = FilePath;
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8)) {
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[1]), v = Unescape(p[2]);
				if (p[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else values[key] = v;
			}
		}
		public static void Save() {
			if (values == null) return;
			var sb = new StringBuilder();
			foreach (var p in values) {
				string v = Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				sb.Append(p.Value is int ? 'i' : 's').Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s) {
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}

// Stand-in for the Unity engine: Resources (assets from the Resources folder beside the program)
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		static Dictionary<string, List<string>> files;
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		// Path without extension, any case, '\' or '/'; the file whose kind fits the type wins
		public static Object Load(string path, Type type) {
			if (files == null) Index();
			if (!files.TryGetValue(Key(path), out List<string> found)) return null;
			foreach (string file in found) {
				Type kind = Kind(file);
				if (kind == null || !type.IsAssignableFrom(kind)) continue;
				if (loaded.TryGetValue(file, out Object o) && o) return o;
				string stem = Path.GetFileNameWithoutExtension(file);
				if (typeof(Component).IsAssignableFrom(kind)) o = new GameObject(stem, false).Create(kind);
				else o = (Object)Activator.CreateInstance(kind, true);
				o.name = stem;
				o.LoadAsset(File.ReadAllBytes(file));
				return loaded[file] = o;
			}
			return null;
		}
		// Assets stay loaded (a later Load gives the same object, as Unity reloads it)
		public static void UnloadAsset(Object assetToUnload) { }

		internal static void Forget(Object o) {
			foreach (var p in new List<KeyValuePair<string, Object>>(loaded)) if (ReferenceEquals(p.Value, o)) loaded.Remove(p.Key);
		}
		static string Key(string path) {
			path = path.Replace('\\', '/').Trim('/').ToLowerInvariant();
			int slash = path.LastIndexOf('/'), dot = path.LastIndexOf('.');
			return dot > slash ? path.Substring(0, dot) : path;
		}
		static Type Kind(string file) {
			switch (Path.GetExtension(file).ToLowerInvariant()) {
				case ".png": return typeof(Texture2D);
				case ".wav": return typeof(AudioClip);
				case ".atlas": return typeof(Resources).Assembly.GetType("UIAtlas");
				// Any other extension loads as a TextAsset here; Unity imports only its own text
				// extensions and .bytes as text assets.
				default: return typeof(TextAsset);
			}
		}
		static void Index() {
			files = new Dictionary<string, List<string>>();
			string root = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(root)) return;
			var all = new List<string>(Directory.GetFiles(root, "*", SearchOption.AllDirectories));
			all.Sort(StringComparer.Ordinal);
			foreach (string f in all) {
				string key = Key(Path.GetRelativePath(root, f));
				if (!files.TryGetValue(key, out List<string> list)) files[key] = list = new List<string>();
				list.Add(f);
			}
		}
	}
}

// Stand-in for the Unity engine: Input (mouse and keys as the host delivers them, for one frame)
using System;

namespace UnityEngine {
	public static class Input {
		static bool down;
		static KeyCode? key;
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
		/// <summary>
		/// An unknown key name gives false in this stub, whereas Unity throws an ArgumentException.
		/// </summary>
		public static bool GetKeyDown(string name) { return key.HasValue && Code(name) == key; }
		static KeyCode? Code(string name) {
			switch (name.ToLowerInvariant()) {
				case "escape": return KeyCode.Escape;
				case "space": return KeyCode.Space;
				case "return": return KeyCode.Return;
			}
			return Enum.TryParse(name, true, out KeyCode k) ? k : (KeyCode?)null;
		}

		internal static void Reset() { down = false; key = null; mousePosition = Vector3.zero; }
		internal static void Begin(Vector2? touch, KeyCode? k) {
			if (touch.HasValue) {
				mousePosition = touch.Value;
				down = true;
			}
			key = k;
		}
		internal static void End() { down = false; key = null; }
	}
}

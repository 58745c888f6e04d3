using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host: loads the scene, then plays the player's typed lines (tap X Y, tap NAME, back, wait S, quit)
/// and prints the screen after each.
/// </summary>
static class Program {
	const float settle = 1f;		// game time run after a tap or a key, so its effects show

	static void Main() {
		Scene.Load();
		Host.Wait(0.5f);
		Console.Write(ScreenPrint.Text());
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			string arg = w.Length > 1 ? w[1].Trim() : "";
			switch (w[0]) {
			case "tap":
				Vector2? p = Point(arg);
				if (p == null) {
					Console.WriteLine("nothing to tap at: " + arg);
					continue;
				}
				Host.Touch(p.Value);
				Host.Wait(settle);
				break;
			case "back":
				Host.Key(KeyCode.Escape);
				Host.Wait(settle);
				break;
			case "wait":
				Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
				break;
			case "quit":
				Host.Quit();
				return;
			default:
				Console.WriteLine("commands: tap X Y | tap NAME | back | wait S | quit");
				continue;
			}
			Console.Write(ScreenPrint.Text());
		}
		Host.Quit();
	}

	// "X Y" in screen pixels, else the screen point of the active object of that name or path
	static Vector2? Point(string arg) {
		string[] xy = arg.Split(' ');
		float x, y;
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
			return new Vector2(x, y);
		GameObject g = ScreenPrint.Find(arg);
		return g == null ? null : ScreenPrint.OnScreen(g);
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The translation table (Resources/Texts/en: one key=value a line, \n for a line break), read
/// once on first use. A missing key reads as the key itself.
/// </summary>
public static class TextManager
{
	public static readonly Table translate = new Table();

	public class Table
	{
		Dictionary<string, string> texts;

		public string this[string key] {
			get {
				if (texts == null) Load();
				string text;
				return key != null && texts.TryGetValue(key, out text) ? text : key;
			}
		}

		void Load() {
			texts = new Dictionary<string, string>();
			TextAsset asset = Resources.Load<TextAsset>("Texts/en");
			if (asset == null) return;
			foreach (string line in asset.text.Split('\n')) {
				int eq = line.IndexOf('=');
				if (eq > 0) texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).TrimEnd('\r').Replace("\\n", "\n");
			}
		}
	}
}

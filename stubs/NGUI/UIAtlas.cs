// Replaces NGUI (UI library): UIAtlas, a sprite sheet loaded from an .atlas file ("W H", then "name x y w h" a line)
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIAtlas : UnityEngine.Object {
	public Texture2D texture;
	public Material spriteMaterial;
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name) { return spriteList.Find(s => s.name == name); }

	internal override void LoadAsset(byte[] bytes) {
		string[] lines = Encoding.UTF8.GetString(bytes).Split('\n');
		string[] size = Words(lines[0]);
		texture = new Texture2D(int.Parse(size[0]), int.Parse(size[1]));
		spriteMaterial = new Material(Shader.Find("Unlit/Transparent Colored")) { mainTexture = texture };
		for (int i = 1; i < lines.Length; i++) {
			string[] p = Words(lines[i]);
			if (p.Length == 5) spriteList.Add(new UISpriteData { name = p[0], x = int.Parse(p[1]), y = int.Parse(p[2]), width = int.Parse(p[3]), height = int.Parse(p[4]) });
		}
	}

	static string[] Words(string line) { return line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries); }
}

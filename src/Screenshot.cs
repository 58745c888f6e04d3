/*
 * Takes store screenshots. Two seconds after start it goes through seven device resolutions, and
 * for each one forces levels 0 to 4 into a new game and saves a capture under __Screenshots/en
 * beside the project's data folder. The Space key also captures a single screenshot at window
 * size.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class Screenshot : MonoBehaviour
{
 	public bool doit = false;
	public bool doit_big = false;

	void Awake()
	{
		Destroy(gameObject);
	}

	void Start()
	{
		StartCoroutine(Arthur());
	}
	
	// Update is called once per frame
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Space))
		{
			string name = "ingame_screenshot.png";
			Application.CaptureScreenshot(name, 1);
		}
	}

	IEnumerator Arthur()
	{
		yield return new WaitForSeconds(2);
		string[] names = new string[] {
			"android",  "android",  "android",  "iphone4",  "iphone5",  "ipad", "ipadPro"
		};
		int[] heights = new int[] {
			480, 800, 1600, 640, 640, 1536, 2048
		};
		int[] widths = new int[] {
			800, 1280, 2560, 960, 1136, 2048, 2732
		};
		int N = names.Length;

		for(int i = 0; i < N; ++i)
		{
			yield return StartCoroutine(SetResolution(widths[i], heights[i]));
			yield return new WaitForSeconds(3);

			for(int level = 0; level < 5; ++level)
			{
				Pictures.hack_force_level = level;
				InGame.I.NewGame();
				yield return new WaitForSeconds(2);
				string lg = "en";

				string path = Application.dataPath + "/../__Screenshots/"+lg+"/";
				if(!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}

				// Capturing after rendering finishes makes sure the new game appears in the image.
				yield return new WaitForEndOfFrame();
				int width = widths[i];
				int height = heights[i];
				// Files are named like 2048x1536.ipad_3.png.
				DoScreenshot(path + width + "x"+ height + "." + names[i]+"_"+ level, width, height);
			}
		}
	}

	IEnumerator SetResolution(int width, int height)
	{
		int max_width = 800;
		int w = max_width;
		// The window is always 800 wide and keeps the device aspect, e.g. 2732x2048 gives 800x600
		// (599.7 rounded up).
		int h = (int) Mathf.Ceil((float)w * height / width);
		if(Screen.width != w || Screen.height != h)
		{
			Screen.SetResolution(w, h, false);
			// Ten frames give the window time to take the new size before the caller waits
			// further.
			for(int i = 0; i < 10; ++i)
				yield return new WaitForEndOfFrame();
		}
	}

	void DoScreenshot(string name, int width, int height )
	{
		int max_width = 800;
		name += ".png";
		Debug.Log("Screenshot at " + name);
		// The supersize factor is width/800 rounded up. For example, 2732 gives 4, so the image is
		// 3200 wide rather than the device width.
		Application.CaptureScreenshot(name, (int)Mathf.Ceil(1f*width/max_width));
	}
}

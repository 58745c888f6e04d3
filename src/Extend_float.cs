using UnityEngine;
public static class Extend_float {
	/// <summary>
	/// Shows whole seconds as minutes:seconds, for example 125.7 gives "02:05".
	/// </summary>
	public static string ShowTime(this float e){
		int s = (int)e;
		int minutes = (int)Mathf.Floor(s/60);
		int seconds = (int)Mathf.Floor(s%60);

		return string.Format("{0:00}:{1:00}", minutes, seconds);
	}
}

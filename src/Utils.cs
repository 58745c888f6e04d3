using System.Collections.Generic;

public static class Utils
{
	/// <summary>
	/// Shuffles the list in place (Fisher-Yates, with the engine's Random).
	/// </summary>
	public static void shuffle<T>(List<T> list) {
		for (int i = list.Count - 1; i > 0; i--) {
			int j = UnityEngine.Random.Range(0, i + 1);
			T tmp = list[i];
			list[i] = list[j];
			list[j] = tmp;
		}
	}
}

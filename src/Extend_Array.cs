public static class Extend_Array
{
	/// <summary>
	/// True when index is a valid position in the array (a bounds check, not a value search).
	/// </summary>
	public static bool Contains<T>(this T[] a, int index) {
		return a != null && index >= 0 && index < a.Length;
	}
}

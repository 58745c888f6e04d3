/*
 * Fills ten random values, pins the first one above all the others, and sorts them ascending with
 * a difference comparison. SortBetween runs a single partition pass over an inclusive index range,
 * using the value of its middle element as the pivot.
 */
using UnityEngine;
using System;

public class TestSort : MonoBehaviour
{
	void Start()
	{
		int[] arr = new int[] {
			68, 644, 687, 179, 954, 91, 767, 693, 91, 847
		};
		for(int i = 0; i < arr.Length; ++i)
			arr[i] = UnityEngine.Random.Range(0, 1000);
		// Random.Range with int arguments excludes 1000, so this is the largest value in the
		// array.
		arr[0] = 1000;
		string str = string.Empty;
		foreach(int a in arr)
			str += a + ", ";

		Array.Sort<int>(arr, (x, y) => (x - y));

		str = string.Empty;
		foreach(int a in arr)
			str += a + ", ";
	}

	void SortBetween<T>(T[] buffer, Comparison<T> comparer, int i, int j, int depth = 0)
	{
		// Ranges of one or two elements, and any call with depth past 10, are left untouched.
		if(i == j || i+1 == j || i > j)
			return;
		if(depth > 10)
			return;

		int k = (i + j)/2;
		T k_val = buffer[k];
		int low = i;
		int high = j;

		// Moves elements below the pivot value to the front, advancing low.
		for(int d = i; d <= j; d++)
		{
			T d_val = buffer[d];
			int res = comparer(d_val, k_val);
			if(res < 0)
			{
				T val = buffer[low];
				buffer[low] = d_val;
				buffer[d] = val;
				low ++;
			}
		}
		low --;
		// Scans back from j, moving values above the pivot to the end and lowering high.
		for(int d = j; d >= low; d--)
		{
			T d_val = buffer[d];
			int res = comparer(d_val, k_val);
			if(res > 0)
			{
				T val = buffer[high];
				buffer[high] = d_val;
				buffer[d] = val;
				high --;
			}
		}
		high ++;

		string str = string.Empty;
		foreach(T a in buffer)
			str += a + ", ";
	}
}

/*
 * Adds an in-place shuffle to any List<T>.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ListShuffle
{
	// Fisher-Yates, repeated passes times.
	public static void Shuffle<T> (this List<T> list, int passes = 1)
	{
		for (int p = 0; p < passes; p++) {
			for (int i = list.Count - 1; i > 0; i--) {
				// Range excludes its max, so i + 1 lets j reach i itself, which keeps every order
				// equally likely.
				int j = Random.Range (0, i + 1);
				T tmp = list [i];
				list [i] = list [j];
				list [j] = tmp;
			}
		}
	}
}

/*
 * Names a random praise clip, bravo1, bravo2 or bravo3, since Range excludes 4.
 */
using UnityEngine;

public static class SoundsUtils
{
	public static string randomBravo ()
	{
		return "bravo" + Random.Range (1, 4);
	}
}

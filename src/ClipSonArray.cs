using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// Plays a list of items in turn: "delayX" waits X s, "evenementY" calls evenement("Y"), "$fxNAME"
/// starts a sound effect without waiting, any other item is a spoken clip waited for to its end.
/// finSon is called at the end.
/// </summary>
public class ClipSonArray : MonoBehaviour
{
	static List<ClipSonArray> running = new List<ClipSonArray> ();
	public Action finSon;
	public Action<string> evenement;
	List<string> items;
	int index;
	ClipSon clip;

	// The items start from Start, so the caller sets finSon and evenement after create.
	public static ClipSonArray create (List<string> items)
	{
		ClipSonArray csa = new GameObject ("ClipSonArray").AddComponent<ClipSonArray> ();
		csa.items = items;
		running.Add (csa);
		return csa;
	}

	void Start ()
	{
		suivant ();
	}

	void suivant ()
	{
		while (index < items.Count) {
			string item = items [index++];
			if (item.StartsWith ("delay")) {
				Invoke ("suivant", float.Parse (item.Substring (5), CultureInfo.InvariantCulture));
				return;
			}
			if (item.StartsWith ("evenement")) {
				if (evenement != null)
					evenement (item.Substring (9));
			} else if (item.StartsWith ("$fx")) {
				ClipSon.create (item.Substring (3), "sfx", 1, false);
			} else {
				clip = ClipSon.create (item, "voix", 1, false);
				Invoke ("suivant", clip.length);
				return;
			}
		}
		if (finSon != null)
			finSon ();
		Destroy (gameObject);
	}

	void OnDestroy ()
	{
		running.Remove (this);
	}

	// Stops every running list and its clip, without finSon.
	public static void kill ()
	{
		foreach (ClipSonArray csa in running.ToList ()) {
			if (csa.clip)
				Destroy (csa.clip.gameObject);
			Destroy (csa.gameObject);
		}
	}
}

using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One sound from Resources "TYPE/NAME" ("voix" or "sfx"), on its own object that removes itself when
/// the clip ends (unless it loops).
/// </summary>
public class ClipSon : MonoBehaviour
{
	static List<ClipSon> clips = new List<ClipSon> ();
	string type;
	public float length;

	public static ClipSon create (string name, string type, float volume, bool loop)
	{
		GameObject go = new GameObject (name);
		AudioSource source = go.AddComponent<AudioSource> ();
		source.clip = Resources.Load<AudioClip> (type + "/" + name);
		source.volume = volume;
		source.loop = loop;
		source.Play ();
		ClipSon clipSon = go.AddComponent<ClipSon> ();
		clipSon.type = type;
		clipSon.length = source.clip.length;
		clips.Add (clipSon);
		if (!loop)
			clipSon.Invoke ("fin", clipSon.length);
		return clipSon;
	}

	void fin ()
	{
		Destroy (gameObject);
	}

	void OnDestroy ()
	{
		clips.Remove (this);
	}

	public static void killSFX ()
	{
		foreach (ClipSon clipSon in clips.Where (c => c.type == "sfx").ToList ())
			Destroy (clipSon.gameObject);
	}
}

// Stand-in for the host, the Unity player: loads the scene "accueil", runs frames and takes typed taps
// and drags from standard input (see README.md). Tests drive the game through these same calls.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
	public static void Main ()
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		load ("accueil");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				switch (words.FirstOrDefault ()) {
				case null: break;
				case "tap": tap (words [1]); break;
				case "drag": drag (words [1], words [2]); break;
				case "swipe": swipe (words [1], float.Parse (words [2], CultureInfo.InvariantCulture)); break;
				case "wait": wait (float.Parse (words [1], CultureInfo.InvariantCulture)); break;
				case "show": show (words.ElementAtOrDefault (1)); break;
				default: Console.WriteLine ("unknown command: " + line); break;
				}
			} catch (Exception e) {
				// As the engine does, an error is reported and the game goes on.
				Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	public static void load (string scene)
	{
		Application.isPlaying = true;
		SceneManager.LoadScene (scene);
		Moteur.frame ();
	}

	public static void wait (float seconds)
	{
		for (int i = 0; i < Math.Round (seconds * 50); i++)
			Moteur.frame ();
	}

	// Names from a root object joined by '/', "#N" for the N-th child.
	public static GameObject find (string path)
	{
		string[] names = path.Split ('/');
		Transform t = Moteur.racines.FirstOrDefault (r => r.name == names [0])?.transform;
		foreach (string name in names.Skip (1)) {
			if (t == null)
				break;
			t = name.StartsWith ("#") ? t.GetChild (int.Parse (name.Substring (1))) : t.Find (name);
		}
		if (t == null)
			Console.WriteLine ("not found: " + path);
		return t?.gameObject;
	}

	public static void tap (string path)
	{
		GameObject go = press (path);
		if (go != null) {
			send<IPointerUpHandler> (go, h => h.OnPointerUp (pointer (go.transform.position)));
			send<IPointerClickHandler> (go, h => h.OnPointerClick (pointer (go.transform.position)));
		}
		Moteur.frame ();
	}

	public static void drag (string path, string dest)
	{
		GameObject to = find (dest);
		if (to != null)
			slide (path, go => to.transform.position);
		Moteur.frame ();
	}

	public static void swipe (string path, float dx)
	{
		slide (path, go => go.transform.position + new Vector3 (dx, 0, 0));
		Moteur.frame ();
	}

	static void slide (string path, Func<GameObject, Vector3> destination)
	{
		GameObject go = press (path);
		if (go != null) {
			Vector3 to = destination (go);
			// Unlike Unity, there is no drag threshold and no OnBeginDrag: a single OnDrag jumps
			// straight to the target before the pointer goes up.
			send<IDragHandler> (go, h => h.OnDrag (pointer (to)));
			send<IPointerUpHandler> (go, h => h.OnPointerUp (pointer (to)));
		}
	}

	// The pointer goes down on the object, unless it misses: inactive, not a raycast target, or turned
	// away (Unity's raycaster ignores reversed graphics).
	static GameObject press (string path)
	{
		GameObject go = find (path);
		if (go == null)
			return null;
		Image image = go.GetComponent<Image> ();
		Vector3 angles = go.transform.rotation.eulerAngles;
		if (!go.activeInHierarchy || (image && !image.raycastTarget) || away (angles.x) || away (angles.y)) {
			Console.WriteLine ("missed: " + path);
			return null;
		}
		// Unlike Unity's event system, the event goes only to the named object's own handlers;
		// nothing covering it is hit-tested, and nothing bubbles up to a parent.
		send<IPointerDownHandler> (go, h => h.OnPointerDown (pointer (go.transform.position)));
		return go;
	}

	static bool away (float angle)
	{
		angle = ((angle % 360) + 360) % 360;
		return angle > 90 && angle < 270;
	}

	static PointerEventData pointer (Vector3 position)
	{
		Input.mousePosition = position;
		return new PointerEventData { position = position };
	}

	static void send<T> (GameObject go, Action<T> handle)
	{
		foreach (T handler in go.components.OfType<T> ().ToList ())
			handle (handler);
	}

	public static void show (string path = null)
	{
		if (path == null)
			Moteur.racines.ToList ().ForEach (r => show (r.transform, ""));
		else if (find (path) is GameObject go)
			show (go.transform, "");
	}

	static void show (Transform t, string indent)
	{
		string line = indent + t.gameObject.name + (t.gameObject.activeSelf ? "" : " (inactive)");
		if (t.localPosition != Vector3.zero)
			line += " at " + t.localPosition;
		if (t.localEulerAngles != Vector3.zero)
			line += " turned " + t.localEulerAngles;
		if (t.localScale != new Vector3 (1, 1, 1))
			line += " scale " + t.localScale;
		Image image = t.GetComponent<Image> ();
		if (image)
			line += " image " + (image.sprite ? image.sprite.name : "-") + " " + image.color + (image.raycastTarget ? "" : " raycast off");
		Text text = t.GetComponent<Text> ();
		if (text)
			line += " text \"" + text.text + "\"";
		Console.WriteLine (line);
		foreach (Transform child in t.enfants.ToList ())
			show (child, indent + "  ");
	}
}

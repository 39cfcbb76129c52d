// Small working replacement for the LeanTween library (an outside tweening library that no registry
// serves): the tweens that the scripts start, run by the engine's frames. Eases are recorded; the
// motion stays linear.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only six eases exist here, where LeanTween has many more, and setEase only stores the value.
/// </summary>
public enum LeanTweenType { easeOutQuad, easeInQuad, easeOutQuint, easeInQuart, easeOutBack, easeInBack }

public class LTDescr
{
	internal GameObject cible;
	internal float debut, duree;
	internal Vector3 depart, fin;
	internal Func<Vector3> lire;
	internal Action<Vector3> ecrire;
	internal bool demarre;
	internal LeanTweenType ease;
	Action onStart, onComplete;
	public float delay;

	public LTDescr setDelay (float delay) { this.delay = delay; return this; }
	public LTDescr setOnStart (Action onStart) { this.onStart = onStart; return this; }
	public LTDescr setOnComplete (Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setEase (LeanTweenType ease) { this.ease = ease; return this; }
	public LTDescr setEaseOutQuad () => setEase (LeanTweenType.easeOutQuad);
	public LTDescr setEaseInQuad () => setEase (LeanTweenType.easeInQuad);
	public LTDescr setEaseOutQuint () => setEase (LeanTweenType.easeOutQuint);
	public LTDescr setEaseInQuart () => setEase (LeanTweenType.easeInQuart);
	public LTDescr setEaseOutBack () => setEase (LeanTweenType.easeOutBack);
	public LTDescr setEaseInBack () => setEase (LeanTweenType.easeInBack);

	// The start value is read when the delay ends; at the end the exact target is set, then onComplete.
	internal bool avance ()
	{
		// Time is counted in the engine's frames of 1/50 s, not in real time, so a tween moves
		// only while the player runs frames.
		float t = Time.fixedTime - debut - delay;
		if (t < 0)
			return false;
		if (!demarre) {
			demarre = true;
			depart = lire ();
			onStart?.Invoke ();
		}
		bool fini = t >= duree;
		ecrire (fini ? fin : depart + (fin - depart) * (t / duree));
		if (fini)
			onComplete?.Invoke ();
		return fini;
	}
}

public static class LeanTween
{
	static List<LTDescr> tweens = new List<LTDescr> ();

	static LTDescr ajoute (GameObject gameObject, Vector3 to, float time, Func<Vector3> lire, Action<Vector3> ecrire)
	{
		LTDescr d = new LTDescr { cible = gameObject, fin = to, duree = time, debut = Time.fixedTime, lire = lire, ecrire = ecrire };
		tweens.Add (d);
		return d;
	}

	public static LTDescr move (GameObject gameObject, Vector3 to, float time) => ajoute (gameObject, to, time, () => gameObject.transform.position, v => gameObject.transform.position = v);
	public static LTDescr moveLocal (GameObject gameObject, Vector3 to, float time) => ajoute (gameObject, to, time, () => gameObject.transform.localPosition, v => gameObject.transform.localPosition = v);
	public static LTDescr moveLocalY (GameObject gameObject, float to, float time) => ajoute (gameObject, new Vector3 (0, to, 0), time, () => new Vector3 (0, gameObject.transform.localPosition.y, 0), v => gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x, v.y, gameObject.transform.localPosition.z));
	public static LTDescr rotateLocal (GameObject gameObject, Vector3 to, float time) => ajoute (gameObject, to, time, () => gameObject.transform.localEulerAngles, v => gameObject.transform.localEulerAngles = v);
	public static LTDescr scale (GameObject gameObject, Vector3 to, float time) => ajoute (gameObject, to, time, () => gameObject.transform.localScale, v => gameObject.transform.localScale = v);
	public static LTDescr alpha (RectTransform rectTrans, float to, float time)
	{
		Image image = rectTrans.GetComponent<Image> ();
		return ajoute (rectTrans.gameObject, new Vector3 (to, 0, 0), time, () => new Vector3 (image.color.a, 0, 0), v => image.color = new Color (image.color.r, image.color.g, image.color.b, v.x));
	}

	// Run by the engine at the end of each frame; a tween of a destroyed object is dropped.
	internal static void update ()
	{
		foreach (LTDescr d in tweens.ToList ())
			if (!d.cible || d.avance ())
				tweens.Remove (d);
	}
}

/*
 * Gives each scene shared helpers built on NotificationCenter, ClipSon, ClipSonArray and
 * LeanTween. A game scene registers with InitObservers so that the header's instruction button
 * plays its instruction list. It calls SceneInited once it is built, so that the menu shows its
 * header. gotoAccueil asks the menu to reload itself.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every game scene: its spoken instruction, sounds, and the events it sends to the menu.
/// </summary>
public class SceneBase : MonoBehaviour
{
	public List<string> instruction = new List<string> ();

	protected void InitObservers ()
	{
		NotificationCenter.DefaultCenter.AddObserver (this, GameEvents.PlayInstruction);
	}

	/// <summary>
	/// NotificationCenter reaches this by name with SendMessage, so renaming it would silence the
	/// instruction button.
	/// </summary>
	void playInstruction ()
	{
		// Hands over this same list, so a change to instruction while it plays changes the items
		// still to come.
		ClipSonArray.create (instruction);
	}

	protected void SceneInited ()
	{
		NotificationCenter.DefaultCenter.PostNotification (this, GameEvents.SceneInited);
	}

	protected void gotoAccueil ()
	{
		NotificationCenter.DefaultCenter.PostNotification (this, GameEvents.ReturnToMenu);
	}

	protected void sfx (string name, float volume = 1, bool loop = false)
	{
		ClipSon.create (name, "sfx", volume, loop);
	}

	protected void sfxBt (int n = 1)
	{
		sfx ("bt" + n);
	}

	protected void trace (string text)
	{
		Debug.Log (text);
	}

	protected int intEntre1et (int n)
	{
		// Range excludes its max, so intEntre1et (3) gives 1, 2 or 3.
		return Random.Range (1, n + 1);
	}

	protected void moveObj (GameObject go, Vector3 to, float time, LeanTweenType type, float delay)
	{
		LeanTween.moveLocal (go, to, time).setEase (type).setDelay (delay);
	}

	protected void setAlpha (GameObject go, float a)
	{
		Image image = go.GetComponent<Image> ();
		// Rebuilds the colour with the same red, green and blue, so that only the alpha changes.
		image.color = new Color (image.color.r, image.color.g, image.color.b, a);
	}

	protected void pouf (Vector3 position, bool son)
	{
		GameObject nuage = Instantiate (Resources.Load ("pouf")) as GameObject;
		nuage.transform.position = position;
		if (son)
			sfx ("pouf");
		// The cloud grows to 1.5 over 0.4 s and is then destroyed.
		LeanTween.scale (nuage, new Vector3 (1.5f, 1.5f, 1.5f), 0.4f).setOnComplete (() => Destroy (nuage));
	}
}

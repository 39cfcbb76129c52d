using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Sends a named event to every live component that observes it, as a message of that name.
/// </summary>
public class NotificationCenter
{
	public static NotificationCenter DefaultCenter = new NotificationCenter ();
	Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>> ();

	public void AddObserver (Component observer, string name)
	{
		if (!observers.ContainsKey (name))
			observers [name] = new List<Component> ();
		observers [name].Add (observer);
	}

	public void RemoveObserver (Component observer, string name)
	{
		if (observers.ContainsKey (name))
			observers [name].Remove (observer);
	}

	public void PostNotification (Component sender, string name)
	{
		if (!observers.ContainsKey (name))
			return;
		// Destroyed observers are dropped; the list is copied, as a receiver may load a scene.
		observers [name].RemoveAll (o => o == null);
		foreach (Component observer in observers [name].ToList ())
			if (observer != null)
				observer.gameObject.SendMessage (name, sender, SendMessageOptions.DontRequireReceiver);
	}
}

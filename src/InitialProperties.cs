using UnityEngine;

/// <summary>
/// Records where an object stood (and how it was turned) when it was created.
/// </summary>
public class InitialProperties : MonoBehaviour
{
	public Vector3 initialPosition;
	public Quaternion initialRotation;

	public static InitialProperties CreateComponent (GameObject go, GameObject source = null)
	{
		Transform from = (source ?? go).transform;
		InitialProperties ip = go.AddComponent<InitialProperties> ();
		ip.initialPosition = from.localPosition;
		ip.initialRotation = from.localRotation;
		return ip;
	}
}

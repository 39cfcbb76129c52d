using UnityEngine;

/// <summary>
/// Records where an object stood when it was created, as the place it goes back or on to.
/// </summary>
public class DestinationProperties : MonoBehaviour
{
	public Vector3 initialPosition;

	public static DestinationProperties CreateComponent (GameObject go)
	{
		DestinationProperties dp = go.AddComponent<DestinationProperties> ();
		dp.initialPosition = go.transform.localPosition;
		return dp;
	}
}

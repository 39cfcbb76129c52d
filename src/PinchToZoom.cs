using UnityEngine;

/// <summary>
/// Pinch zoom of the board; zooming is true while two fingers zoom, and drags are ignored then.
/// </summary>
public class PinchToZoom : MonoBehaviour
{
	public static bool zooming;
}

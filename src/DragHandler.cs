using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// While dragable, the object follows the pointer.
/// </summary>
public class DragHandler : MonoBehaviour, IDragHandler
{
	public bool IsDragable = true;

	public void OnDrag (PointerEventData eventData)
	{
		if (IsDragable)
			transform.position = eventData.position;
	}
}

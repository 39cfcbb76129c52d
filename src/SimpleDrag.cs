using UnityEngine;
using UnityEngine.EventSystems;
using System;

/// <summary>
/// A dragable object that calls onBtDown and onBtUp with its parameter; nothing happens while not dragable.
/// </summary>
public class SimpleDrag : DragHandler, IPointerDownHandler, IPointerUpHandler
{
	public Action<object> onBtDown;
	public Action<object> onBtUp;
	object param;

	public static SimpleDrag CreateComponent (GameObject go, object param, bool dragable = true)
	{
		SimpleDrag sd = go.AddComponent<SimpleDrag> ();
		sd.param = param;
		sd.IsDragable = dragable;
		return sd;
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		if (IsDragable && onBtDown != null)
			onBtDown (param);
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		if (IsDragable && onBtUp != null)
			onBtUp (param);
	}

	public void active (bool dragable)
	{
		IsDragable = dragable;
	}
}

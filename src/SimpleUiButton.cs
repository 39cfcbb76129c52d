/*
 * Turns a UI object into a button whose three callbacks each receive one value fixed at creation,
 * so a single handler can serve many buttons, as the menu does by passing each game button its
 * scene name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

/// <summary>
/// A button that calls onBtDown, onBtUp and onClick with its parameter.
/// </summary>
public class SimpleUiButton : Selectable, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
	public Action<object> onBtDown;
	public Action<object> onBtUp;
	public Action<object> onClick;
	object param;

	public static SimpleUiButton CreateComponent (GameObject go, object param = null, Transition transition = Transition.ColorTint)
	{
		SimpleUiButton bt = go.AddComponent<SimpleUiButton> ();
		bt.param = param;
		bt.transition = transition;
		return bt;
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		// Each callback is optional; one left unset is skipped.
		if (onBtDown != null)
			onBtDown (param);
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		if (onBtUp != null)
			onBtUp (param);
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		if (onClick != null)
			onClick (param);
	}
}

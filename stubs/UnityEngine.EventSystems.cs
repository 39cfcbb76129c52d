// Stand-in for Unity's event system (UnityEngine.EventSystems): the pointer events that the player sends.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IPointerDownHandler { void OnPointerDown (PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp (PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick (PointerEventData eventData); }
	public interface IDragHandler { void OnDrag (PointerEventData eventData); }
}

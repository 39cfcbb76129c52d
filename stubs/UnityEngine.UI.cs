// Stand-in for Unity's UI (UnityEngine.UI): the components' data, drawn by no renderer.
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
		public bool raycastTarget = true;
		public RectTransform rectTransform => (RectTransform) transform;
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
		public bool supportRichText;
	}

	public class Selectable : MonoBehaviour
	{
		public enum Transition { ColorTint, Animation }
		public Transition transition;
	}
}

using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// A row of steps in the light colour; a step done shows in the normal colour.
/// </summary>
public class Progress : MonoBehaviour
{
	Color normal;

	public void init (int n, Color normal, Color light, float size)
	{
		this.normal = normal;
		for (int i = 0; i < n; i++) {
			GameObject step = new GameObject ("step" + (i + 1));
			step.transform.SetParent (transform);
			step.transform.localPosition = new Vector3 ((i - (n - 1) / 2f) * size, 0, 0);
			step.AddComponent<Image> ().color = light;
		}
	}

	// k is 1-based.
	public void select (int k)
	{
		transform.GetChild (k - 1).GetComponent<Image> ().color = normal;
	}
}

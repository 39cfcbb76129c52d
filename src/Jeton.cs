/*
 * Drives a card made of child images img, ombre and select. initComponent sets the picture and
 * shadow, select shows or hides the coloured highlight, and getName returns the sprite name that
 * games match against their answer lists.
 */
using UnityEngine.UI;
using UnityEngine;


public class Jeton : MonoBehaviour
{
	GameObject img;
	GameObject ombre;
	GameObject selection;

	public Vector3 destinationPosition;

	// Use this for initialization
	void Start ()
	{
		img = transform.Find ("img").gameObject;
		ombre = transform.Find ("ombre").gameObject;
		selection = transform.Find ("select").gameObject;

		// Children are looked up both here and in initComponent, since callers can run
		// initComponent right after Instantiate, before Start.
		selection.SetActive (false);
		selection.GetComponent<Image>().color = GameData.colorNormal;

	}

	public void initComponent (string srcImage,bool ombreVisible = false)
	{
		img = transform.Find ("img").gameObject;
		ombre = transform.Find ("ombre").gameObject;
		selection = transform.Find ("select").gameObject;

		img.GetComponent<Image> ().sprite = Resources.Load<Sprite> (srcImage);

		ombre.SetActive (ombreVisible);

		selection.SetActive (false);

	}

	public void select(bool selected, Color couleur = new Color())
	{
		// Passing default(Color) or no colour uses GameData.colorNormal, so fully transparent
		// black cannot be chosen.
		if (couleur == new Color ())
			couleur = GameData.colorNormal;
		selection.SetActive (selected);
		selection.GetComponent<Image>().color = couleur;
	}

	public bool isSelected()
	{
		return(selection.activeSelf);
	}

	public string getName()
	{
		return(img.GetComponent<Image> ().sprite.name);
	}
		
	public Color32 ToColor(int HexVal)
	{
		// Example: 0x3366CC gives R=0x33, G=0x66, B=0xCC with alpha 255; bits above 24 are
		// ignored.
		byte R = (byte)((HexVal >> 16) & 0xFF); 
		byte G = (byte)((HexVal >> 8) & 0xFF); 
		byte B = (byte)((HexVal) & 0xFF); 
		return new Color32(R,G,B, 255); 
	} 
}

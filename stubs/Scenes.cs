// Stand-in for the Unity scenes and prefabs (the editor's scene files, which cannot be had here):
// each is built with just the objects that the scripts look up, the script component added last.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// In Unity a prefab is a stored asset that Instantiate copies; here each Instantiate runs the
	/// builder again and makes fresh objects.
	/// </summary>
	internal static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>> {
		["jetonprefab"] = () => jeton (null, "jetonprefab", 0, 0),
		["card"] = card,
		["parentalGate"] = parentalGate,
		["pouf"] = () => {
			GameObject pouf = o (null, "pouf");
			pouf.AddComponent<Image> ().sprite = Resources.Load<Sprite> ("pouf");
			return pouf;
		},
	};

	static GameObject o (GameObject parent, string name, float x = 0, float y = 0)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent.transform);
		go.transform.localPosition = new Vector3 (x, y, 0);
		return go;
	}

	static GameObject image (GameObject parent, string name, float x = 0, float y = 0)
	{
		GameObject go = o (parent, name, x, y);
		go.AddComponent<Image> ();
		return go;
	}

	// A card slot: an object with the Image children that the scripts fill.
	static GameObject slot (GameObject parent, string name, float x, float y, params string[] images)
	{
		GameObject go = o (parent, name, x, y);
		foreach (string child in images)
			image (go, child);
		return go;
	}

	static GameObject jeton (GameObject parent, string name, float x, float y)
	{
		GameObject go = slot (parent, name, x, y, "img", "ombre", "select");
		go.AddComponent<Jeton> ();
		return go;
	}

	static void size (GameObject go, float width, float height)
	{
		((RectTransform) go.transform).sizeDelta = new Vector2 (width, height);
	}

	internal static void build (string scene)
	{
		GameObject root = o (null, scene), container, carte;
		switch (scene) {
		case "accueil":
			GameObject menu = o (root, "menu");
			string[] jeux = { "imagier", "intrus", "maxiloto", "memory", "silhouettes" };
			for (int i = 0; i < jeux.Length; i++)
				o (menu, jeux [i], -600 + 300 * i, 0);
			GameObject header = o (root, "header", 0, 480);
			o (header, "btAccueil", -850, 0);
			o (header, "btConsigne", 850, 0);
			root.AddComponent<Accueil> ();
			break;
		case "imagier":
			container = o (root, "container");
			image (container, "btNext", 800, 0);
			image (container, "btPrev", -800, 0);
			image (container, "btSon", 0, -400);
			root.AddComponent<Imagier> ();
			break;
		case "intrus":
			carte = o (container = o (root, "container"), "carte", 0, 100);
			for (int i = 1; i < 7; i++) {
				jeton (carte, "img" + i, -500 + 200 * (i - 1), 0);
				o (carte, "img" + i + "_", -500 + 200 * (i - 1), -1500);
			}
			o (container, "progressBar", 0, -450).AddComponent<Progress> ();
			root.AddComponent<Intrus> ();
			break;
		case "maxiloto":
			o (root, "progressBar", 0, -450).AddComponent<Progress> ();
			root.AddComponent<Maxiloto> ();
			break;
		case "lotoQuestion":
			carte = o (container = o (root, "container"), "carte", 0, 100);
			image (carte, "fondCarte");
			for (int i = 1; i < 7; i++)
				slot (carte, "img" + i, -250 + 100 * (i - 1), 0, "img", "ombre");
			GameObject envrac = o (container, "envrac", 0, -300);
			int[] tailles = { 6, 9, 12, 18 };
			for (int n = 0; n < 4; n++) {
				GameObject niveau = o (envrac, "niveau" + (n + 1));
				for (int i = 1; i <= tailles [n]; i++)
					o (niveau, "e" + i, -900 + 100 * (i - 1), 0);
				for (int i = 1; i <= tailles [n]; i++)
					o (niveau, "e" + i + "_", -900 + 100 * (i - 1), -1200);
			}
			root.AddComponent<MaxilotoQuestion> ();
			break;
		case "memory":
			container = o (root, "container");
			GameObject choixNiveau = o (container, "choixNiveau");
			GameObject pictos = o (choixNiveau, "pictos", 0, 800);
			for (int i = 1; i < 5; i++)
				jeton (pictos, "img" + i, -300 + 200 * (i - 1), 0);
			for (int i = 1; i < 4; i++)
				image (choixNiveau, "bt" + i, -400 + 400 * (i - 1), -800);
			o (container, "Cards");
			root.AddComponent<Memory> ();
			break;
		case "silhouettes":
			carte = o (container = o (root, "container"), "carte", 0, 100);
			for (int i = 1; i < 6; i++) {
				slot (carte, "img" + i, -600 + 150 * (i - 1), -300, "img", "ombre");
				o (carte, "img" + i + "_", -600 + 150 * (i - 1), -1500);
			}
			slot (carte, "imgS", 300, 0, "img");
			o (carte, "imgS_", 300, 1500);
			o (container, "progressBar", 0, -450).AddComponent<Progress> ();
			root.AddComponent<Silhouettes> ();
			break;
		}
	}

	static GameObject card ()
	{
		GameObject card = o (null, "card");
		image (o (card, "front"), "img");
		image (card, "back").transform.localRotation = Quaternion.Euler (0, 180, 0);
		card.AddComponent<MemoryCard> ();
		return card;
	}

	static GameObject parentalGate ()
	{
		GameObject gate = o (null, "parentalGate");
		size (gate, 1920, 1080);
		image (gate, "fond");
		GameObject operation = o (gate, "operation", 0, -1200);
		o (operation, "txtOpperation", 0, 200).AddComponent<Text> ();
		image (operation, "imageCalculette", 0, 100);
		for (int i = 0; i < 10; i++)
			image (operation, "bt" + i, -450 + 100 * i, -100);
		gate.AddComponent<PGate> ();
		return gate;
	}
}

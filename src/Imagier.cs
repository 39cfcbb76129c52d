/*
 * Shows a shuffled deck of picture cards from the "objets" resource one at a time. Swipes or the
 * previous and next buttons slide the middle card out and the new one in. Index n selects the
 * current card, and each entry holds a picture name and a son flag. The kill flag blocks input
 * from the start of a slide until debloc runs when the new card arrives; debloc then sets the
 * buttons and reads the card's name. The first reading plays the title and instruction first and
 * keeps input blocked until its "evenementdebloc" event reaches deblocEvent.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;

public class Imagier : SceneBase
{
	GameObject canvas;
	GameObject container;
	JSONObject objetsJSON;
	/// <summary>
	/// Each entry is {picture name, son flag from bool.ToString()}, so index 1 holds "True" or
	/// "False"; the list is shuffled once in Start, so card order changes every run.
	/// </summary>
	List<List<string>>	objetsList = new List<List<string>>();
	GameObject jetonDuMillieu;
	GameObject btSon;
	GameObject btNext;
	GameObject btPrev;
	bool kill;
	/// <summary>
	/// Index of the middle card in objetsList; starts at 0 and only imageSuivante and
	/// imagePrecedente change it.
	/// </summary>
	int n;

	/// <summary>
	/// Set by the first name reading so the title and instruction play only once per scene.
	/// </summary>
	bool ennonceDejaEntendu;

	/// <summary>
	/// Pointer position at button-down on the card, compared in finSlide with the position at
	/// button-up.
	/// </summary>
	Vector3 posDepartSlide;

	void Start ()
	{
		objetsJSON = JSONObject.Create(Resources.Load<TextAsset>("objets").text);
		for(int i = 0; i < objetsJSON["objets"].Count;i++) {
			objetsList.Add(new List<string>{objetsJSON["objets"][i]["obj"].str, objetsJSON["objets"][i]["son"].b.ToString()});
		}
		objetsList.Shuffle();


		canvas = gameObject;
		container = canvas.transform.Find("container").gameObject;

		btNext = container.transform.Find("btNext").gameObject;
		btPrev = container.transform.Find("btPrev").gameObject;
		btSon = container.transform.Find("btSon").gameObject;

		// Buttons start dimmed and unclickable at once, without tween; debloc sets them after the
		// first card arrives.
		hideBts(prev:true,next:true,son:true,tween:false);

		InitObservers();
		SceneInited();
		initGame();
	}

	public void initGame ()
	{
		SimpleUiButton bt1 = SimpleUiButton.CreateComponent(btNext);
		bt1.onClick = imageSuivante;
		SimpleUiButton bt2 = SimpleUiButton.CreateComponent(btPrev);
		bt2.onClick = imagePrecedente;
		SimpleUiButton bt3 = SimpleUiButton.CreateComponent(btSon);
		bt3.onClick = sonImage;

		// A null middle card means the first newImage has nothing to slide out, so the new card
		// moves in without delay.
		jetonDuMillieu = null;

		newImage();
	}

	/// <summary>
	/// Callers keep n in range: debloc makes the next button unclickable on the last card, and
	/// finSlide checks n before calling.
	/// </summary>
	void imageSuivante (System.Object obj = null)
	{
		if (kill)
			return;
		ClipSon.killSFX();
		sfxBt();
		n++;
		newImage();
	}
	void imagePrecedente (System.Object obj = null)
	{
		if (kill)
			return;
		ClipSon.killSFX();
		sfxBt();
		n--;
		// false makes the new card enter from the left while the old one leaves to the right.
		newImage (false);
	}

	public void newImage(bool droite = true)
	{
		if (kill)
			return;
		// kill blocks navigation and swipes until debloc runs at the end of the slide-in (or until
		// deblocEvent, on the "evenementdebloc" event of the first announcement).
		kill = true;
		ClipSonArray.kill ();
		GameObject jeton = Instantiate (Resources.Load("jetonprefab")) as GameObject;
		// clearJeton later finds the outgoing card by this "jeton_" + picture name.
		jeton.name = "jeton_" + objetsList[n][0] ;
		jeton.transform.SetParent (container.transform);

		// Cards start 1400 units off centre; going forward the new card enters from x=1400 and the
		// old card leaves to x=-1400.
		if (droite)
			jeton.transform.localPosition = new Vector3(1400, 0, 0);
		else
			jeton.transform.localPosition = new Vector3(-1400, 0, 0);

		jeton.transform.localScale = new Vector3(2.9f, 2.9f, 2.9f);
		jeton.GetComponent<Jeton> ().initComponent ("textures/" + objetsList[n][0],true);

		// Two button components share the card: button-down stores the start point and button-up
		// decides between swipe and tap.
		SimpleUiButton bt4 = SimpleUiButton.CreateComponent(jeton);
		bt4.onBtUp = finSlide;

		SimpleUiButton bt5 = SimpleUiButton.CreateComponent(jeton);
		bt5.onBtDown = commenceSlide;

		// With a card already in the middle, the new card waits 0.35 s of the old card's 0.5 s
		// exit before moving in.
		float delayQuadDroit = 0f;
		if(jetonDuMillieu != null)
		{
			delayQuadDroit = 0.35f;
			// n has already changed, so clearJeton(true) looks up n-1 and clearJeton(false) looks
			// up n+1, which is the card that left.
			if(droite)
				LeanTween.moveLocal (jetonDuMillieu, new Vector3(-1400, 0, 0), 0.5f).setEaseInQuad().setOnComplete(()=> {clearJeton();});
			else
				LeanTween.moveLocal (jetonDuMillieu, new Vector3(1400, 0, 0), 0.5f).setEaseInQuad().setOnComplete(()=> {clearJeton(false);});
		}

		// debloc runs once the new card reaches the centre, which unblocks input.
		LeanTween.moveLocal (jeton, Vector3.zero, 0.5f).setEaseOutQuad ().setOnComplete (debloc).setDelay(delayQuadDroit);

		sfx("carte");


		jetonDuMillieu = jeton;

		// All three buttons are dimmed and unclickable during the slide; debloc sets their final
		// state.
		hideBts (true, true, true, true);
		// The new card was added as the container's last child, so the sound button is moved after
		// it to stay drawn on top.
		btSon.transform.SetAsLastSibling ();
	}

	void commenceSlide (System.Object obj = null)
	{
		// on démarre un slide
		posDepartSlide = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
	}

	void sonImage (System.Object obj = null)
	{
		// on demande à lire le bruit de la carte
		sfx ("bruit_" + objetsList[n][0].ToLower());
	}

	void nomImage (System.Object obj = null)
	{
		// on demande à lire le nom de la carte
		if (!ennonceDejaEntendu) {
			kill = true;
			ennonceDejaEntendu = true;
			trace ("gros");
			ClipSonArray.create (new List<string> () {
				"imagier_title", "delay0.5", "evenementdebloc", "imagier_instruction", "delay0.5", objetsList [n] [0].ToLower ()
			}).evenement = deblocEvent;
		} else {
			ClipSonArray.create (new List<string>{ objetsList[n][0].ToLower () });
		}

		instruction = new List<string> () {
			"imagier_instruction"
		};
	}

	void finSlide (System.Object obj= null)
	{
		if (kill)
			return;
		// on calcule la longueur  du slide
		Vector3 posArriveeSlide = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		float distanceSlide = Vector3.Distance (posArriveeSlide, posDepartSlide);
		// A move over 100 pixels counts as a swipe. Example: down at x=500, up at x=300 gives
		// distance 200 with the end to the left, so the next card shows if one exists.
		if(distanceSlide > 100)
		{
			if(posArriveeSlide.x < posDepartSlide.x)
			{
				// imageSuivante
				if (n < objetsList.Count - 1)
					imageSuivante();
			}else{
				// imagePrécédente
				if (n > 0)
					imagePrecedente();
			}
		}
		else{
			// on joue le son que si on a cliqué sur le jeton, pas un slide
			nomImage ();
		}
	}

	public void deblocEvent(string name)
	{
		// Only releases kill; debloc has already set the buttons.
		kill = false;
	}

	public void debloc()
	{
		kill = false;
		// The sound button is hidden unless the son flag is "True".
		bool sonCache = true;
		// The flag is compared as text because it was stored with bool.ToString().
		if (objetsList [n] [1] == "True")
			sonCache = false;
		// The first card disables prev and the last disables next; with a single card the n == 0
		// branch wins.
		if (n == 0)
			hideBts (prev: true, next: false, son: sonCache, tween: true);
		else if (n == objetsList.Count - 1)
			hideBts (prev: false, next: true, son: sonCache, tween: true);
		else
			hideBts (prev: false, next: false, son: sonCache, tween: true);
		nomImage ();
	}

	public void clearJeton(bool droite = true)
	{
		GameObject jeton;
		if (droite)
			jeton = container.transform.Find ("jeton_" + objetsList[n-1][0]).gameObject;
		else
			jeton = container.transform.Find ("jeton_" + objetsList[n+1][0]).gameObject;
		Destroy (jeton);
	}


	void hideBts (bool prev = true, bool next = true, bool son = true, bool tween = true)
	{
		float delay = 0.1f;
		if (!tween)
			delay = 0f;
		// raycastTarget off makes dimmed buttons ignore clicks; prev and next dim to 0.4 while the
		// sound button fades fully to 0.
		btPrev.GetComponent<Image> ().raycastTarget = !prev;
		btNext.GetComponent<Image> ().raycastTarget = !next;
		btSon.GetComponent<Image> ().raycastTarget = !son;
		if (prev)
			LeanTween.alpha (btPrev.GetComponent<RectTransform> (), 0.4f, delay);
		else
			LeanTween.alpha (btPrev.GetComponent<RectTransform> (), 1f, delay);
		if (next)
			LeanTween.alpha (btNext.GetComponent<RectTransform> (), 0.4f, delay);
		else
			LeanTween.alpha (btNext.GetComponent<RectTransform> (), 1f, delay);
		if (son)
			LeanTween.alpha (btSon.GetComponent<RectTransform> (), 0f, delay);
		else
			LeanTween.alpha (btSon.GetComponent<RectTransform> (), 1f, delay);
	}





}

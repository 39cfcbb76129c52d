/*
 * Runs an odd-one-out game over the boards of the "loto" resource in shuffled order, with clue
 * lists from the "intrus" resource. For each board a question set is picked with intEntre1et; each
 * clue lists the pictures the player must tap. When all are found, the other cards fly back to
 * their markers and the next clue plays. After a board's last clue, the last tapped card is
 * enlarged in the centre, the progress bar advances, and the next board follows or the end sound
 * leads home. kill blocks taps during sounds and animations, and a 12-second timer replays a
 * prompt when the player is idle.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Intrus : SceneBase
{
	/// <summary>
	/// 1-based board numbers, shuffled; indexPlanche walks through them and
	/// numPlanches[indexPlanche]-1 indexes planches.
	/// </summary>
	private List<int> numPlanches = new List<int>();
	private List<List<string>>	planches = new List<List<string>> ();
	private List<string> planche;
	private GameObject canvas;
	GameObject container;
	GameObject carte;
	int indexPlanche = 0;
	int numQuestion;
	JSONObject lotoJSON;
    JSONObject intrusJSON;
	List<string> listIntrus;
	/// <summary>
	/// 1-based clue number in the current question; clickJeton reads entry indiceNumber-1.
	/// </summary>
	int indiceNumber = 1;
	GameObject lastSelected = null;
	bool kill = false;
	GameObject progressBar;
	/// <summary>
	/// Correct cards tapped for the current clue, compared with listIntrus.Count.
	/// </summary>
	int founded = 0;


    void Start()
    {
		InitObservers();
		SceneInited();
		initGame();
	}


	public void initGame()
	{

		canvas = this.gameObject;
		container = canvas.transform.Find ("container").gameObject;
		carte = container.transform.Find ("carte").gameObject;
		progressBar = container.transform.Find ("progressBar").gameObject;

		lotoJSON = JSONObject.Create(Resources.Load<TextAsset>("loto").text);
		intrusJSON = JSONObject.Create(Resources.Load<TextAsset>("intrus").text);

		for(int i = 0; i < lotoJSON["planches"].Count;i++) {
			numPlanches.Add (i + 1);
			planches.Add (new List<string>());
			for(int a = 0; a < lotoJSON["planches"][i]["planche"].Count;a++) {
				planches [i].Add (lotoJSON ["planches"] [i] ["planche"] [a].str);
			}
		}
		numPlanches.Shuffle();


		// Six cards img1..img6, each with an "img{i}_" marker for its off-board start;
		// InitialProperties keeps the resting position that initQuestion tweens back to.
		for (int i = 1; i < 7; i++) {
			GameObject jeton =  carte.transform.Find ("img" + i).gameObject;
            InitialProperties.CreateComponent(jeton);

			SimpleUiButton bt = SimpleUiButton.CreateComponent(jeton, jeton);
			bt.onClick = clickJeton;
		}

		List<string> listConsignes = new List<string>();
		listConsignes.Add("intrus_title");
		listConsignes.Add("delay0.8");
		listConsignes.Add("intrus_instruction");
		ClipSonArray initClipSonArray = ClipSonArray.create(listConsignes);
		// The first clue starts only after the title and instruction have played.
		initClipSonArray.finSon = joueIndice;

		instruction = new List<string>() {"intrus_instruction"};

		progressBar.GetComponent<Progress> ().init (numPlanches.Count, GameData.colorNormal, GameData.colorLight,50);

		initQuestion();

	}

	void initQuestion()
	{
		numQuestion = intEntre1et (2);
		planche = planches [numPlanches[indexPlanche]-1];
		// Shuffling the board changes which slot shows which picture; the first six entries are
		// used.
		planche.Shuffle();

		for (int i = 1; i < 7; i++) {
			GameObject jeton =  carte.transform.Find ("img" + i).gameObject;
			GameObject jetonEmpty = carte.transform.Find ("img" + i + "_").gameObject;
			carte.transform.Find ("img" + i).Find ("img").GetComponent<Image> ().sprite = Resources.Load<Sprite>("textures/" + planche[i-1]);
        
			jeton.transform.localScale = new Vector3(1f, 1f, 1f);
			// Each card is placed on its marker and tweened home, staggered 0.1 s per slot, so
			// img6 starts after 0.6 s.
			jeton.transform.localPosition = jetonEmpty.transform.localPosition;
			jeton.transform.localRotation = Quaternion.Euler(jetonEmpty.transform.localEulerAngles);
			InitialProperties ip = jeton.GetComponent<InitialProperties> ();
			LeanTween.moveLocal (jeton, new Vector3(ip.initialPosition.x, ip.initialPosition.y, 0f), 0.4f).setEaseOutQuad().setDelay(0.1f*i);
			LeanTween.rotateLocal (jeton, Vector3.zero, 0.4f).setEaseInQuad().setDelay(0.1f*i);
		}
	}

	void joueIndice()
	{
		// Another clue exists while indiceNumber is at most the question's clue count; with 3
		// clues, numbers 1 to 3 play and 4 ends the board.
		if (indexPlanche < numPlanches.Count && indiceNumber < intrusJSON ["planche" + numPlanches[indexPlanche]] ["q" + numQuestion].Count + 1) {
			ClipSonArray initClipSonArray = ClipSonArray.create (new List<string> {
				getIndiceName()
			});
			// When the clue sound ends, dekill starts the idle timer and clears kill.
			initClipSonArray.finSon = dekill;
		} else {

			killIndice ();
			kill = true;

			// indiceNumber is now one past the last clue, so getIndiceName yields the next number,
			// e.g. "_indice4" after three clues.
			LeanTween.moveLocal (lastSelected, Vector3.zero, 0.4f).setEaseOutQuad();
			LeanTween.scale (lastSelected, new Vector3(2.4f, 2.4f, 2.4f), 0.4f).setEaseOutQuad();

			progressBar.GetComponent<Progress> ().select (indexPlanche + 1);

			if (indexPlanche < numPlanches.Count - 1) {
				ClipSonArray.create (new List<string> {
					getIndiceName()
				});
				// questionSuivante resets the counters and loads the next board after 3.5 s.
				Invoke ("questionSuivante", 3.5f);
			} else {
				// After the last board, the end sound leads to gotoAccueil; return skips resetting
				// instruction.
				ClipSonArray.create (new List<string>{ "delay0.5", getIndiceName(), "intrus_end" }).finSon = gotoAccueil;
				return;
			}

		}

		// The scene's instruction becomes the current clue name.
		instruction = new List<string>() {getIndiceName()};
	}

	string getIndiceName()
	{
		return "intrus_q" + numPlanches [indexPlanche] + "_" + numQuestion + "_indice" + indiceNumber;
	}
	void dekill()
	{
		waitForIndice ();
		kill = false;
	}

	void clickJeton(System.Object obj)
	{
		if (kill)
			return;
		GameObject go = (GameObject)obj;
		Jeton jeton = go.GetComponent<Jeton> ();
		listIntrus = new List<string> ();
		// The current clue's picture names are rebuilt on every tap.
		for (int i = 0; i < intrusJSON ["planche" + numPlanches [indexPlanche]] ["q" + numQuestion] [indiceNumber - 1] ["indice"].Count; i++) {
			listIntrus.Add (intrusJSON ["planche" + numPlanches [indexPlanche]] ["q" + numQuestion] [indiceNumber - 1] ["indice"] [i].str);
		}

		// A tap counts only if the picture is in the clue and not already selected; tapping a
		// found card again plays bad3. Both branches restart the idle timer.
		if (listIntrus.IndexOf (jeton.getName ()) != -1 && !jeton.isSelected ()) {
			jeton.select (true);
			founded++;
			waitForIndice ();
			sfx ("good2");
		} else {
			waitForIndice ();
			sfx ("bad3");
		}

		// Once every listed picture is found, the other cards return to their markers after 1 s
		// and finIndice runs 2.6 s later.
		if (founded == listIntrus.Count) {
		
			killIndice ();
			kill = true;
			for (int i = 1; i < 7; i++) {
				GameObject jetonOut = carte.transform.Find ("img" + i).gameObject;
				GameObject jetonEmpty = carte.transform.Find ("img" + i + "_").gameObject;
				if(listIntrus.IndexOf(jetonOut.GetComponent<Jeton>().getName()) == -1)
					LeanTween.moveLocal (jetonOut, jetonEmpty.transform.localPosition, 0.4f).setEaseOutQuad().setDelay (1f);
			}			
			lastSelected = go;
			Invoke ("finIndice", 2.6f);
		}
	}
	void finIndice()
	{
		for (int i = 1; i < 7; i++) {
			GameObject jetonOut = carte.transform.Find ("img" + i).gameObject;
			// Selections are cleared before the next clue.
			jetonOut.GetComponent<Jeton> ().select (false);
		}
		kill = false;
		indiceNumber++;
		founded = 0;
		joueIndice ();
	}

	void questionSuivante()
	{
		// Resets to clue 1 of the next board; joueIndice then plays it.
		indiceNumber = 1;
		founded = 0;
		indexPlanche++;
		if (indexPlanche < numPlanches.Count) {
			initQuestion ();
		}
		joueIndice();
	}


	// AIDE SI JOUEUR INACTIF

	protected void launchIndice () {
		ClipSonArray.create (new List<string> {
			"intrus_encore"
		});
	}

	void waitForIndice()
	{
		killIndice ();
		// Each tap and each clue end restarts this 12 s countdown; killIndice cancels it.
		Invoke ("launchIndice", 12f);
	}

	void killIndice ()
	{
		CancelInvoke ("launchIndice");
	}
}

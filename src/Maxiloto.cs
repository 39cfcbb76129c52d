/*
 * Runs a series of loto questions, one board each. It loads the "lotoQuestion" scene additively
 * and unloads it on each "nextQuestion" notification. Once every board in the "loto" resource is
 * done, it posts ReturnToMenu. State is static so the question scene can read the current board,
 * level and first/last flags without a reference to this object.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Maxiloto : SceneBase
{
	private static int nombreDeQuestions = 1;
	private static int nQuestion = 0;
	private static bool first = true;
	/// <summary>
	/// 1-based board numbers, refilled in Awake and shuffled in initGame; getNumPlanche returns
	/// ordre[nQuestion].
	/// </summary>
	private static List<int> ordre = new List<int>();

	private GameObject canvas;
	private GameObject progressBar;

	void Awake()
	{
		// Rebuilt in each Awake so a reloaded scene starts with a fresh list.
		ordre = new List<int>(); 

		JSONObject lotoJSON = JSONObject.Create(Resources.Load<TextAsset>("loto").text);
		nombreDeQuestions = lotoJSON ["planches"].Count;

		for(int i = 0; i < nombreDeQuestions;i++) 
			ordre.Add(i + 1);
	}

	void Start ()
	{
		canvas = this.gameObject;

		progressBar = canvas.transform.Find ("progressBar").gameObject;

		progressBar.GetComponent<Progress> ().init (nombreDeQuestions, GameData.colorNormal, GameData.colorLight,50);

		SceneInited ();

		initGame ();
	}



	public void initGame ()
	{
		nQuestion = 0;
		first = true;
		ordre.Shuffle ();
		// Registered here and removed in OnDestroy.
		NotificationCenter.DefaultCenter.AddObserver(this, "nextQuestion");
		NotificationCenter.DefaultCenter.AddObserver(this, "affichePicto");

		askQuestion ();		
	}

	public void affichePicto()
	{
		progressBar.GetComponent<Progress> ().select (nQuestion + 1);
	}

	public void askQuestion()
	{
		SceneManager.LoadSceneAsync ("lotoQuestion",LoadSceneMode.Additive);
	}

	public void nextQuestion()
	{
		nQuestion++;
		SceneManager.UnloadSceneAsync ("lotoQuestion");
		// With 5 boards, finishing index 4 makes nQuestion 5, so the menu is requested instead of
		// another question.
		if (nQuestion == nombreDeQuestions) {
			NotificationCenter.DefaultCenter.PostNotification(this, GameEvents.ReturnToMenu);
		} else
			askQuestion ();
	}


	public static int getNumPlanche()
	{
		return(ordre[nQuestion]);
	}

	public static int getLevel()
	{
		// The level is the question number capped at 4: questions 1 to 4 give levels 1 to 4, and
		// later questions stay at 4.
		int lvl = nQuestion + 1;
		if (lvl > 4)
			lvl = 4;
		return(lvl);	
	}


	public static bool isFirst()
	{
		// Returns true only on the first call after initGame.
		if (first) {
			first = false;
			return(true);
		}
		return(false);
	}

	public static bool isLast()
	{
		if (nQuestion == nombreDeQuestions - 1) {
			return(true);
		}
		return(false);
	}
		

	void OnDestroy()
	{
		NotificationCenter.DefaultCenter.RemoveObserver(this, "nextQuestion");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "affichePicto");
	}


}

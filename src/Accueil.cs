using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The menu, the program's start: each game's button loads its scene beside this one; the header
/// replays the game's instruction or, past the parental gate, brings the menu back.
/// </summary>
public class Accueil : SceneBase
{
	GameObject menu;
	GameObject header;

	void Start ()
	{
		menu = transform.Find ("menu").gameObject;
		header = transform.Find ("header").gameObject;
		header.SetActive (false);
		for (int i = 0; i < menu.transform.childCount; i++) {
			GameObject bt = menu.transform.GetChild (i).gameObject;
			SimpleUiButton.CreateComponent (bt, bt.name).onClick = lanceJeu;
		}
		SimpleUiButton.CreateComponent (header.transform.Find ("btConsigne").gameObject).onClick = consigne;
		SimpleUiButton.CreateComponent (header.transform.Find ("btAccueil").gameObject).onClick = parental;
		NotificationCenter.DefaultCenter.AddObserver (this, GameEvents.SceneInited);
		NotificationCenter.DefaultCenter.AddObserver (this, GameEvents.ParentalOK);
		NotificationCenter.DefaultCenter.AddObserver (this, GameEvents.ReturnToMenu);
	}

	void lanceJeu (object scene)
	{
		sfxBt ();
		menu.SetActive (false);
		SceneManager.LoadSceneAsync ((string) scene, LoadSceneMode.Additive);
	}

	void consigne (object obj)
	{
		NotificationCenter.DefaultCenter.PostNotification (this, GameEvents.PlayInstruction);
	}

	void parental (object obj)
	{
		PGate.show ();
	}

	void sceneInited ()
	{
		header.SetActive (true);
	}

	// Loading the menu alone ends the game and its sub-scenes.
	void parentalOK ()
	{
		returnToMenu ();
	}

	void returnToMenu ()
	{
		SceneManager.LoadScene ("accueil");
	}
}

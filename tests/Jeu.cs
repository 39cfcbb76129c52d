using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Drives the program as the player does, and reads what it printed.
static class Jeu
{
	static StringWriter sortie;

	// Starts the program on the menu, as `dotnet run --project src` does.
	public static void start (string jeu = null)
	{
		Console.SetOut (sortie = new StringWriter ());
		Player.load ("accueil");
		if (jeu != null)
			Player.tap ("accueil/menu/" + jeu);
	}

	// What was printed since the last call.
	public static string lu ()
	{
		string texte = sortie.ToString ();
		sortie.GetStringBuilder ().Clear ();
		return texte;
	}

	public static string sprite (string path) => Player.find (path).GetComponent<Image> ().sprite.name;

	public static bool menu () => Player.find ("accueil/menu").activeSelf && !Player.find ("accueil/header").activeSelf;
}

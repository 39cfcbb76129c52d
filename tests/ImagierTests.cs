/*
 * Plays the picture-book screen through its buttons, taps and swipes, and checks which card is
 * shown and what is spoken. The helper reads the one "jeton_" child of the container. Each step
 * compares those readings to see that swipes and btNext/btPrev replace the card. It reads printed
 * sound lines through Jeu.lu, which clears them so that each check sees only the output since the
 * previous one.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ImagierTests
{
	// The one card under container.
	static string carte ()
	{
		Transform c = Player.find ("imagier/container").transform;
		return Enumerable.Range (0, c.childCount).Select (i => c.GetChild (i).gameObject.name).Single (n => n.StartsWith ("jeton_"));
	}

	[Fact]
	public void CardsComeInOneAtATimeByButtonsAndSwipes ()
	{
		Jeu.start ("imagier");
		Player.wait (4);
		string premiere = carte ();
		// Substring(6) drops the six-character "jeton_" prefix, so "jeton_X" gives the spoken name
		// "X".
		string nom = premiere.Substring (6);
		string sortie = Jeu.lu ();
		Assert.Contains ("♪ imagier_title", sortie);
		Assert.Contains ("♪ imagier_instruction", sortie);
		// The card's name must be spoken exactly once at start: exactly one output line equals "♪
		// " plus the name.
		Assert.Single (sortie.Split ('\n'), l => l == "♪ " + nom);
		Assert.Equal (Vector3.zero, Player.find ("imagier/container/" + premiere).transform.localPosition);

		Player.tap ("imagier/container/btPrev");
		Assert.Contains ("missed: imagier/container/btPrev", Jeu.lu ());
		// Whether the object has a sound is read by matching this exact text in the resource file.
		// That decides the expected result: a "bruit_" line, or a miss on btSon.
		bool son = File.ReadAllText ("Resources/objets.json").Contains ("\"obj\": \"" + nom + "\", \"son\": true");
		Player.tap ("imagier/container/btSon");
		Assert.Contains (son ? "♪ bruit_" + nom : "missed: imagier/container/btSon", Jeu.lu ());

		Player.tap ("imagier/container/" + premiere);
		Assert.Contains ("♪ " + nom, Jeu.lu ());

		Player.swipe ("imagier/container/" + premiere, -150);
		Player.wait (1.5f);
		string deuxieme = carte ();
		Assert.NotEqual (premiere, deuxieme);
		Assert.Contains ("♪ " + deuxieme.Substring (6), Jeu.lu ());

		Player.swipe ("imagier/container/" + deuxieme, 150);
		Player.wait (1.5f);
		Assert.Equal (premiere, carte ());

		// After nine btNext steps from the first card, a tenth tap is expected to miss. The Jeu.lu
		// call before it discards the nine steps' output, so the check sees only that tap.
		for (int i = 0; i < 9; i++) {
			Player.tap ("imagier/container/btNext");
			Player.wait (1.5f);
		}
		Jeu.lu ();
		Player.tap ("imagier/container/btNext");
		Assert.Contains ("missed: imagier/container/btNext", Jeu.lu ());
		Player.tap ("imagier/container/btPrev");
		Player.wait (1.5f);
		Assert.Contains ("♪ bt1", Jeu.lu ());
	}
}

/*
 * Plays the memory game at its middle level: level choice, deal, one mismatch, then every pair.
 * The angle helper reads a card's y rotation; cards are 180 when dealt and 0 once turned and kept.
 * The output is polled until "♪ moyen" so the level buttons can be caught while the middle one is
 * enlarged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MemoryTests
{
	const string Choix = "memory/container/choixNiveau/bt";

	static float angle (int carte) => Player.find ("memory/container/Cards/#" + carte).transform.localEulerAngles.y;

	[Fact]
	public void ALevelIsDealtAndPlayedThroughToTheMenu ()
	{
		Jeu.start ("memory");
		Assert.True (Player.find ("memory/container/choixNiveau/pictos").activeSelf);
		// Polls in 0.02 s steps. When the middle level is spoken, only button 2 is at scale 1.3,
		// and 1.5 s later all three are back to 1.
		while (!Jeu.lu ().Contains ("♪ moyen"))
			Player.wait (0.02f);
		Assert.Equal (new [] { 1f, 1.3f, 1f }, Enumerable.Range (1, 3).Select (i => Player.find (Choix + i).transform.localScale.x));
		Player.wait (1.5f);
		Assert.All (Enumerable.Range (1, 3), i => Assert.Equal (1f, Player.find (Choix + i).transform.localScale.x));

		Player.tap (Choix + "2");
		Player.wait (3);
		Assert.Contains ("♪ memory_instruction", Jeu.lu ());
		Transform cards = Player.find ("memory/container/Cards").transform;
		Assert.Equal (12, cards.childCount);
		string[] noms = Enumerable.Range (0, 12).Select (i => cards.GetChild (i).GetComponent<MemoryCard> ().name).ToArray ();
		Assert.All (noms, n => Assert.Equal (2, noms.Count (m => m == n)));
		Assert.All (Enumerable.Range (0, 12), i => Assert.Equal (180f, angle (i)));

		// The first card after card 0 with a different name, so tapping card 0 then this card is a
		// mismatch.
		int autre = Enumerable.Range (1, 11).First (i => noms [i] != noms [0]);
		Player.tap ("memory/container/Cards/#0/back");
		Player.wait (0.4f);
		// A second tap on a card already turned must miss.
		Player.tap ("memory/container/Cards/#0/back");
		Assert.Contains ("missed: memory/container/Cards/#0/back", Jeu.lu ());
		Player.tap ("memory/container/Cards/#" + autre + "/back");
		Player.wait (0.4f);
		Assert.Equal (0f, angle (autre));
		// After 0.4 + 1.2 s both mismatched cards are back at 180.
		Player.wait (1.2f);
		Assert.Equal (180f, angle (0));
		Assert.Equal (180f, angle (autre));

		// Both cards of each name are tapped in turn, and each pair must give one good3.
		foreach (string nom in noms.Distinct ()) {
			foreach (int i in Enumerable.Range (0, 12).Where (i => noms [i] == nom)) {
				Player.tap ("memory/container/Cards/#" + i + "/back");
				Player.wait (0.4f);
			}
			Assert.Contains ("♪ good3", Jeu.lu ());
		}
		Assert.All (Enumerable.Range (0, 12), i => Assert.Equal (0f, angle (i)));
		Player.wait (3);
		Assert.Contains ("♪ memory_end", Jeu.lu ());
		Assert.True (Jeu.menu ());
	}
}

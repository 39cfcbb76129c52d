/*
 * Plays the odd-one-out game through four boards, using the intrus resource to know which pictures
 * each clue names. Board and question numbers are parsed from the spoken "indice1" line, so the
 * test follows whichever order the game picks. For every clue it taps the named cards and checks
 * that the first card outside them has moved to y -1500. After a board's last clue, the last
 * tapped card must be enlarged and centred and the board's progress step coloured.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class IntrusTests
{
	const string Carte = "intrus/container/carte/img";

	/// <summary>
	/// Returns the path of the slot, 1 to 6, whose image sprite has the given name; First throws if
	/// no slot shows it.
	/// </summary>
	static string carteDe (string nom) => Carte + Enumerable.Range (1, 6).First (i => Jeu.sprite (Carte + i + "/img") == nom);

	[Fact]
	public void CluesAreAnsweredBoardAfterBoardUntilTheMenu ()
	{
		Jeu.start ("intrus");
		Player.wait (3);
		string sortie = Jeu.lu ();
		Assert.Contains ("♪ intrus_title", sortie);
		Assert.Contains ("♪ intrus_instruction", sortie);
		Player.wait (12);
		Assert.Contains ("♪ intrus_encore", Jeu.lu ());

		JSONObject intrus = JSONObject.Create (Resources.Load<TextAsset> ("intrus").text);
		for (int planche = 1; planche <= 4; planche++) {
			// On board one, sortie holds the opening output. It is reassigned after each board, so
			// later boards read their first clue from what the previous board's end printed.
			Match indice = Regex.Match (sortie, @"♪ intrus_q(\d)_(\d)_indice1");
			JSONObject indices = intrus ["planche" + indice.Groups [1].Value] ["q" + indice.Groups [2].Value];
			string dernier = null;
			for (int k = 0; k < indices.Count; k++) {
				string[] noms = Enumerable.Range (0, indices [k] ["indice"].Count).Select (i => indices [k] ["indice"] [i].str).ToArray ();
				string autre = Enumerable.Range (1, 6).Select (i => Jeu.sprite (Carte + i + "/img")).First (n => !noms.Contains (n));
				// Only on board one's first clue: tapping an unnamed card, a named card, then that
				// card again must give bad3, good2, bad3 in that order. The named card's select
				// child must be active after the first tap on it.
				if (planche == 1 && k == 0) {
					Player.tap (carteDe (autre));
					Player.tap (carteDe (noms [0]));
					Assert.True (Player.find (carteDe (noms [0]) + "/select").activeSelf);
					Player.tap (carteDe (noms [0]));
					Assert.Equal (new [] { "♪ bad3", "♪ good2", "♪ bad3" }, Regex.Matches (Jeu.lu (), "♪ (bad3|good2)").Select (m => m.Value));
				}
				foreach (string nom in noms)
					Player.tap (carteDe (nom));
				dernier = carteDe (noms.Last ());
				Player.wait (3);
				Assert.Equal (-1500, Player.find (carteDe (autre)).transform.localPosition.y);
				// Clues are numbered from 1, so after clue k, every clue but the last announces
				// number k + 2.
				if (k < indices.Count - 1)
					Assert.Contains ("_indice" + (k + 2), Jeu.lu ());
			}
			Assert.Equal (new Vector3 (2.4f, 2.4f, 2.4f), Player.find (dernier).transform.localScale);
			Assert.Equal (Vector3.zero, Player.find (dernier).transform.localPosition);
			Assert.Equal (GameData.colorNormal, Player.find ("intrus/container/progressBar/step" + planche).GetComponent<UnityEngine.UI.Image> ().color);
			Player.wait (4);
			sortie = Jeu.lu ();
			Assert.Contains ("_indice" + (indices.Count + 1), sortie);
		}
		Assert.Contains ("♪ intrus_end", sortie);
		Assert.True (Jeu.menu ());
	}
}

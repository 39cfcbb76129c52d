/*
 * Plays the loto game through four boards of tokens. For each board it lists the Jeton children of
 * that level's loose container and the six pictures on the card. It finds the matching board in
 * the loto resource by its first picture to get the expected token colour. One wrong drop, then
 * each correct drop, is checked before the progress step, locked decoys and end sound. After the
 * fourth board the menu must show and the maxiloto object be gone.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MaxilotoTests
{
	const string Carte = "lotoQuestion/container/carte/img";

	[Fact]
	public void TokensArePlacedOnFourBoardsOfGrowingLevel ()
	{
		Jeu.start ("maxiloto");
		Player.wait (3);
		string sortie = Jeu.lu ();
		Assert.Contains ("scene lotoQuestion loaded", sortie);
		Assert.Contains ("♪ loto_title", sortie);
		Assert.Contains ("♪ loto_instruction", sortie);
		Assert.Equal (4, Player.find ("maxiloto/progressBar").transform.childCount);
		JSONObject loto = JSONObject.Create (Resources.Load<TextAsset> ("loto").text);
		// Tokens per board; six of them match the card, so decoys number 6 - 6 = 0, then 3, 6 and
		// 12, as checked two lines below.
		int[] jetons = { 6, 9, 12, 18 };
		for (int planche = 1; planche <= 4; planche++) {
			string niveau = "lotoQuestion/container/envrac/niveau" + planche;
			Transform vrac = Player.find (niveau).transform;
			string[] noms = Enumerable.Range (0, vrac.childCount).Select (i => vrac.GetChild (i)).Where (t => t.GetComponent<Jeton> ()).Select (t => t.gameObject.name).ToArray ();
			Assert.Equal (jetons [planche - 1], noms.Length);
			string[] images = Enumerable.Range (1, 6).Select (i => Jeu.sprite (Carte + i + "/img")).ToArray ();
			Assert.Equal (jetons [planche - 1] - 6, noms.Count (n => !images.Contains (n)));
			// Single throws unless exactly one of the four resource boards starts with the card's
			// first picture, so that picture identifies the board.
			JSONObject board = Enumerable.Range (0, 4).Select (i => loto ["planches"] [i]).Single (p => p ["planche"] [0].str == images [0]);
			Color coljeton;
			ColorUtility.TryParseHtmlString (board ["coljeton"].str, out coljeton);

			// A token on another picture's slot, or a decoy on the card, goes back to its slot.
			string mauvais = planche == 1 ? images [0] : noms.First (n => !images.Contains (n));
			Player.drag (niveau + "/" + mauvais, Carte + "2");
			Player.wait (0.5f);
			Assert.Contains ("♪ bad1", Jeu.lu ());
			Assert.Equal (Player.find (niveau + "/" + mauvais).GetComponent<InitialProperties> ().initialPosition, Player.find (niveau + "/" + mauvais).transform.localPosition);

			for (int i = 0; i < 6; i++) {
				Player.drag (niveau + "/" + images [i], Carte + (i + 1));
				Assert.Contains ("♪ good2", Jeu.lu ());
				// A correct drop leaves the token as a child of its slot, under the picture's
				// name.
				GameObject place = Player.find (Carte + (i + 1) + "/" + images [i]);
				Assert.False (place.GetComponent<SimpleDrag> ().IsDragable);
				Assert.True (place.transform.Find ("select").gameObject.activeSelf);
				Assert.Equal (coljeton, place.transform.Find ("select").GetComponent<Image> ().color);
			}
			Player.wait (1.5f);
			Assert.Equal (GameData.colorNormal, Player.find ("maxiloto/progressBar/step" + planche).GetComponent<Image> ().color);
			// Once a board is complete, every decoy still in the loose container must be locked.
			Assert.All (noms.Where (n => !images.Contains (n)), n => Assert.False (Player.find (niveau + "/" + n).GetComponent<SimpleDrag> ().IsDragable));
			Player.wait (5);
			sortie = Jeu.lu ();
			Assert.Contains (planche < 4 ? "♪ bravo" : "♪ loto_fin", sortie);
			// The title must not be replayed between boards.
			Assert.DoesNotContain ("♪ loto_title", sortie);
		}
		Assert.True (Jeu.menu ());
		Assert.Null (Player.find ("maxiloto"));
	}
}

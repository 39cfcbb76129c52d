/*
 * Plays six silhouette rounds. Each round reads the black silhouette's sprite, finds the single
 * one of five pictures with that sprite, and drags it onto the silhouette. In round one, a wrong
 * picture is first dropped on the silhouette and on the progress bar; it must give one bad1 and
 * return to its initial position. After each match all pictures are locked, the step is coloured,
 * and the pouf effect and sounds are checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SilhouettesTests
{
	const string Carte = "silhouettes/container/carte/";

	[Fact]
	public void SixSilhouettesAreMatchedThenTheMenuComesBack ()
	{
		Jeu.start ("silhouettes");
		Player.wait (3);
		string sortie = Jeu.lu ();
		Assert.Contains ("♪ silhouette_title", sortie);
		Assert.Contains ("♪ silhouette_instruction", sortie);
		for (int round = 1; round <= 6; round++) {
			string objet = Jeu.sprite (Carte + "imgS/img");
			Assert.Equal (new Color (0, 0, 0, 1), Player.find (Carte + "imgS/img").GetComponent<Image> ().color);
			int[] bons = Enumerable.Range (1, 5).Where (i => Jeu.sprite (Carte + "img" + i + "/img") == objet).ToArray ();
			int bon = Assert.Single (bons);
			// The next slot after bon, wrapping around: bon 5 gives 5 % 5 + 1 = 1, bon 2 gives 3,
			// so it never equals bon.
			int faux = bon % 5 + 1;
			if (round == 1) {
				Player.drag (Carte + "img" + faux, Carte + "imgS");
				Player.drag (Carte + "img" + faux, "silhouettes/container/progressBar");
				Player.wait (0.5f);
				// Two wrong drops print a single bad1, so the drop on the progress bar prints
				// nothing.
				Assert.Equal ("♪ bad1\n", Jeu.lu ());
				Assert.Equal (Player.find (Carte + "img" + faux).GetComponent<InitialProperties> ().initialPosition, Player.find (Carte + "img" + faux).transform.localPosition);
			}
			Player.drag (Carte + "img" + bon, Carte + "imgS");
			Assert.NotNull (Player.find ("pouf(Clone)"));
			Assert.All (Enumerable.Range (1, 5), i => Assert.False (Player.find (Carte + "img" + i).GetComponent<SimpleDrag> ().IsDragable));
			Assert.Equal (GameData.colorNormal, Player.find ("silhouettes/container/progressBar/step" + round).GetComponent<Image> ().color);
			Player.wait (3.5f);
			sortie = Jeu.lu ();
			Assert.Null (Player.find ("pouf(Clone)"));
			// The object's name must be spoken between magie and bravo, in this order.
			Assert.Contains ("♪ pouf\n♪ magie\n♪ " + objet + "\n♪ bravo", sortie);
		}
		Assert.Contains ("♪ silhouette_end", sortie);
		Assert.True (Jeu.menu ());
	}
}

/*
 * Opens memory from the menu and checks the header and instruction button. It then answers the
 * parental gate to return to the menu and confirms that the game scene is unloaded.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void MenuLoadsAGameThenTheGateBringsTheMenuBack ()
	{
		Jeu.start ("memory");
		Assert.Contains ("scene memory loaded", Jeu.lu ());
		Assert.False (Player.find ("accueil/menu").activeSelf);
		Assert.True (Player.find ("accueil/header").activeSelf);
		Player.wait (5);
		Jeu.lu ();

		Player.tap ("accueil/header/btConsigne");
		Player.wait (1);
		Assert.Contains ("♪ memory_niveau", Jeu.lu ());

		Player.tap ("accueil/header/btAccueil");
		Player.wait (1);
		// The operands are the single digits between > and < in the gate text. Their product is
		// typed tens first, so 7 and 8 give 56 and the taps are bt5 then bt6. A product below 10
		// would tap bt0 first.
		int[] ab = Regex.Matches (Player.find ("parentalGate(Clone)/operation/txtOpperation").GetComponent<UnityEngine.UI.Text> ().text, @">(\d)<").Select (m => int.Parse (m.Groups [1].Value)).ToArray ();
		int produit = ab [0] * ab [1];
		Player.tap ("parentalGate(Clone)/operation/bt" + produit / 10);
		Player.tap ("parentalGate(Clone)/operation/bt" + produit % 10);
		Player.wait (1.1f);
		string sortie = Jeu.lu ();
		Assert.Contains ("♪ ting1", sortie);
		Assert.Contains ("scene memory unloaded", sortie);
		Assert.True (Jeu.menu ());
		Assert.Null (Player.find ("memory"));
		Assert.Null (Player.find ("parentalGate(Clone)"));
	}
}

/*
 * Checks ClipSonArray sequencing and the notification center's handling of observers that are
 * gone. The first test feeds a list mixing a "$fx" entry, plain sounds, an "evenement" entry and a
 * "delay" entry. It times when each is printed or reported through the evenement and finSon
 * callbacks, then kills a second array midway. The second test destroys scene objects and checks
 * that later taps and notifications no longer reach them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SoundAndEventTests
{
	[Fact]
	public void ClipSonArrayPlaysItsItemsInTurnAndKillSkipsFinSon ()
	{
		Jeu.start ();
		Jeu.lu ();
		List<string> suite = new List<string> ();
		ClipSonArray csa = ClipSonArray.create (new List<string> { "$fxbad1", "facile", "evenementX", "delay1", "moyen" });
		csa.evenement = e => suite.Add ("evenement " + e);
		csa.finSon = () => suite.Add ("fin");
		Player.wait (0.02f);
		Assert.Equal ("♪ bad1\n♪ facile\n", Jeu.lu ());
		Player.wait (0.5f);
		// "evenementX" reaches the callback as "X", the text after the prefix.
		Assert.Equal (new [] { "evenement X" }, suite);
		Player.wait (0.9f);
		// delay1 holds the sequence: at 1.42 s nothing has been printed, and moyen comes by 1.62
		// s.
		Assert.Equal ("", Jeu.lu ());
		Player.wait (0.2f);
		Assert.Equal ("♪ moyen\n", Jeu.lu ());
		Player.wait (0.5f);
		Assert.Equal (new [] { "evenement X", "fin" }, suite);

		ClipSonArray.create (new List<string> { "difficile", "facile" }).finSon = () => suite.Add ("tue");
		Player.wait (0.1f);
		// Killing after 0.1 s stops the array after its first item, so facile is never printed and
		// finSon is not called.
		ClipSonArray.kill ();
		Player.wait (2);
		Assert.Equal ("♪ difficile\n", Jeu.lu ());
		Assert.DoesNotContain ("tue", suite);
	}

	[Fact]
	public void ADestroyedOrRemovedObserverGetsNoMoreNotifications ()
	{
		Jeu.start ("maxiloto");
		Player.wait (3);
		GameObject question = Player.find ("lotoQuestion");
		Object.Destroy (question);
		Jeu.lu ();
		Player.tap ("accueil/header/btConsigne");
		Player.wait (1);
		Assert.DoesNotContain ("♪ loto_instruction", Jeu.lu ());

		Object.Destroy (Player.find ("maxiloto"));
		NotificationCenter.DefaultCenter.PostNotification (null, "nextQuestion");
		Assert.DoesNotContain ("lotoQuestion", Jeu.lu ());
	}
}

/*
 * Checks that the parental gate closes without returning to the menu after a wrong answer or a tap
 * on its background. It also checks how EventCallback dispatches. The gate is opened from inside
 * the silhouettes game, and the operation text gets each typed digit appended in an orange colour
 * tag. Execute is called with a target only, a method name only, and both, on a Receiver that
 * records its sender.
 */
using I2.Loc;
using UnityEngine;
using Xunit;

public class PGateTests
{
	const string Gate = "parentalGate(Clone)";

	[Fact]
	public void AWrongAnswerOrTheBackgroundOnlyClosesTheGate ()
	{
		Jeu.start ("silhouettes");
		Player.tap ("accueil/header/btAccueil");
		Player.wait (1);
		Assert.StartsWith ("<color=#EF7D00>", Player.find (Gate + "/operation/txtOpperation").GetComponent<UnityEngine.UI.Text> ().text);
		Jeu.lu ();
		// No product of two numbers from 6 to 9 is 0 or 1.
		Player.tap (Gate + "/operation/bt0");
		Player.tap (Gate + "/operation/bt1");
		Player.tap (Gate + "/operation/bt2");
		// Only one bad1 is printed, and the text ends with just the two typed digits, so the third
		// tap adds nothing.
		Assert.Equal ("♪ bad1\n", Jeu.lu ());
		Assert.EndsWith ("<color=#EF7D00>0</color><color=#EF7D00>1</color>", Player.find (Gate + "/operation/txtOpperation").GetComponent<UnityEngine.UI.Text> ().text);
		Player.wait (1.1f);
		Assert.Null (Player.find (Gate));
		Assert.NotNull (Player.find ("silhouettes"));

		Player.tap ("accueil/header/btAccueil");
		Player.tap (Gate + "/fond");
		Assert.Null (Player.find (Gate));
		Assert.NotNull (Player.find ("silhouettes"));
		Assert.False (Player.find ("accueil/menu").activeSelf);
	}

	class Receiver : MonoBehaviour
	{
		/// <summary>
		/// The string is a marker that changes only when OnLocalize runs. It shows that neither
		/// call giving only one of target and method name reached the receiver.
		/// </summary>
		public object received = "nothing";
		void OnLocalize (Object sender) { received = sender; }
	}

	[Fact]
	public void EventCallbackSendsItsMethodWithTheSender ()
	{
		Player.load ("accueil");
		Receiver receiver = new GameObject ("receiver").AddComponent<Receiver> ();
		GameObject sender = new GameObject ("sender");
		new EventCallback { Target = receiver }.Execute (sender);
		new EventCallback { MethodName = "OnLocalize" }.Execute (sender);
		Assert.Equal ("nothing", receiver.received);
		new EventCallback { Target = receiver, MethodName = "OnLocalize" }.Execute (sender);
		Assert.Same (sender, receiver.received);
	}
}

/*
 * Unit tests for the static event bus and the fade helper, both driven directly rather than
 * through a played level. Each event test calls EventsManager.Reset first, because registrations
 * are static and would otherwise leak from one test into the next. The fade test advances the
 * player clock in steps to bracket the moment the message fires.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EventsManagerTests {
	[Fact]
	public void ATriggerCallsTheHandlersOfItsArgumentTypesInRegistrationOrder () {
		EventsManager.Reset ();
		List<string> calls = new List<string> ();
		EventsManager.Register<int> ("e", i => calls.Add ("a" + i));
		EventsManager.Register<float> ("e", f => calls.Add ("float"));
		EventsManager.Register ("e", () => calls.Add ("none"));
		EventsManager.Register<int> ("e", i => calls.Add ("b" + i));
		EventsManager.Register<string, Vector3, string> ("e", (a, v, b) => calls.Add (a + v.x + b));
		// Only handlers whose parameter types match the arguments run: 7 reaches the two int
		// handlers in registration order, giving a7 then b7, while the float and parameterless
		// handlers stay silent.
		EventsManager.Trigger ("e", 7);
		// v.x of 2f prints as 2, so the three-argument handler adds x2y.
		EventsManager.Trigger ("e", "x", new Vector3 (2f, 0f), "y");
		Assert.Equal (new [] { "a7", "b7", "x2y" }, calls);
	}

	[Fact]
	public void AHandlerMayRegisterAndTriggerInTurnAndResetDropsAll () {
		EventsManager.Reset ();
		int count = 0;
		EventsManager.Register ("outer", () => {
			EventsManager.Register ("outer", () => count += 10);
			EventsManager.Trigger ("inner");
		});
		EventsManager.Register ("inner", () => count++);
		EventsManager.Trigger ("outer");
		// The handler added during the first trigger does not run in that same trigger, otherwise
		// count would already be 11.
		Assert.Equal (1, count);
		EventsManager.Trigger ("outer");
		// On the second trigger the original handler adds yet another handler and bumps inner to
		// 2, then the handler added last time adds 10, giving 12.
		Assert.Equal (12, count);
		EventsManager.Reset ();
		EventsManager.Trigger ("outer");
		Assert.Equal (12, count);
	}
}

public class FadeTests {
	class Receiver : MonoBehaviour {
		public int calls;

		void Done () {
			calls++;
		}
	}

	[Fact]
	public void OutSendsItsMessageOnceAfterTheFadeEvenWhilePaused () {
		Player.RegisterScene ("empty", () => { });
		Player.LoadScene ("empty");
		GameObject go = new GameObject ("ui");
		Receiver receiver = go.AddComponent<Receiver> ();
		// Time is frozen to show that the fade runs on unscaled time; timeScale is restored before
		// the last assert so later tests start unpaused.
		Time.timeScale = 0f;
		Fade.Out (go, "Done");
		Player.Run (0.4f);
		Assert.Equal (0, receiver.calls);
		// After 0.7 s in total the message has fired once, and the extra second below shows it is
		// not repeated.
		Player.Run (0.3f);
		Assert.Equal (1, receiver.calls);
		Player.Run (1f);
		Time.timeScale = 1f;
		Assert.Equal (1, receiver.calls);
	}
}

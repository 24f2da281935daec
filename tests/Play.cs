using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine, EventsManager, PlayerPrefs and GameContext are static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene through its commands, with a save file of the test's own.
/// </summary>
public abstract class Play : IDisposable {
	readonly string _prefs = Path.GetTempFileName ();
	readonly StringWriter _output = new StringWriter ();
	readonly TextWriter _console = Console.Out;

	// A continued save at level 0 with every stat at 1; a test adds its own keys, ";" between lines.
	protected const string Saved = "game.newGame int 0;game.maxLevel int -1;player.strength int 1;player.dexterity int 1;"
		+ "player.intelligence int 1;player.vitality int 1;player.luck int 1;";

	// Starts the game on a save file of these lines and returns what the start printed.
	protected string Start (string prefs = "") {
		File.WriteAllText (_prefs, prefs.Replace (";", "\n"));
		Console.SetOut (_output);
		return Restart ();
	}

	protected string Restart () {
		int mark = _output.GetStringBuilder ().Length;
		Game.Start (_prefs);
		return _output.ToString ().Substring (mark);
	}

	// Runs the commands and returns what they printed.
	protected string Do (params string[] commands) {
		int mark = _output.GetStringBuilder ().Length;
		foreach (string command in commands) {
			Game.Command (command);
		}
		return _output.ToString ().Substring (mark);
	}

	protected static bool Shown (string name) {
		return GameObject.Find (name) != null;
	}

	protected static string Text (string name) {
		return GameObject.Find (name).GetComponent<UILabel> ().text;
	}

	protected static T Hero<T> () {
		return GameObject.Find ("Hero").GetComponent<T> ();
	}

	protected static float HeroHp {
		get { return Hero<HeroAdvancedStats> ().GetAdvancedStats ("current_hp"); }
	}

	protected static MonsterStats[] Monsters {
		get { return GameObject.FindGameObjectsWithTag ("monster").Select (m => m.GetComponent<MonsterStats> ()).Where (s => s != null).ToArray (); }
	}

	protected bool WaitFor (Func<bool> done, float seconds = 30f) {
		for (float t = 0f; t < seconds && !done (); t += Player.frameTime) {
			Player.Frame ();
		}
		return done ();
	}

	// Presses the side of the nearest living target in the hero's range until done, for at most seconds.
	protected bool Fight (Func<bool> done, float seconds = 60f) {
		for (float t = 0f; t < seconds; t += 0.1f) {
			if (done ()) {
				return true;
			}
			GameObject target = GameObject.FindGameObjectsWithTag ("monster")
				.Where (m => m.GetComponent<MonsterStats> () == null || m.GetComponent<MonsterStats> ().current_hp > 0)
				.Where (m => Mathf.Abs (m.transform.position.x) - m.GetComponent<BoxCollider> ().size.x / 2f < 0.27f)
				.OrderBy (m => Mathf.Abs (m.transform.position.x)).FirstOrDefault ();
			Do (target == null ? "wait 0.1" : target.transform.position.x < 0 ? "click left_side" : "click right_side", "wait 0.07");
		}
		return done ();
	}

	public void Dispose () {
		Console.SetOut (_console);
		File.Delete (_prefs);
	}
}

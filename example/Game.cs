using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's player side: loads "game_scene" and plays it from typed commands.
/// </summary>
public static class Game {
	public static void Start (string prefsPath) {
		PlayerPrefs.Load (prefsPath);
		Player.quit = false;
		Player.RegisterScene ("game_scene", GameScene.Build);
		Player.LoadScene ("game_scene");
		Player.Frame ();
	}

	// Returns false once the game has quit.
	public static bool Command (string line) {
		string[] words = line.Trim ().Split (' ', 2);
		float seconds;
		if (words [0] == "click" && words.Length == 2) {
			Player.Frame (() => Click (words [1]));
		} else if (words [0] == "wait" && words.Length == 2 && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			Player.Run (seconds);
		} else if (words [0] == "key" && words.Length == 2 && Enum.TryParse (words [1], out KeyCode key)) {
			Player.PressKey (key);
			Player.Frame ();
		} else if (words [0] == "show") {
			foreach (GameObject go in Player.Objects) {
				if (go.transform.parent == null) {
					Show (go);
				}
			}
		} else if (words [0] != "") {
			Console.WriteLine ("commands: click NAME, wait SECONDS, key Escape, show");
		}
		return !Player.quit;
	}

	// The press of a finger on the object, in a frame of its own; NGUI delivers nothing to a disabled button.
	static void Click (string name) {
		GameObject go = GameObject.Find (name);
		if (go == null) {
			Console.WriteLine ("no " + name + " on the screen");
		} else if (Disabled (go)) {
			Console.WriteLine (name + " is disabled");
		} else {
			go.SendMessage ("OnPress", true);
			go.SendMessage ("OnClick");
			go.SendMessage ("OnPress", false);
			go.SendMessage ("OnMouseDown");
		}
	}

	static bool Disabled (GameObject go) {
		UIButton button = go.GetComponent<UIButton> ();
		return button != null && !button.isEnabled;
	}

	// The screen as text: the labels that can be seen, the disabled buttons and the sprites in the world.
	static void Show (GameObject go) {
		if (!go.activeSelf) {
			return;
		}
		UILabel label = go.GetComponent<UILabel> ();
		if (label != null && label.color.a > 0f && label.text != "" && Mathf.Abs (go.transform.position.x) < 1000f) {
			Console.WriteLine ("label " + go.name + ": " + label.text.Replace ("\n", " "));
		}
		if (Disabled (go)) {
			Console.WriteLine ("button " + go.name + ": disabled");
		}
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer> ();
		if (sprite != null) {
			Vector3 p = go.transform.position;
			Vector3 s = go.transform.lossyScale;
			Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "sprite {0} ({1:F2}, {2:F2}){3}{4}", go.name, p.x, p.y,
				s.x == 1f ? "" : string.Format (CultureInfo.InvariantCulture, " scale {0:F2}", s.x),
				sprite.color.g == 1f ? "" : " red"));
		}
		for (int i = 0; i < go.transform.childCount; i++) {
			Show (go.transform.GetChild (i).gameObject);
		}
	}
}

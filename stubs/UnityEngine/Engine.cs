// Stand-in for the Unity engine (UnityEngine), written for this project from its callers: not Unity's code.
// Time, Input, Application, PlayerPrefs and WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1f;

		public static float deltaTime {
			get { return Player.frameTime * timeScale; }
		}

		public static float unscaledDeltaTime {
			get { return Player.frameTime; }
		}
	}

	public enum KeyCode {
		None,
		Escape
	}

	public static class Input {
		// True for the one frame after the host pressed the key.
		public static bool GetKeyDown (KeyCode key) {
			return Player.keysDown.Contains (key);
		}
	}

	public static class Application {
		public static string streamingAssetsPath {
			get { return Path.Combine (AppContext.BaseDirectory, "StreamingAssets"); }
		}

		// At the end of the frame.
		public static void LoadLevel (string name) {
			Player.levelToLoad = name;
		}

		public static void Quit () {
			Player.quit = true;
		}

		// No browser or store here: the address is printed.
		public static void OpenURL (string url) {
			Console.WriteLine ("OpenURL " + url);
		}
	}

	// Kept in a plain text file, a line a key: "name int 8" or "name float 1.5", written on each change.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> _values = new Dictionary<string, object> ();
		static string _path;

		public static void Load (string path) {
			_path = path;
			_values.Clear ();
			if (File.Exists (path)) {
				foreach (string line in File.ReadAllLines (path)) {
					string[] parts = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
					if (parts.Length == 3) {
						_values [parts [0]] = parts [1] == "int" ? int.Parse (parts [2]) : (object) float.Parse (parts [2], CultureInfo.InvariantCulture);
					}
				}
			}
		}

		public static int GetInt (string key, int defaultValue = 0) {
			return _values.TryGetValue (key, out object v) && v is int i ? i : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0f) {
			return _values.TryGetValue (key, out object v) && v is float f ? f : defaultValue;
		}

		public static void SetInt (string key, int value) {
			Set (key, value);
		}

		public static void SetFloat (string key, float value) {
			Set (key, value);
		}

		public static bool HasKey (string key) {
			return _values.ContainsKey (key);
		}

		public static void DeleteKey (string key) {
			if (_values.Remove (key)) {
				Save ();
			}
		}

		static void Set (string key, object value) {
			if (!_values.TryGetValue (key, out object old) || !old.Equals (value)) {
				_values [key] = value;
				Save ();
			}
		}

		static void Save () {
			if (_path != null) {
				File.WriteAllLines (_path, _values.Select (kv => kv.Key + (kv.Value is int ? " int " : " float ")
					+ Convert.ToString (kv.Value, CultureInfo.InvariantCulture)));
			}
		}
	}

	// Reads a file:// or http(s) address as text.
	public class WWW {
		public readonly string text;

		public WWW (string url) {
			Uri uri = new Uri (url);
			text = uri.IsFile ? File.ReadAllText (uri.LocalPath) : new HttpClient ().GetStringAsync (uri).Result;
		}
	}
}

using System;

public static class Program {
	// dotnet run --project example [prefs-file]: one command a line until the end of input or Application.Quit.
	public static void Main (string[] args) {
		Game.Start (args.Length > 0 ? args [0] : "PlayerPrefs.txt");
		string line;
		while ((line = Console.ReadLine ()) != null && Game.Command (line)) {
		}
	}
}

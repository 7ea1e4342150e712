// The start: plays the engine's part for the game's scripts. It opens MainMenuScene, then reads commands, one a line,
// from standard input or from the file named as its argument, echoing each.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main (string[] args)
	{
		Scenes.Register ();
		// LoadScene only marks scene 0, MainMenuScene, as pending. Wait (0) runs one frame, and
		// that frame builds it, so the first command meets a built scene.
		SceneManager.LoadScene (0);
		Scenes.Wait (0);
		TextReader commands = args.Length > 0 ? File.OpenText (args[0]) : Console.In;
		for (string line; (line = commands.ReadLine ()) != null;) {
			// Words are split on spaces and tabs with empty entries dropped, so a blank line is
			// skipped without an echo and the echo shows single spaces.
			string[] w = line.Split (new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) {
				continue;
			}
			Console.WriteLine ("> " + string.Join (" ", w));
			// A missing word (IndexOutOfRangeException from w[1]) or a bad number or unknown
			// command (FormatException) prints the usage, and reading goes on with the next line.
			try {
				run (w);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine ("usage: wait S | click NAME [N] | press | release | drag DX DY [S] | load SCENE | screen");
			}
		}
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same whatever the machine's locale.
	/// </summary>
	static float number (string s) => float.Parse (s, CultureInfo.InvariantCulture);

	static void run (string[] w)
	{
		switch (w[0]) {
		case "wait":
			Scenes.Wait (number (w[1]));
			break;
		case "click":
			if (!Scenes.Click (w[1], w.Length > 2 ? w[2] : null)) {
				Console.WriteLine ("no button on screen calls " + w[1] + (w.Length > 2 ? " " + w[2] : ""));
			}
			break;
		case "press":
		case "release":
			Engine.Frame (Scenes.frame, press: w[0] == "press", release: w[0] == "release");
			break;
		case "drag":
			Scenes.Drag (number (w[1]), number (w[2]), w.Length > 3 ? number (w[3]) : 0);
			break;
		case "load":
			SceneManager.LoadScene (w[1]);
			Scenes.Wait (0);
			break;
		case "screen":
			Scenes.Screen ();
			break;
		default:
			throw new FormatException ();
		}
	}
}

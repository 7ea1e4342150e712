using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh, with the example's scenes: the engine's static state, the saved prefs and Globals;
/// what the game prints is kept in output.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter ();

	protected GameTest ()
	{
		Engine.Reset ();
		Scenes.Register ();
		Globals.isFirstSession = true;
		Globals.isChallengeMode = false;
		Globals.currentLevelNumber = Globals.casualModeIndex = Globals.gunIndexCasual = 1;
		UnityEngine.Random.InitState (7);
		Console.SetOut (output);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
	}

	protected string Output => output.ToString ();

	protected static string Scene => SceneManager.GetActiveScene ().name;

	protected static void Open (string scene)
	{
		SceneManager.LoadScene (scene);
		Wait (0);
	}

	protected static void Wait (float seconds)
	{
		Scenes.Wait (seconds);
	}

	/// <summary>Runs frames until the condition holds, for a minute and a half at most.</summary>
	protected static void WaitFor (Func<bool> condition)
	{
		for (int i = 0; i < 5400 && !condition (); i++) {
			Engine.Frame (Scenes.frame);
		}
		Assert.True (condition ());
	}

	protected static void Click (string method, object arg = null)
	{
		Assert.True (Scenes.Click (method, arg?.ToString ()), "no button on screen calls " + method);
	}

	/// <summary>Draws the bow for a second, looses and waits for the camera to come back.</summary>
	protected static void Shoot ()
	{
		Engine.Frame (Scenes.frame, press: true);
		Wait (1);
		Engine.Frame (Scenes.frame, release: true);
		Wait (8);
	}

	/// <summary>Every T of the open scene, inactive objects included, in hierarchy order.</summary>
	protected static List<T> All<T> ()
	{
		IEnumerable<T> walk (Transform t) => new[] { t.GetComponent<T> () }.Where (c => c != null)
			.Concat (Enumerable.Range (0, t.childCount).SelectMany (i => walk (t.GetChild (i))));
		return SceneManager.GetActiveScene ().GetRootGameObjects ().SelectMany (go => walk (go.transform)).ToList ();
	}

	protected static T Find<T> () => All<T> ().First ();

	/// <summary>A training level (mode 0) or a challenge mode, opened as the menu opens it, up to its details.</summary>
	protected static TrainingGameController Archery (int level, int mode = 0)
	{
		(Globals.currentLevelNumber, Globals.isChallengeMode, Globals.casualModeIndex) = (level, mode > 0, Math.Max (mode, 1));
		Open (level > 10 || mode > 1 ? "ArcherScene2" : "ArcherScene1");
		Wait (3.6f);
		return Find<TrainingGameController> ();
	}
}

using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh: the engine's static state, the saved prefs and Globals.</summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter output = new StringWriter ();

	protected GameTest ()
	{
		Engine.Reset ();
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

	protected static void Wait (float seconds)
	{
		for (int i = 0; i < Math.Round (seconds * 60); i++) {
			Engine.Frame (1 / 60f);
		}
	}
}

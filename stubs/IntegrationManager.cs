// Stand-in for the ads, analytics and sharing integration; not rebuilt: each call prints one line of what was asked.
using System;

public class IntegrationManager
{
	public static IntegrationManager Instance { get; } = new IntegrationManager ();

	public void UpdateAnalytics (string eventName)
	{
		Console.WriteLine ("analytics: " + eventName);
	}

	public void ShowHeyzApp_SkipableVideo_Or_Interstitial ()
	{
		Console.WriteLine ("ad: interstitial or skippable video");
	}

	public void ShowUnity_SkipableVideo ()
	{
		Console.WriteLine ("ad: skippable video");
	}

	public void Share ()
	{
		Console.WriteLine ("share: the game's link");
	}
}

/// <summary>
/// State shared across scenes for the whole run of the game.
/// </summary>
public static class Globals {
	public static bool isFirstSession = true;
	public static bool isChallengeMode;
	public static int currentLevelNumber = 1;
	public static int casualModeIndex = 1;
	public static int gunIndexCasual = 1;
}

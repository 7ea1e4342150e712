/*
 * Exercises the main menu scene by clicking its buttons and reading what the game prints: fade-in
 * timing, the saved sound setting, level and challenge selection, scene routing, outside links,
 * ads, analytics and the game-services panel. Most tests open MainMenuScene and wait 2 seconds
 * before their first click, since the home screen is only up after about 1.6 seconds. Saved
 * progress is seeded through PlayerPrefs before opening the scene, because the menu reads it as it
 * opens.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void OpensWithMusicBackgroundHomeScreenAndTheSavedSound ()
	{
		// Saved before the scene opens, so the menu starts muted: the listener volume is 0 while
		// the menu's own audio source stays at 1.
		PlayerPrefs.SetInt ("Sounds", 0);
		Open ("MainMenuScene");
		var menu = Find<MainMenuController> ();
		// Timeline: background hidden at 0.4 s, visible and mid-fade at 0.6 s, home screen shown
		// by 1.6 s, buttons in place and fade complete by 2.6 s.
		Wait (0.4f);
		Assert.False (menu.UIBG.activeSelf);
		Wait (0.2f);
		Assert.True (menu.UIBG.activeSelf);
		Assert.InRange (menu.UIBG.GetComponent<Image> ().color.a, 0.01f, 0.99f);
		Assert.False (menu.homeScreen.activeSelf);
		Wait (1);
		Assert.True (menu.homeScreen.activeSelf);
		Wait (1);
		var slide = Find<MainMenuAnimationController> ();
		Assert.Equal ((0f, 150f), (slide.trainingBtn.anchoredPosition.x, slide.trainingBtn.anchoredPosition.y));
		Assert.Equal ((120f, 200f), (slide.privacyBtn.anchoredPosition.x, slide.privacyBtn.anchoredPosition.y));
		Assert.Equal (1f, menu.UIBG.GetComponent<Image> ().color.a);
		Assert.Equal (1f, menu.GetComponent<AudioSource> ().volume);
		Assert.Equal ("sound off", menu.soundImg.sprite.name);
		Assert.Equal (0f, AudioListener.volume);
	}

	[Fact]
	public void SoundButtonFlipsAndSavesTheSetting ()
	{
		Open ("MainMenuScene");
		Wait (2);
		Click ("soundBtnOnclick");
		// Each read uses the opposite value as its default, so the assertion passes only if the
		// click actually wrote the key.
		Assert.Equal ((0, 0f, "sound off"), (PlayerPrefs.GetInt ("Sounds", 1), AudioListener.volume, Find<MainMenuController> ().soundImg.sprite.name));
		Click ("soundBtnOnclick");
		Assert.Equal ((1, 1f, "sound on"), (PlayerPrefs.GetInt ("Sounds", 0), AudioListener.volume, Find<MainMenuController> ().soundImg.sprite.name));
	}

	[Fact]
	public void LevelSelectionShowsStarsAndLocksFromSavedProgressAndGoesBack ()
	{
		// Three levels cleared, with level n holding 4 − n stars: 3, 2 and 1 for levels 1 to 3.
		PlayerPrefs.SetInt ("LevelsCleared", 3);
		for (int n = 1; n <= 3; n++) {
			PlayerPrefs.SetInt ("StarsLevel" + n, 4 - n);
		}
		Open ("MainMenuScene");
		Wait (2);
		Click ("trainingBtnOnClick");
		var levels = All<LevelBtnController> ();
		Assert.Equal (new[] { "***", "**-", "*--", "---" }, levels.Take (4).Select (l => string.Concat (l.stars.Select (s => s.GetComponent<Image> ().enabled ? "*" : "-"))));
		// Level 4 is one past the cleared count and so unlocked with no stars; level 5 stays
		// locked with its first child hidden.
		Assert.True (levels[3].GetComponent<Button> ().interactable);
		Assert.False (levels[4].GetComponent<Button> ().interactable);
		Assert.False (levels[4].transform.GetChild (0).gameObject.activeSelf);
		Click ("backFromLevelSelection");
		Assert.True (Find<MainMenuController> ().homeScreen.activeSelf);
		Assert.False (Find<MainMenuController> ().levelSelectionScreen.activeSelf);
	}

	[Fact]
	public void ChallengeModeSelectionSlidesInAndGoesBack ()
	{
		Open ("MainMenuScene");
		Wait (2);
		Click ("challengeBtnOnClick");
		var modes = Find<DifficultySelectionAnimationController> ();
		// The third button starts off screen at −690 and every button reaches x 0 within half a
		// second.
		Assert.Equal (-690f, modes.button3.transform.localPosition.x);
		Wait (0.5f);
		Assert.All (new[] { modes.button1, modes.button2, modes.button3 }, b => Assert.Equal (0f, b.transform.localPosition.x));
		Click ("backFromchallengeSelection");
		Assert.False (modes.gameObject.activeSelf);
		Assert.True (Find<MainMenuController> ().homeScreen.activeSelf);
	}

	[Fact]
	public void LevelsUpToTenOpenTheFirstArcherySceneAndHigherOnesTheSecond ()
	{
		// Ten levels cleared unlocks level 11, so both sides of the scene split are reachable.
		PlayerPrefs.SetInt ("LevelsCleared", 10);
		foreach (var (level, scene) in new[] { (10, "ArcherScene1"), (11, "ArcherScene2") }) {
			Open ("MainMenuScene");
			Wait (2);
			Click ("trainingBtnOnClick");
			Click ("levelBtnOnClick", level);
			Assert.Equal (scene, Scene);
			Assert.Equal ((level, false), (Globals.currentLevelNumber, Globals.isChallengeMode));
			Assert.Equal ("Level " + level, Find<TrainingLevelController> ().gameObject.name);
		}
		Assert.Contains ("analytics: Started Level 11", Output);
	}

	[Fact]
	public void ChallengeModeOneOpensTheFirstArcherySceneAndTheOthersTheSecond ()
	{
		// Mode 1 loads the first archery scene and modes 2 and 3 the second; the loaded controller
		// is named after the mode.
		foreach (var (mode, scene) in new[] { (1, "ArcherScene1"), (2, "ArcherScene2"), (3, "ArcherScene2") }) {
			Open ("MainMenuScene");
			Wait (2);
			Click ("challengeBtnOnClick");
			Click ("challengeStartOnClick", mode);
			Assert.Equal (scene, Scene);
			Assert.Equal ((mode, true), (Globals.casualModeIndex, Globals.isChallengeMode));
			Assert.Equal ("Challenge " + mode, Find<ChallengeLevelController> ().gameObject.name);
		}
	}

	[Fact]
	public void LinksOpenTheirAddresses ()
	{
		Open ("MainMenuScene");
		Wait (2);
		Click ("moreGamesOnClick");
		Click ("rateUsOnClick");
		Click ("privacyPolicyOnClick");
		// Only lines starting with "open: " are kept, in click order, and there must be exactly
		// three.
		var opened = Output.Split ('\n').Where (l => l.StartsWith ("open: ")).ToList ();
		Assert.Equal (3, opened.Count);
		Assert.StartsWith ("open: https://play.google.com/store/apps/dev", opened[0]);
		Assert.StartsWith ("open: market://search?q=", opened[1]);
		Assert.EndsWith ("privacypolicy.html", opened[2].Trim ());
	}

	[Fact]
	public void AdsShowOnlyAfterTheFirstSessionAndAnalyticsAreSent ()
	{
		Open ("MainMenuScene");
		Wait (2);
		Click ("trainingBtnOnClick");
		// The first session shows no ad; starting a level clears that flag, so the next trip to
		// the menu plays a skippable video.
		Assert.DoesNotContain ("ad:", Output);
		Click ("levelBtnOnClick", 1);
		Assert.False (Globals.isFirstSession);
		Open ("MainMenuScene");
		Wait (2);
		Click ("challengeBtnOnClick");
		Assert.Contains ("ad: skippable video", Output);
		Assert.Contains ("analytics: Started Level 1", Output);
	}

	[Fact]
	public void LeaderboardsAndTheGameServicesPanelWork ()
	{
		Open ("MainMenuScene");
		Wait (2);
		// The first scene's manager is kept so that, after the reload, the test can check that
		// sign-in updates only the current instance.
		var replaced = Find<LeaderBoardManager> ();
		Open ("MainMenuScene");
		Wait (2);
		Click ("leaderboardBtnOnClick");
		// Before any sign-in, the leaderboard call reports no scores and the player name reads
		// Disconnected.
		Assert.Contains ("services: leaderboards: no scores", Output);
		var services = Find<LeaderBoardManager> ();
		Assert.Equal ("Disconnected", services.PlayerName.text);
		Click ("ShowAchievementUI");
		Wait (0.1f);
		Assert.Contains ("services: connected as", Output);
		Assert.Equal (("Local Player", "Disconnected"), (services.PlayerName.text, replaced.PlayerName.text));
		Assert.NotNull (services.PlayerIcon.overrideSprite);
		Click ("ProfileAction");
		// Each services call is checked through its printed line: a score of 100, the achievement
		// at 100%, then none once achievements are reset.
		Assert.Contains ("services: leaderboard leaderboard_high_score: 100", Output);
		Click ("SubmitAchievement");
		Click ("ShowAchievementUI");
		Assert.Contains ("services: achievements: achievement_first_arrow 100%", Output);
		Click ("ResetAchievements");
		Click ("ShowAchievementUI");
		Assert.Contains ("services: achievements: none", Output);
		Click ("Share");
		Assert.Contains ("share:", Output);
	}
}

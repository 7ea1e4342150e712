/*
 * Drives the casual shooting mode in the Gameplay scene through button clicks and simulated time,
 * checking HUD text, board placement, scoring, the round-end tally and scene changes. Tests that
 * need a running round call startRound, which fills the gc and ui fields; boardAhead then lines
 * one active board up in front of the player so that a fire click hits it. Results are read back
 * from UI text, so each expected string is the game's exact output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CasualTests : GameTest
{
	/// <summary>
	/// Set only by startRound; the first test skips it and looks the controllers up itself.
	/// </summary>
	CasualGameController gc;
	UIController ui;

	void startRound ()
	{
		Open ("Gameplay");
		(gc, ui) = (Find<CasualGameController> (), Find<UIController> ());
		// The start button is not up at 1.9 seconds, so an earlier click would fail Click's
		// assertion.
		Wait (2.1f);
		Click ("startRound");
	}

	static BoardBehaviourController[] boards () => All<BoardBehaviourController> ().Where (b => b.gameObject.activeSelf).ToArray ();

	/// <summary>Puts one board straight ahead of the player at that depth and the others out of the way.</summary>
	static void boardAhead (float z)
	{
		// Every active board is parked off to the side at x 30, so only the chosen one is in the
		// line of fire.
		boards ().ToList ().ForEach (b => b.transform.position = new Vector3 (30, 0, 5));
		// boards() walks the hierarchy in order and moving a board changes neither that order nor
		// its activity, so index 0 is the same board as in the first call.
		boards ()[0].transform.position = new Vector3 (0, 1.5f, z);
	}

	[Fact]
	public void RoundStartsWithBoardsAndTheWeaponThenFiresReloadsAndReplacesExpiredBoards ()
	{
		Open ("Gameplay");
		ui = Find<UIController> ();
		Wait (1.9f);
		Assert.False (ui.startMenu.activeSelf);
		Wait (0.2f);
		Click ("startRound");
		Assert.True (ui.hud.activeSelf);
		Wait (0.1f);
		Assert.Equal (3, boards ().Length);
		var weapons = Find<CasualGameController> ().weapons;
		Assert.Equal ((true, false), (weapons[0].gameObject.activeSelf, weapons[1].gameObject.activeSelf));
		Assert.Equal (("8", "24"), (ui.bulletsInMagText.text, ui.totalBulletsText.text));
		// Eight shots empty the 8-round magazine; after 2.5 s the reload draws 8 from the 24
		// spare, leaving 16.
		for (int i = 0; i < 8; i++) {
			Click ("fireBtnOnClick");
		}
		Assert.Equal ("0", ui.bulletsInMagText.text);
		Wait (2.5f);
		Assert.Equal (("8", "16"), (ui.bulletsInMagText.text, ui.totalBulletsText.text));
		var placed = boards ().Select (b => b.transform.position).ToList ();
		Wait (5);
		Assert.Equal (3, boards ().Length);
		// Each second for 30 seconds the active count must equal the pool's own count.
		for (int i = 0; i < 30; i++) {
			Wait (1);
			Assert.Equal (Find<BoardPoolController> ().enabledBoardsCount, boards ().Length);
		}
		// Positions are compared exactly, so an empty intersection means every board placed after
		// the reload has since moved or been swapped.
		Assert.Empty (boards ().Select (b => b.transform.position).Intersect (placed));
	}

	[Fact]
	public void HitsScoreBaseBullseyeDistanceAndComboWithPopups ()
	{
		startRound ();
		boardAhead (20);
		Click ("fireBtnOnClick");
		// A hit at depth 20 scores 300; a second hit at depth 10 adds 250 for 550 and shows the
		// combo.
		Assert.Equal (("300", "+ 300"), (ui.scoreText.text, ui.bonusOnShot.text));
		Wait (0.3f);
		Assert.True (ui.bullzEyeText.gameObject.activeSelf && ui.distanceText.gameObject.activeSelf);
		boardAhead (10);
		Click ("fireBtnOnClick");
		Assert.Equal ("550", ui.scoreText.text);
		Wait (0.5f);
		Assert.Equal ("Combo 1X", ui.comboText.text);
		Wait (2);
		Assert.False (ui.bonusOnShot.gameObject.activeSelf);
		// The score stays at 550 yet a round is still spent: 8 minus 3 shots leaves 5.
		Click ("fireBtnOnClick");
		Assert.Equal ("550", ui.scoreText.text);
		Assert.Equal ("5", ui.bulletsInMagText.text);
	}

	[Fact]
	public void BonusesFollowTheirThresholdsAndAccuracyPaysInSteps ()
	{
		startRound ();
		// Each pair straddles a boundary, 0.0999 against 0.1 in the first argument and 15 against
		// 15.01 in the second; the totals go 200, 450, then 550 after a 1.1 s pause.
		gc.boardshot (0.0999f, 15);
		Assert.Equal ("200", ui.scoreText.text);
		gc.boardshot (0.1f, 15.01f);
		Assert.Equal ("450", ui.scoreText.text);
		Wait (1.1f);
		gc.boardshot (0.5f, 10);
		Assert.Equal ("550", ui.scoreText.text);
		// Bands read from the pairs: 90 and up pays 1000, 80 to 89 pays 700, 70 to 79 pays 300, 50
		// to 69 pays 100, below 50 nothing.
		foreach (var (accuracy, bonus) in new[] { (90, 1000), (89, 700), (80, 700), (79, 300), (70, 300), (69, 100), (50, 100), (49, 0) }) {
			gc.StartCoroutine (ui.showScoreScreen (0, 0, 0, 0, accuracy));
			Wait (1.1f);
			Assert.Equal (bonus.ToString (), ui.accuracyMultiplyer.text);
		}
	}

	[Fact]
	public void RoundEndsOnTheTimerWithTheTallyTheBestAndTheMenus ()
	{
		startRound ();
		boardAhead (20);
		Click ("fireBtnOnClick");
		Click ("pauseBtnOnClick");
		// Pausing freezes time at scale 0 and shows an interstitial ad; resuming restores scale 1.
		Assert.Equal ((0f, true), (Time.timeScale, ui.pauseMenuParent.activeSelf));
		Assert.Contains ("ad: interstitial", Output);
		Click ("resumeGameOnClick");
		Assert.Equal ((1f, false), (Time.timeScale, ui.pauseMenuParent.activeSelf));
		// WaitFor carries on from the current frame, so the timer must show these readings in this
		// order.
		foreach (var time in new[] { "00:12", "00:10", "00:07" }) {
			WaitFor (() => ui.timeCounter.text == time);
		}
		WaitFor (() => ui.buttonsParents.activeSelf);
		Assert.False (ui.hud.activeSelf);
		// One shot and one hit give 100%, worth 1000, so the total is 300 + 1000 = 1300, and 300
		// becomes the saved best.
		Assert.Equal (("100%", "1000", "1300"), (ui.accuracyVal.text, ui.accuracyMultiplyer.text, ui.totalScoreValText.text));
		Assert.Equal (300, PlayerPrefs.GetInt ("TopCasualScore", 0));
		Assert.Contains ("services: submitted 300 to YOUR_LEADERBOARD_ID", Output);
		Click ("leaderboardBtnOnClick");
		Assert.Contains ("services: leaderboard YOUR_LEADERBOARD_ID: 300", Output);
		Click ("restartOnClick");
		Assert.Equal ("Gameplay", Scene);
		// Restart reloads the scene, so the controller is a new instance and startRound must look
		// it up again.
		Assert.NotSame (gc, Find<CasualGameController> ());
		startRound ();
		Click ("pauseBtnOnClick");
		Click ("ExitGameOnClick");
		Assert.Equal ("MainMenuScene", Scene);
		startRound ();
		WaitFor (() => ui.buttonsParents.activeSelf);
		Click ("returnToMainMenuOnClick");
		Assert.Equal ("MainMenuScene", Scene);
	}
}

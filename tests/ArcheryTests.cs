/*
 * Drives the archery game through its scenes as a player would, and checks the intro, the HUD,
 * aiming and drawing, ring scores, stars and saved progress, pausing, the timed challenge and the
 * moving scenery. Each test opens a level, sends clicks by handler name, press and release frames
 * and drags, and lets game time pass with Wait or WaitFor. It then reads controller fields, UI
 * texts, Time.timeScale, PlayerPrefs and the printed ad and leaderboard lines. PlayerPrefs carry
 * over between levels opened within one test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArcheryTests : GameTest
{
	[Fact]
	public void LevelIntroBuildsTheLevelGlidesTheStartCameraAndShowsTheDetails ()
	{
		Globals.currentLevelNumber = 1;
		Open ("ArcherScene1");
		var gc = Find<TrainingGameController> ();
		Assert.Equal ("Level 1", gc.level.gameObject.name);
		Wait (1.1f);
		Transform cam = gc.startCam.transform;
		Vector3 target = gc.startCam.GetComponent<StartCamAnimationController> ().targetPos;
		Assert.True (gc.startCam.activeSelf);
		// The distance is taken 1.1 seconds into the intro; one second later the camera must have
		// covered at least half of it without coming within 0.1.
		float start = Vector3.Distance (cam.position, target);
		Wait (1);
		Assert.InRange (Vector3.Distance (cam.position, target), 0.1f, start / 2);
		Wait (1.5f);
		Assert.False (gc.startCam.activeSelf);
		Assert.True (gc.ui.levelDetails.activeSelf);
		Assert.Equal (new[] { "Level 1", "5 Arrows to achieve target", "21", "29", "37" },
			new[] { gc.ui.levelNumberTxt, gc.ui.numberOfArrowsText, gc.ui.target1, gc.ui.target2, gc.ui.target3 }.Select (t => t.text));
	}

	[Fact]
	public void LevelStartFadesInTheHudAndShowsTheWindHint ()
	{
		var gc = Archery (2);
		Click ("startLevelOnClick");
		Assert.True (gc.screenFader.activeSelf);
		Assert.True (gc.screenFader.GetComponent<Image> ().color.a > 0.9f);
		Assert.Equal (("5/5", "0/38", 0f), (gc.ui.arrowsText.text, gc.ui.scoreText.text, gc.ui.missionBar.fillAmount));
		// The star markers sit along a 200-unit bar from x = -165, in proportion to their target
		// over the top one: level 2's 22 and 30 out of 38 give about -49.21 and -7.11.
		Assert.Equal (-165f + 200f * 22 / 38, gc.ui.hudStars[0].transform.localPosition.x, 3);
		Assert.Equal (-165f + 200f * 30 / 38, gc.ui.hudStars[1].transform.localPosition.x, 3);
		Wait (1.1f);
		Assert.False (gc.screenFader.activeSelf);
		Assert.True (gc.input.enabled);
		Assert.True (gc.ui.WindParent.activeSelf);
		Assert.Equal (gc.level.windInfo[0].ToString (), gc.ui.windValText.text);
	}

	[Fact]
	public void DragAimsALongDrawLoosesInSlowMotionAndPlayResumesWithTheNextWind ()
	{
		var gc = Archery (4);
		Click ("startLevelOnClick");
		Wait (1);
		var arrow = Find<ArrowController> ();
		// Dragging right must turn the aim right; the 0.3-second press that follows is too short a
		// draw, so the arrow stays hidden and drawing is allowed again.
		Scenes.Drag (10, 0, 0.5f);
		Assert.True (gc.input.transform.forward.x > 0.05f);
		Engine.Frame (Scenes.frame, press: true);
		Wait (0.3f);
		Engine.Frame (Scenes.frame, release: true);
		Wait (0.5f);
		Assert.False (arrow.gameObject.activeSelf);
		Assert.True (gc.input.canDraw);
		Assert.False (gc.input.input.fireHold);
		// A one-second draw looses the arrow: it shows, the board camera takes over and time runs
		// below 1%; eight seconds later play resumes at full speed with the level's second wind.
		Engine.Frame (Scenes.frame, press: true);
		Wait (1);
		Engine.Frame (Scenes.frame, release: true);
		Wait (0.2f);
		Assert.True (arrow.gameObject.activeSelf);
		Assert.True (gc.input.boardCam.gameObject.activeSelf);
		Assert.True (Time.timeScale < 0.01f);
		Wait (8);
		Assert.Equal (1f, Time.timeScale);
		Assert.False (gc.input.boardCam.gameObject.activeSelf);
		Assert.True (gc.input.canDraw);
		Assert.Equal (gc.level.windInfo[1], gc.currentWindIntensity);
		Assert.True (gc.level.board.canMove);
	}

	[Fact]
	public void AnUnaimedArrowHitsTheCentreForTenAndUpdatesTheHud ()
	{
		var gc = Archery (1);
		Click ("startLevelOnClick");
		Wait (1);
		Engine.Frame (Scenes.frame, press: true);
		Wait (1);
		Engine.Frame (Scenes.frame, release: true);
		WaitFor (() => gc.ui.hitTextParent.activeSelf);
		Assert.Equal ("10", gc.ui.hitScore.text);
		Assert.True (gc.ui.hitTextParent.transform.GetChild (1).gameObject.activeSelf);
		Wait (6);
		Assert.Equal (("10/37", "1/5"), (gc.ui.scoreText.text, gc.ui.arrowsText.text));
		Assert.Equal (10f / 37, gc.ui.missionBar.fillAmount, 3);
		Assert.True (gc.perfectSound.isPlaying);
	}

	[Fact]
	public void RingsScoreByDistanceAndMissesCostTheAccuracyBonus ()
	{
		var gc = Archery (1, mode: 1);
		Click ("startLevelOnClick");
		int total = 0;
		// Neighbouring rows pin the ring edges: 0.1304 still scores 10 while 0.1305 scores 9, and
		// 1.05 scores 3 while 1.06 misses; the rows add up to 61.
		foreach (var (distance, ring) in new[] { (0.1304f, 10), (0.1305f, 9), (0.2608f, 9), (0.3913f, 8), (0.5225f, 7),
			(0.6529f, 6), (0.774f, 5), (0.9154f, 4), (1.05f, 3), (1.06f, 0), (2f, 0), (3f, 0) }) {
			gc.boardHit (distance);
			total += ring;
			Assert.Equal (total.ToString (), gc.ui.totalScoreChallengeHUD.text);
		}
		Wait (61);
		// The tally shows the 61 ring points, a bullseye score of 5 and an accuracy score of 0
		// after three misses; 66 is saved and submitted.
		Assert.Equal ((total.ToString (), "5", "0"), (gc.ui.boardHitsScoreText.text, gc.ui.bullzEyeScoreText.text, gc.ui.accuracyeScoreText.text));
		Assert.Equal (total + 5, PlayerPrefs.GetInt ("TopScoreChallengeMode1", 0));
		Assert.Contains ("services: submitted " + (total + 5) + " to LEADERBOARD_ID_1", Output);
	}

	[Fact]
	public void FourPerfectArrowsClearTheLevelWithThreeStarsAtOnce ()
	{
		var gc = Archery (1);
		Click ("startLevelOnClick");
		Wait (1);
		for (int i = 0; i < 3; i++) {
			Shoot ();
		}
		// Three shots do not clear level 1; the fourth clears it with an arrow unused, turns input
		// off and lights the third star.
		Assert.False (gc.ui.levelClearParent.activeSelf);
		Shoot ();
		Wait (1);
		Assert.True (gc.ui.levelClearParent.activeSelf);
		Assert.False (gc.input.enabled);
		Assert.True (gc.ui.levelClearParent.GetComponent<LevelClearAnimationController> ().starsParent.transform.GetChild (2).gameObject.activeSelf);
		Assert.Equal ((1, 3), (PlayerPrefs.GetInt ("LevelsCleared", 0), PlayerPrefs.GetInt ("StarsLevel1", 0)));
		Assert.Contains ("ad:", Output);
	}

	[Fact]
	public void LevelEndJudgesStarsAfterTheLastArrowUnlessTargetThreeCameFirst ()
	{
		// Each row lists arrow distances and expected stars: 0, 0 and 0.2 give 10 + 10 + 9 = 29,
		// exactly the second target; four centre hits reach 40 before the fifth arrow. Rows rise
		// in stars because saved values carry from row to row.
		foreach (var (distances, stars) in new[] { (new[] { 0.7f, 0.7f, 0.7f, 0.7f, 2f }, 0), (new[] { 0.7f, 0.7f, 0.7f, 0.7f, 1f }, 1),
			(new[] { 0f, 0f, 0.2f, 2f, 2f }, 2), (new[] { 0f, 0f, 0f, 0f }, 3) }) {
			var gc = Archery (1);
			Click ("startLevelOnClick");
			distances.ToList ().ForEach (gc.boardHit);
			Wait (2);
			Assert.Equal (stars == 0, gc.ui.levelFailedParent.activeSelf);
			Assert.Equal (stars > 0, gc.ui.levelClearParent.activeSelf);
			Assert.Equal (stars, PlayerPrefs.GetInt ("StarsLevel1", 0));
			Assert.Equal (stars > 0 ? 1 : 0, PlayerPrefs.GetInt ("LevelsCleared", 0));
		}
		// With five levels cleared and three stars saved by the last row, a weaker replay leaves
		// both values unchanged.
		PlayerPrefs.SetInt ("LevelsCleared", 5);
		var replay = Archery (1);
		Click ("startLevelOnClick");
		new[] { 0f, 0f, 0f, 0.7f, 2f }.ToList ().ForEach (replay.boardHit);
		Wait (2);
		Assert.Equal ((5, 3), (PlayerPrefs.GetInt ("LevelsCleared", 0), PlayerPrefs.GetInt ("StarsLevel1", 0)));
	}

	[Fact]
	public void PauseResumeRestartAndHome ()
	{
		var gc = Archery (1);
		Click ("startLevelOnClick");
		Click ("pausebtnOnClick");
		Assert.Equal ((0f, true), (Time.timeScale, gc.ui.pauseMenu.activeSelf));
		Click ("resumeOnClick");
		Assert.Equal ((1f, false), (Time.timeScale, gc.ui.pauseMenu.activeSelf));
		Click ("pausebtnOnClick");
		Click ("restartOnClick");
		Assert.Equal (("ArcherScene1", 1f), (Scene, Time.timeScale));
		Assert.NotSame (gc, Find<TrainingGameController> ());
		// 3.6 seconds is the intro the first test waits through (1.1 + 1 + 1.5) before the details
		// show.
		Wait (3.6f);
		Click ("startLevelOnClick");
		Click ("pausebtnOnClick");
		Click ("returnHomeOnClick");
		Assert.Equal ("MainMenuScene", Scene);
	}

	[Fact]
	public void ChallengeRunsItsTimerWindAndBoardThenTalliesAndKeepsTheBest ()
	{
		// The saved best of 999 must outlast the run's lower score and is what gets submitted.
		PlayerPrefs.SetInt ("TopScoreChallengeMode2", 999);
		var gc = Archery (1, mode: 2);
		Assert.True (gc.ui.challengeDetailsObj.activeSelf);
		Click ("startLevelOnClick");
		Wait (1);
		ChallengeLevelController level = gc.challengeLevel;
		Assert.Equal ("00:58", gc.ui.timerText.text);
		Assert.InRange (gc.currentWindIntensity, level.minWind, level.maxWind);
		Assert.True (gc.ui.WindParent.activeSelf);
		float depth = level.board.transform.position.z;
		Shoot ();
		Assert.NotEqual ("", gc.ui.totalScoreChallengeHUD.text);
		Assert.NotEqual (depth, level.board.transform.position.z);
		// A shot sends the board to a new depth within the level's z range, moving along exactly
		// one of its two directions.
		Assert.True (level.board.canMove && level.board.canMoveSideways != level.board.canMoveUpwards);
		Assert.InRange (level.board.transform.position.z, level.zMin, level.zMax);
		foreach (var time in new[] { "00:12", "00:10", "00:07" }) {
			WaitFor (() => gc.ui.timerText.text == time);
		}
		WaitFor (() => gc.ui.timeupBtnsParent.activeSelf);
		Assert.Equal (999, PlayerPrefs.GetInt ("TopScoreChallengeMode2", 0));
		Assert.Contains ("services: submitted 999 to LEADERBOARD_ID_2", Output);
		Click ("leaderboardBtnOnClick");
		Assert.Contains ("services: leaderboard LEADERBOARD_ID_2: 999", Output);
	}

	[Fact]
	public void SceneryLooksTurnsRotatesAndScrolls ()
	{
		Archery (1);
		Transform player = Find<MobleInputController> ().transform, flag = Find<LookAtBehaviour> ().transform, tree = Find<LookAtCameraBehaviour> ().transform;
		Assert.True (Vector3.Distance (flag.forward, (player.position - flag.position).normalized) < 0.001f);
		Vector3 toCamera = player.position - tree.position;
		toCamera.y = 0;
		Assert.True (Vector3.Distance (tree.forward, toCamera.normalized) < 0.001f);
		Transform windmill = Find<RotateBehaviour> ().transform;
		Quaternion before = windmill.rotation;
		float offset = Find<Renderer> ().materials[0].GetTextureOffset ("_MainTex").x;
		Wait (1);
		// Read in the windmill's own frame, one second maps its right axis to (0.7071, 0.7071, 0),
		// a 45-degree turn about its forward axis; the texture scrolls 0.1 along x meanwhile.
		Assert.True (Vector3.Distance (Quaternion.Inverse (before) * windmill.rotation * Vector3.right, new Vector3 (0.7071f, 0.7071f, 0)) < 0.01f);
		Assert.Equal (offset + 0.1f, Find<Renderer> ().materials[0].GetTextureOffset ("_MainTex").x, 3);
	}
}

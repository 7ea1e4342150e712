/*
 * Drives the training scene's interface: a level intro panel, an in-game HUD with arrow count,
 * score and a star-threshold bar, a wind display, hit popups, and the level-end or challenge
 * time-up screens. Casual or challenge flow is chosen by Globals.isChallengeMode, and level
 * numbers come from gc.level, so gc must be assigned with its level loaded before
 * showLevelDetails, showHUD or any score update runs. Most methods are coroutines that the caller
 * must start with StartCoroutine, and their WaitForSeconds delays order the tweened reveals. Level
 * progress and challenge best scores persist through PlayerPrefs, and challenge results go to one
 * of three leaderboards chosen by Globals.casualModeIndex.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SA.Common.Pattern;

public class TrainingUIController : MonoBehaviour {
	public GameObject HUD, levelDetails, WindParent;
	public Text arrowsText, scoreText, levelNumberTxt, numberOfArrowsText, timeOfLevelText, target1, target2, target3;
	public TrainingGameController gc;
	public GameObject hitTextParent;
	public Text hitScore;
	public GameObject levelFailedParent, levelClearParent;
	/// <summary>
	/// Three star images: setStarPositions places the first two along the bar, and
	/// updateScoreAfterShot turns each one white once the score reaches its target.
	/// </summary>
	public Image[] hudStars;

	//star mission bar properties
	public Image missionBar;

	public GameObject loadingScreen;
	public Text windValText;
	public RectTransform windArrow;
	public GameObject pauseMenu;

	//Challenge mode UI
	public GameObject challengeDetailsObj, challegeModeHUD;
	public Text timerText;
	public Text totalScoreChallengeHUD;
	public GameObject challengeTimeUpParent;

	public GameObject totalScoreParent, boardHitParent, bullzEyeParent,accuracyParent,timeUpHeadingParent;
	public Text totalScoreText,boardHitsScoreText,bullzEyeScoreText,accuracyeScoreText;
	public GameObject timeupBtnsParent;

	public AudioClip rowAppearSound;

	/// <summary>
	/// sets up level details for casual mode
	/// or challenge mode
	/// </summary>
	public void showLevelDetails(){
		if (!Globals.isChallengeMode) {
			levelNumberTxt.text = "Level " + Globals.currentLevelNumber;
			numberOfArrowsText.text = gc.level.numberOfArrows.ToString ()+" Arrows to achieve target";
			timeOfLevelText.text = gc.level.timeToComplete.ToString ();
			target1.text = gc.level.targte1.ToString ();
			target2.text = gc.level.target2.ToString ();
			target3.text = gc.level.target3.ToString ();
			// Starting from zero scale lets the tween pop the panel in, with easeOutBack giving a
			// slight overshoot.
			levelDetails.transform.localScale = Vector3.zero;
			levelDetails.SetActive (true);
			LeanTween.scale (levelDetails, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBack);
		} else {
			
			challengeDetailsObj.transform.localScale = Vector3.zero;
			challengeDetailsObj.SetActive (true);
			LeanTween.scale (challengeDetailsObj, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBack);
		}
	}

	/// <summary>
	/// Resets the HUD for a fresh level, with the full arrow count, an empty bar, a score of 0 out
	/// of target3 and the stars placed, before the HUD is shown.
	/// </summary>
	public IEnumerator showHUD(){
		levelDetails.SetActive (false);
		arrowsText.text = gc.level.numberOfArrows + "/" + gc.level.numberOfArrows;
		missionBar.fillAmount = 0;
		scoreText.text = "0/" + gc.level.target3;
		setStarPositions ();
		HUD.SetActive (true);
		yield return null;
	}

	/// <summary>
	/// /This is used to show Challeneg HUD instead of normal HUD
	/// in challenge mode
	/// </summary>
	public void showChallengeModeHUD(){
		challengeDetailsObj.SetActive (false);
		challegeModeHUD.SetActive (true);
	}

	/// <summary>
	/// Updates the score in challenge mode
	/// </summary>
	public void updatechallengeScore(int val){
		totalScoreChallengeHUD.text = val.ToString ();
	}

	/// <summary>
	/// updates the challenge timer with convention of
	/// 00:10
	/// 00:00
	/// </summary>
	public void updateChallengeTimer(int val){
		// Pads single digits, so 7 shows as 00:07 and 10 as 00:10; the minutes part is always 00.
		if (val >= 10) {
			timerText.text = "00:" + val.ToString ();
		} else {
			timerText.text = "00:0" + val.ToString ();
		}
	}

	public IEnumerator showHitScore(int val){
		yield return new WaitForSeconds (0.5f);
		hitTextParent.transform.localScale = Vector3.zero;
		// Expects hitTextParent to have at least two children; the one at index 1 is shown only
		// for a hit worth exactly 10.
		Transform detailText = hitTextParent.transform.GetChild (1);
		if (val == 10) {
			detailText.gameObject.SetActive (true);
		} else {
			detailText.gameObject.SetActive (false);
		}
		hitScore.text = val.ToString ();
		hitTextParent.SetActive (true);
		// Pops up to 1.3 scale and stays for 1.5 seconds before hiding, so the popup lasts about
		// two seconds from the call.
		LeanTween.scale (hitTextParent, Vector3.one * 1.3f, 0.3f).setEase (LeanTweenType.easeOutBack);
		yield return new WaitForSeconds (1.5f);
		hitTextParent.gameObject.SetActive (false);
	}

	/// <summary>
	/// Places the first two stars along the bar in proportion to their target over target3; e.g.
	/// targte1 10, target2 30 and target3 40 give x = -165 + 200 * 0.25 = -115 and -165 + 200 *
	/// 0.75 = -15.
	/// </summary>
	private void setStarPositions(){
		//star mission bar
		float target1Position = -165f + 200f * ((float)gc.level.targte1 / (float)gc.level.target3);
		hudStars [0].transform.localPosition = new Vector3 (target1Position, 22, 0);

		target1Position = -165f + 200f * ((float)gc.level.target2 / (float)gc.level.target3);
		hudStars [1].transform.localPosition = new Vector3 (target1Position, 22, 0);
	}

	/// <summary>
	/// Used to update bar fill amount score and arrows remaining 
	/// </summary>
	public IEnumerator updateScoreAfterShot(int totalScore,int arrowsShot){
		// Uses the same half-second delay as showHitScore before any numbers change.
		yield return new WaitForSeconds (0.5f);
		scoreText.text = totalScore + "/" + gc.level.target3;
		arrowsText.text = arrowsShot + "/" + gc.level.numberOfArrows;
		// The bar fraction is score over target3, so 30 of 40 fills the bar to 0.75.
		StartCoroutine (increaseBarVal ((float)totalScore / (float)gc.level.target3));
		// Each star lights independently once its threshold is reached, and nothing here turns a
		// star back off.
		if (totalScore >= gc.level.targte1) {
			hudStars [0].color = Color.white;
		}
		if (totalScore >= gc.level.target2) {
			hudStars [1].color = Color.white;
		}
		if (totalScore >= gc.level.target3) {
			hudStars [2].color = Color.white;
		}
		yield return null;
	}

	/// <summary>
	/// Star mission bar increase animation
	/// </summary>
	private IEnumerator increaseBarVal(float target){
		// Moves at most 1.0 of fill per second, so going from 0 to 0.75 takes about 0.75 seconds;
		// the loop ends when MoveTowards lands exactly on the target.
		while (missionBar.fillAmount != target) {
			missionBar.fillAmount = Mathf.MoveTowards (missionBar.fillAmount, target ,1f * Time.deltaTime);
			yield return null;
		}
	}

	public IEnumerator showlevelClear(int starsEarned){
		IntegrationManager.Instance.UpdateAnalytics ("Cleared Level " + Globals.currentLevelNumber);
		// Saves the furthest level cleared and the best star count per level before the delay, so
		// leaving the scene early still keeps the progress and a replay never lowers it.
		PlayerPrefs.SetInt ("LevelsCleared", Mathf.Max (PlayerPrefs.GetInt ("LevelsCleared", 0), Globals.currentLevelNumber));
		PlayerPrefs.SetInt ("StarsLevel" + Globals.currentLevelNumber, Mathf.Max (PlayerPrefs.GetInt ("StarsLevel" + Globals.currentLevelNumber, 0), starsEarned));
		yield return new WaitForSeconds (1.5f);
		// starsEarned is set before SetActive, so the component already holds it when the panel
		// turns on.
		levelClearParent.GetComponent<LevelClearAnimationController> ().starsEarned = starsEarned;
		levelClearParent.SetActive (true);
		// Invoke finds the method by its name string, so renaming showMixedAd stops it from
		// running; the ad comes three seconds after the panel opens.
		Invoke ("showMixedAd", 3f);
		yield return null;
	}

	private void showMixedAd(){
		// With int bounds Random.Range excludes 2, so each of the two ad calls is picked with even
		// odds.
		if (Random.Range (0, 2) == 0) {
			IntegrationManager.Instance.ShowHeyzApp_SkipableVideo_Or_Interstitial ();
		} else {
			IntegrationManager.Instance.ShowUnity_SkipableVideo ();
		}
	}

	public IEnumerator showlevelFailed(){
		yield return new WaitForSeconds (1.5f);
		levelFailedParent.SetActive (true);
		yield return null;
	}

	public void showLoadingScreen(){
		loadingScreen.SetActive (true);
	}

	/// <summary>
	/// Shows the wind info in casula mode
	/// and moves it aside after some time
	/// </summary>
	public IEnumerator showArrowWindInfo(float val){
		Debug.Log ("wind Info / " + val+" / "+gc.directionVector);
		Quaternion rot = Quaternion.identity;
		Vector3 angles = Vector3.zero;
		// The arrow angle is directionVector.y times 100 degrees, mirrored across 180 when x is
		// -1; e.g. y 0.3 gives 30 degrees, or 150 for the mirrored case.
		if(gc.directionVector.x == -1){
			angles.z = 180-(gc.directionVector.y*100);
		}else{
			angles.z = (gc.directionVector.y * 100);
		}
			
		rot.eulerAngles = angles;
		windArrow.localRotation = rot;
		windValText.text = val.ToString ();
		// Pops in from scale 2 to 1.6, holds half a second, then shrinks to 1 while sliding to a
		// fixed spot; hidewindParent undoes the slide.
		WindParent.transform.localScale = new Vector3 (2, 2, 2);
		WindParent.SetActive (true);
		LeanTween.scale (WindParent, new Vector3 (1.6f, 1.6f, 1.6f), 0.2f).setEase (LeanTweenType.linear);
		yield return new WaitForSeconds (0.5f);
		LeanTween.scale (WindParent, new Vector3 (1f, 1f, 1f), 0.4f).setEase (LeanTweenType.linear);
		LeanTween.moveLocal (WindParent,new Vector3(250,430,0) ,0.4f).setEase (LeanTweenType.linear);
		yield return null;
	}

	/// <summary>
	/// Hides the wind parent
	/// and resets its position
	/// in casual mode
	/// </summary>
	public void hidewindParent(){
		// Resetting the position is needed because the next showArrowWindInfo pops the panel in
		// wherever it sits and slides it from there.
		WindParent.transform.localPosition = Vector3.zero;
		WindParent.SetActive (false);
	}

	public void showPauseMenu(){
		pauseMenu.SetActive (true);
	}

	public void hidePauseMenu(){
		pauseMenu.SetActive (false);
	}

	/// <summary>
	/// The combined score is saved and submitted before any animation, so leaving the scene
	/// mid-reveal still records it.
	/// </summary>
	public IEnumerator showChallengeTimeup(int boardHitScore,int bullzEyeScore,int accuracy){
		setupLeaderboardScore (boardHitScore + bullzEyeScore + accuracy);
		int totalScore = 0;
		boardHitsScoreText.text = boardHitScore.ToString ();
		bullzEyeScoreText.text = bullzEyeScore.ToString ();
		accuracyeScoreText.text = accuracy.ToString ();
		challengeTimeUpParent.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		timeUpHeadingParent.transform.localScale = Vector3.one * 2;
		timeUpHeadingParent.transform.localPosition = Vector3.zero;
		timeUpHeadingParent.SetActive (true);
		LeanTween.scale (timeUpHeadingParent, Vector3.one, 0.1f).setEase (LeanTweenType.linear);
		yield return new WaitForSeconds (0.5f);
		LeanTween.moveLocal (timeUpHeadingParent, new Vector3 (0, 450, 0), 0.3f).setEase (LeanTweenType.easeOutBack);
		yield return new WaitForSeconds (0.5f);
		totalScoreParent.transform.localScale = Vector3.zero;
		totalScoreParent.SetActive (true);
		LeanTween.scale (totalScoreParent, Vector3.one, 0.2f).setEase (LeanTweenType.easeOutBack);
		AudioSource.PlayClipAtPoint (rowAppearSound, Vector3.zero);
		yield return new WaitForSeconds (0.3f);

		boardHitParent.transform.localScale = Vector3.zero;
		boardHitParent.SetActive (true);
		LeanTween.scale (boardHitParent, Vector3.one, 0.2f).setEase (LeanTweenType.easeOutBack);
		// totalScore rises row by row and ends equal to the sum already passed to
		// setupLeaderboardScore.
		totalScore += boardHitScore;
		totalScoreText.text = totalScore.ToString ();
		AudioSource.PlayClipAtPoint (rowAppearSound, Vector3.zero);
		yield return new WaitForSeconds (0.3f);

		bullzEyeParent.transform.localScale = Vector3.zero;
		bullzEyeParent.SetActive (true);
		LeanTween.scale (bullzEyeParent, Vector3.one, 0.2f).setEase (LeanTweenType.easeOutBack);
		totalScore += bullzEyeScore;
		totalScoreText.text = totalScore.ToString ();
		AudioSource.PlayClipAtPoint (rowAppearSound, Vector3.zero);
		yield return new WaitForSeconds (0.3f);

		accuracyParent.transform.localScale = Vector3.zero;
		accuracyParent.SetActive (true);
		LeanTween.scale (accuracyParent, Vector3.one, 0.2f).setEase (LeanTweenType.easeOutBack);
		totalScore += accuracy;
		totalScoreText.text = totalScore.ToString ();
		AudioSource.PlayClipAtPoint (rowAppearSound, Vector3.zero);
		yield return new WaitForSeconds (0.3f);

		timeupBtnsParent.transform.localScale = Vector3.zero;
		timeupBtnsParent.SetActive (true);
		LeanTween.scale (timeupBtnsParent, Vector3.one, 0.2f).setEase (LeanTweenType.easeOutBack);

		yield return null;
	}

	/// <summary>
	/// Saves the top score locally and submits it to the leaderboard
	/// </summary>
	void setupLeaderboardScore(int totalFinalScore){
		// The best score is kept per casualModeIndex, and the stored best rather than this run's
		// score is submitted, so a lower run sends the old best again.
		int TopScore = PlayerPrefs.GetInt ("TopScoreChallengeMode" + Globals.casualModeIndex, 0);
		if (totalFinalScore > TopScore) {
			TopScore = totalFinalScore;
			PlayerPrefs.SetInt ("TopScoreChallengeMode" + Globals.casualModeIndex, totalFinalScore);
		}
		// An index other than 1, 2 or 3 still saves the best locally but submits nothing.
		if (Globals.casualModeIndex == 1) {
			Singleton<UM_GameServiceManager>.Instance.SubmitScore ("LEADERBOARD_ID_1", (long)TopScore);
		} else if (Globals.casualModeIndex == 2) {
			Singleton<UM_GameServiceManager>.Instance.SubmitScore ("LEADERBOARD_ID_2", (long)TopScore);
		} else if (Globals.casualModeIndex == 3) {
			Singleton<UM_GameServiceManager>.Instance.SubmitScore ("LEADERBOARD_ID_3", (long)TopScore);
		}
	}

	/// <summary>
	/// Opens the board that matches the index used in setupLeaderboardScore.
	/// </summary>
	public void leaderboardBtnOnClick(){
		if (Globals.casualModeIndex == 1) {
			Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardUI ("LEADERBOARD_ID_1");
		} else if (Globals.casualModeIndex == 2) {
			Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardUI ("LEADERBOARD_ID_2");
		} else if (Globals.casualModeIndex == 3) {
			Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardUI ("LEADERBOARD_ID_3");
		}
	}
}

/*
 * Runs the shooting mode's interface: a delayed start menu, a HUD with time, ammo and score, bonus
 * and deduction popups, flash texts for combos, bullseyes and distant shots, a pause menu, and an
 * animated end-of-round score screen. The score screen both shows and computes the round total:
 * each board hit, bullseye and distant shot earns 100, each combo 50, and accuracy a banded bonus
 * from scoreOnAccuracy. The coroutine methods must be started by the caller with StartCoroutine,
 * and their delays order the reveals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour {
	public Text bonusOnShot, bonusDeductionText;
	public GameObject startMenu, hud;
	public Text timeCounter;
	public Text bulletsInMagText, totalBulletsText;
	public Text scoreText;
	public Text comboText;
	public Text distanceText;
	public Text bullzEyeText;
	public GameObject scoreScreen;
	public GameObject headingScore, totalScoreRow, boardHitsRow, bullseyeRow, distantShotsRow, combosRow, accuracyRow;
	public Text totalScoreValText, boardsHitValText, bullsEyeVal, distantShotsVal, combosVal, accuracyVal;
	public GameObject buttonsParents;
	public Text boardsMultiplyer, bullsEyeMultiplyer, distantShotsMultiplyer, combosMultiplyer, accuracyMultiplyer;

	public GameObject pauseMenuParent;
	public AudioSource buttonSound;

	public IEnumerator showStartScreen(){
		yield return new WaitForSeconds (2f);
		startMenu.SetActive (true);
		yield return null;
	}

	public void showBonusOnshot(int val){
		// Turning the text off and on again restarts any component that acts in OnEnable, so a
		// repeated bonus replays its effect even while the text is already showing.
		bonusOnShot.gameObject.SetActive (false);
		bonusOnShot.text = "+ " + val;
		bonusOnShot.gameObject.SetActive (true);
	}

	public void showBonusDeduction(int val){
		bonusDeductionText.gameObject.SetActive (false);
		bonusDeductionText.text = "- " + val;
		bonusDeductionText.gameObject.SetActive (true);
	}

	public void showHUD(){
		startMenu.SetActive (false);
		hud.SetActive (true);
	}

	/// <summary>
	/// Updates the time counter in hud 
	/// </summary>
	public void updateTimeCounter(int val){
		string timeString = val.ToString ();
		// Pads to two digits, so 5 shows as 00:05 and 42 as 00:42.
		if (val < 10) {
			timeString = "0" + timeString;
		}
		timeCounter.text = "00:" + timeString;
	}

	/// <summary>
	/// Updates the ammo info.
	/// </summary>
	public void updateAmmoInfo(int bulletsInMag,int totalBullets){
		bulletsInMagText.text = bulletsInMag.ToString();
		totalBulletsText.text = totalBullets.ToString ();
	}


	/// <summary>
	/// Updates the score info.
	/// </summary>
	public void updateScoreInfo(int score){
		scoreText.text = score.ToString ();
	}

	public IEnumerator showComboText(int comboCount,float wait){
		// Hides the text at once and reshows it after wait seconds, which restarts any on-enable
		// effect; showBullzEyeText and showDistanceShotText work the same way.
		comboText.gameObject.SetActive (false);
		yield return new WaitForSeconds (wait);
		comboText.text = "Combo " + comboCount + "X";
		comboText.gameObject.SetActive (true);
	}

	public IEnumerator showBullzEyeText(float wait){
		bullzEyeText.gameObject.SetActive (false);
		yield return new WaitForSeconds (wait);
		bullzEyeText.gameObject.SetActive (true);	
	}

	public IEnumerator showDistanceShotText(float wait){
		distanceText.gameObject.SetActive (false);
		yield return new WaitForSeconds (wait);
		distanceText.gameObject.SetActive (true);
	}

	/// <summary>
	/// Shows the score screen.
	/// </summary>
	public IEnumerator showScoreScreen(int boardsHit,int bullsEye,int distantShots,int combos,int accuracy){
		// E.g. 5 boards, 2 bullseyes, 1 distant shot, 3 combos and 85% accuracy give 500 + 200 +
		// 100 + 150 + 700 = 1650, revealed one row at a time.
		scoreScreen.SetActive (true);
		hud.SetActive (false);
		int totalScore = 0;
		 yield return new WaitForSeconds (1f);
		// accuracy is taken as a whole percent; it is shown with a % sign, and its bonus is worked
		// out here.
		int percentageScore = scoreOnAccuracy (accuracy);
		boardsHitValText.text = boardsHit.ToString();
		boardsMultiplyer.text = (100 * boardsHit).ToString ();
		bullsEyeVal.text = bullsEye.ToString();
		bullsEyeMultiplyer.text = (100 * bullsEye).ToString ();
		distantShotsVal.text = distantShots.ToString();
		distantShotsMultiplyer.text = (100 * distantShots).ToString ();
		combosVal.text = combos.ToString();
		combosMultiplyer.text = (50 * combos).ToString ();
		accuracyVal.text = accuracy.ToString() + "%";
		accuracyMultiplyer.text = percentageScore.ToString ();
		headingScore.transform.localScale = Vector3.one * 2;
		headingScore.SetActive (true);
		LeanTween.scale (headingScore, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBack);
		yield return new WaitForSeconds (0.8f);
		totalScoreRow.transform.localScale = Vector3.zero;
		totalScoreRow.SetActive (true);
		LeanTween.scale (totalScoreRow, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBack);
		yield return new WaitForSeconds (0.4f);

		boardHitsRow.transform.localScale = Vector3.zero;
		boardHitsRow.SetActive (true);
		LeanTween.scale (boardHitsRow, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBack);
		yield return new WaitForSeconds (0.3f);
		// The first row assigns rather than adds, so the total starts from the board value and
		// each later row adds its own amount.
		totalScore = 100 * boardsHit;
		totalScoreValText.text = totalScore.ToString ();
		// Halving the total's scale and then tweening it back to full size makes it pulse on each
		// increase.
		totalScoreValText.transform.localScale = Vector3.one / 2;
		LeanTween.scale (totalScoreValText.gameObject, Vector3.one, 0.15f).setEase (LeanTweenType.easeOutBack);
		yield return new WaitForSeconds (0.2f);

		bullseyeRow.transform.localScale = Vector3.zero;
		bullseyeRow.SetActive (true);
		LeanTween.scale (bullseyeRow, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBack);
		yield return new WaitForSeconds (0.3f);
		totalScore += 100 * bullsEye;
		totalScoreValText.text = totalScore.ToString ();
		totalScoreValText.transform.localScale = Vector3.one / 2;
		LeanTween.scale (totalScoreValText.gameObject, Vector3.one, 0.15f).setEase (LeanTweenType.easeOutBack);
		yield return new WaitForSeconds (0.2f);

		distantShotsRow.transform.localScale = Vector3.zero;
		distantShotsRow.SetActive (true);
		LeanTween.scale (distantShotsRow, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBack);
		yield return new WaitForSeconds (0.3f);
		totalScore += 100 * distantShots;
		totalScoreValText.text = totalScore.ToString ();
		totalScoreValText.transform.localScale = Vector3.one / 2;
		LeanTween.scale (totalScoreValText.gameObject, Vector3.one, 0.15f).setEase (LeanTweenType.easeOutBack);
		yield return new WaitForSeconds (0.2f);

		combosRow.transform.localScale = Vector3.zero;
		combosRow.SetActive (true);
		LeanTween.scale (combosRow, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBack);
		yield return new WaitForSeconds (0.3f);
		totalScore += 50 * combos;
		totalScoreValText.text = totalScore.ToString ();
		totalScoreValText.transform.localScale = Vector3.one / 2;
		LeanTween.scale (totalScoreValText.gameObject, Vector3.one, 0.15f).setEase (LeanTweenType.easeOutBack);
		yield return new WaitForSeconds (0.2f);

		accuracyRow.transform.localScale = Vector3.zero;
		accuracyRow.SetActive (true);
		LeanTween.scale (accuracyRow, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBack);
		yield return new WaitForSeconds (0.3f);
		totalScore += percentageScore;
		totalScoreValText.text = totalScore.ToString ();
		totalScoreValText.transform.localScale = Vector3.one / 2;
		LeanTween.scale (totalScoreValText.gameObject, Vector3.one, 0.15f).setEase (LeanTweenType.easeOutBack);
		yield return new WaitForSeconds (0.6f);
		buttonsParents.transform.localScale = Vector3.zero;
		buttonsParents.SetActive (true);

		LeanTween.scale (buttonsParents, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBack);
	}

	/// <summary>
	/// Bands are checked from the top: 90 or more gives 1000, 80 to 89 gives 700, 70 to 79 gives
	/// 300, 50 to 69 gives 100, and anything lower gives 0.
	/// </summary>
	private int scoreOnAccuracy(int accuracy){
		if (accuracy >= 90) {
			return 1000;
		}else if(accuracy >= 80){
			return 700;
		}else if(accuracy >= 70){
			return 300;
		}else if(accuracy >= 50){
			return 100;
		}
		return 0;
	}

	public void showPauseMenu(){
		pauseMenuParent.SetActive (true);
	}

	//On resume button click
	public void hideMainMenu(){
		pauseMenuParent.SetActive (false);
	}
}

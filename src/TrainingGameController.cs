/*
 * Runs a shooting level in training or challenge mode. Awake spawns the level prefab picked by
 * Globals. The flow then runs on Invoke calls: start camera, level details, then the player's
 * start click, and half a second later input is switched on. MobleInputController reports hits
 * through boardHit. After each shot it calls activateNewArrow and moveBoardAgain to set the next
 * wind and let the board move again. In training, boardHit decides clear or fail from the level's
 * targets. In challenge mode, Update counts down a 60-second timer and the results come from
 * setTimeOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TrainingGameController : MonoBehaviour {

    public TrainingLevelController level;
	public GameObject[] allLevels;
    public MobleInputController input;
    public GameObject startCam;
    public GameObject screenFader;
    public TrainingUIController ui;
    /// <summary>
    /// Incremented in boardHit before the next arrow's wind is looked up, so it also serves as the
    /// index of the next arrow.
    /// </summary>
    int arrowsShot = 0;
    int totalScore = 0;
    public Vector3 directionVector;

    public float currentWindIntensity;
    public AudioSource btnSound;
    public AudioSource hitsound;
    public AudioSource ambienceSound;
    public AudioSource perfectSound;
    public float maximumAmbienceSound = 0.5f;


    //variables for chellenge modes
    public GameObject[] challengeLevels;
    public ChallengeLevelController challengeLevel;
    /// <summary>
    /// Challenge countdown in seconds. It only runs while isGameStarted is true.
    /// </summary>
    float totalTime = 60;
    bool isGameStarted = false;
    /// <summary>
    /// Starts equal to the whole-second value of totalTime, so the first UI update comes when the
    /// timer drops to 59.
    /// </summary>
    int lastSecondVal = 60;
    int seconds = 0;
    /// <summary>
    /// Count of 10-point hits, worth 5 bonus points each at time-up.
    /// </summary>
    int bullzEyes = 0;
    /// <summary>
    /// Starts at 20 and loses 10 for each miss, never going below 0.
    /// </summary>
    int accuracyBonus = 20;
    // Use this for initialization


    void Awake () {

        // Once any level has loaded, the main menu starts showing ads.
        Globals.isFirstSession = false;

        Time.timeScale = 1;
        AudioListener.volume = PlayerPrefs.GetInt("Sounds", 1);
        input.enabled = false;
        if (!Globals.isChallengeMode)
        {
            // currentLevelNumber is 1-based. Example: level 1 spawns allLevels[0]. windInfo[0] is
            // the first arrow's wind.
            GameObject tempLevel = (GameObject)Instantiate(allLevels[Globals.currentLevelNumber - 1]);
            level = tempLevel.GetComponent<TrainingLevelController>();
            setRandomDirection();
            currentWindIntensity = level.windInfo[0];
        }
        else
        {
            GameObject tempLevel = (GameObject)Instantiate(challengeLevels[Globals.casualModeIndex - 1]);
            challengeLevel = tempLevel.GetComponent<ChallengeLevelController>();
            // Each challenge arrow gets a random wind between the level's minWind and maxWind.
            currentWindIntensity = Random.Range(challengeLevel.minWind, challengeLevel.maxWind);
        }
        Invoke("playStartCamAnimations", 1f);
        StartCoroutine(fadeInMusic());

    }

    IEnumerator fadeInMusic()
    {
        ambienceSound.volume = 0;
        ambienceSound.Play();
        // The volume heads toward 1, but the loop stops at the first frame it reaches or passes
        // maximumAmbienceSound. At 0.5 per second and a 0.5 maximum, that is about one second.
        while (ambienceSound.volume < maximumAmbienceSound)
        {
            ambienceSound.volume = Mathf.MoveTowards(ambienceSound.volume, 1, 0.5f * Time.deltaTime);
            yield return null;
        }
    }

    IEnumerator fadeOutMusic()
    {
        while (ambienceSound.volume > 0)
        {
            ambienceSound.volume = Mathf.MoveTowards(ambienceSound.volume, 0, 0.5f * Time.deltaTime);
            yield return null;
        }
    }

    void playStartCamAnimations() {
        if (!Globals.isChallengeMode)
        {
            startCam.transform.position = level.startCamPos;
        }
        else
        {
            startCam.transform.position = challengeLevel.startCamPos;
        }
        startCam.SetActive(true);
        // The level details appear 2.5s after the start camera turns on, and the start camera
        // turns off at the same moment.
        Invoke("showLevelDetails", 2.5f);
    }

    void showLevelDetails() {
        startCam.SetActive(false);
        ui.showLevelDetails();
    }

    public void startLevelOnClick()
    {
        btnSound.Play();
        screenFader.SetActive(true);
        if (!Globals.isChallengeMode)
        {
            StartCoroutine(ui.showHUD());
        }
        else
        {
            // Setting this starts the countdown in Update.
            isGameStarted = true;
            ui.showChallengeModeHUD();
        }
        Invoke("enablePlayer", 0.5f);
    }

    void enablePlayer() {
        input.enabled = true;
        if (!Globals.isChallengeMode)
        {
            // In training, wind info is only shown when the first arrow has any wind.
            if (level.windInfo[0] > 0)
            {
                StartCoroutine(ui.showArrowWindInfo(level.windInfo[0]));
            }
        }
        else
        {
            StartCoroutine(ui.showArrowWindInfo(currentWindIntensity));
        }
    }

    public void activateNewArrow()
    {
            setRandomDirection();
            ui.hidewindParent();
            if (!Globals.isChallengeMode)
        {
                
            // Because boardHit already incremented arrowsShot, this reads the next arrow's wind.
            // Example: after the first shot it reads windInfo[1]. After the last entry the
            // previous wind value stays in place.
            if (arrowsShot < level.windInfo.Length)
            {
                currentWindIntensity = level.windInfo[arrowsShot];
                if (level.windInfo[arrowsShot] > 0)
                {
                    StartCoroutine(ui.showArrowWindInfo(level.windInfo[arrowsShot]));
                }
            }
        }
        else
        {
            currentWindIntensity = Random.Range(challengeLevel.minWind, challengeLevel.maxWind);
            StartCoroutine(ui.showArrowWindInfo(currentWindIntensity));
        }
    }

    /// <summary>
    /// dist is the hit distance scored by calculateScore. The hit sound always plays, and the
    /// perfect sound only plays for a 10.
    /// </summary>
    public void boardHit(float dist) {
        hitsound.Play();
        int score = calculateScore(dist);

        if (score == 10)
        {
            perfectSound.Play();
        }

        arrowsShot++;
        StartCoroutine(ui.showHitScore(score));
        totalScore += score;
        if (!Globals.isChallengeMode)
        {
            if (level.isMoving)
            {
                // The board stays still until moveBoardAgain runs after the board-camera view.
                level.board.canMove = false;
            }
            StartCoroutine(ui.updateScoreAfterShot(totalScore, arrowsShot));

           
            
            // Reaching target3 clears the level with 3 stars at any arrow, even before all arrows
            // are used.
            if (totalScore >= level.target3)
            {
                input.enabled = false; 
                StartCoroutine(fadeOutMusic());
                StartCoroutine(ui.showlevelClear(3));
            }
            else
            {
                // Otherwise the result is decided only on the last arrow. Example: with targets
                // 50/70/90 and 75 points, 75 < 90 gives 2 stars, and under 50 fails.
                if (arrowsShot == level.numberOfArrows)
                {
                    //if score not enough contionue
                    if (totalScore < level.targte1)
                    {
                        input.enabled = false;
                        StartCoroutine(fadeOutMusic());
                        StartCoroutine(ui.showlevelFailed());
                    }
                    else if (totalScore < level.target2)
                    {
                        input.enabled = false;
                        StartCoroutine(fadeOutMusic());
                        StartCoroutine(ui.showlevelClear(1));
                    }
                    else if (totalScore < level.target3)
                    {
                        input.enabled = false;
                        StartCoroutine(fadeOutMusic());
                        StartCoroutine(ui.showlevelClear(2));
                    }
                }
            }
        }
        else
        {
            challengeLevel.board.canMove = false;
            // Hits that land after time-up still add to totalScore but no longer update the score
            // display.
            if (isGameStarted) {
                ui.updatechallengeScore(totalScore);
            }
           
        }
    }

    public void returnHomeOnClick() {
        btnSound.Play();
        ui.showLoadingScreen();
        SceneManager.LoadScene("MainMenuScene");
    }

    public void restartOnClick() {
        btnSound.Play();
        ui.showLoadingScreen();
        // Reloads the current scene by build index. Globals are unchanged, so the same level or
        // mode starts again.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Maps distance to rings about 0.13 apart, scoring 10 down to 3. Example: 0.2 scores 9 and 1.0
    /// scores 3. Anything beyond 1.05 scores 0 and costs 10 accuracy bonus.
    /// </summary>
    int calculateScore(float dist) {
        if (dist <= 0.1304f) {
            bullzEyes++;
            return 10;
        } else if (dist <= 0.2608f) {
            return 9;
        }
        else if (dist <= 0.3913f)
        {
            return 8;
        }
        else if (dist <= 0.5225f)
        { 
            return 7;
        }
        else if (dist <= 0.6529f)
        { 
            return 6;
        }
        else if (dist <= 0.774f)
        { 
            return 5;
        }
        else if (dist <= 0.9154f)
        { 
            return 4;
        }
        else if (dist <= 1.05f)
        { 
            return 3;
        }
        else
        {
            accuracyBonus-=10;
            accuracyBonus = Mathf.Clamp(accuracyBonus, 0, 20);
            return 0;
        }
    }

    /// <summary>
    /// Picks a horizontal sign of +1 or -1 and a small vertical part between -0.2 and 0.2, with z
    /// left at 0.
    /// </summary>
    void setRandomDirection() {
        directionVector = Vector3.zero;
        directionVector.x = randomSign(); 
        directionVector.y = Random.Range(-0.2f, 0.2f); 
    }

    int randomSign() {
        // The integer Random.Range(0, 2) returns 0 or 1, which gives an even chance of either
        // sign.
        return Random.Range(0, 2) == 0 ? 1: -1 ;
    }

    public void moveBoardAgain() {
        Debug.Log("IsMoving");
        if (!Globals.isChallengeMode)
        {
            if (level.isMoving)
            {
                level.board.canMove = true;
            }
        }
        else
        {
            challengeLevel.board.canMove = true;
            // In challenge mode the board always moves again and also gets a new depth.
            challengeLevel.repositionDepth();
        }
    }

    public void pausebtnOnClick() {
        btnSound.Play();
        // A time scale of 0 stops deltaTime-driven motion, the challenge timer and pending Invoke
        // calls until resume.
        Time.timeScale = 0;
        ui.showPauseMenu();
    }

    public void resumeOnClick() {
        btnSound.Play();
        Time.timeScale = 1;
        ui.hidePauseMenu();
    }

    void Update() {
        if (isGameStarted)
        {
            totalTime -= Time.deltaTime;
            // Truncates to whole seconds, and the UI only updates when that value changes.
            // Example: totalTime 0.7 gives 0, so time-up happens after about 59 seconds of play.
            seconds = (int)totalTime;
            if (seconds != lastSecondVal)
            {
                lastSecondVal = seconds;
                ui.updateChallengeTimer(seconds);
                if (seconds == 0) {
                    setTimeOver();
                }
            }
        }
    }

    void setTimeOver() {
        isGameStarted = false;
        input.enabled = false;
        // Passes the score, the bullseye bonus at 5 each and the remaining accuracy bonus.
        // Example: 4 bullseyes give 20.
        StartCoroutine(ui.showChallengeTimeup(totalScore, bullzEyes*5, accuracyBonus));

    }
}

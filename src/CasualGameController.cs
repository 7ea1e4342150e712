/*
 * Runs a 60-second casual shooting round. Start fades in a random music track and shows the start
 * screen. startRound enables input, the weapon and board spawning, and Update counts down until
 * setGameOver shows the results and stores the best score. BoardPoolController calls boardshot for
 * each hit, which adds base and bonus points, and boardExpired, which asks the pool for a new
 * board.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

using SA.Common.Pattern;
public class CasualGameController : MonoBehaviour {
    private float totalTime = 60f;
    public int timeDutation;
    public BoardPoolController boardPool;
    public UIController ui;
    private bool isGameStarted;
    /// <summary>
    /// lastSecondVal starts at 60, so the first displayed change is 59.
    /// </summary>
    private int seconds, lastSecondVal = 60;
	public MobleInputController input;
	public WeaponBehavior[] weapons;
	private int currentWeaponIndex;
	private int score;
	private int comboCount;
	private float timeLastShot;
	private int comboInRow;

	private int bullzEyeShots;
	private int longDistanceShots;
	private int boardsHit;
	private int shotsFired;
    private bool isFirstShot=true;
	public PlayerWeapons playerWeapons;
    public AudioSource buttonSound;
    private AudioSource music;
    public AudioClip[] musicClips;
	// Use this for initialization
	void Start () {
        music = GetComponent<AudioSource>();
        // The integer Random.Range excludes its upper bound, so only clips 0 and 1 can be chosen.
        music.clip = musicClips[Random.Range(0, 2)];
        StartCoroutine(fadeInMusic());
        StartCoroutine(ui.showStartScreen());
        Globals.isFirstSession = false;
	}
    IEnumerator fadeInMusic()
    {
		music.volume = 0f;
        music.Play();
        while (music.volume<0.5f)
        {
            music.volume = Mathf.MoveTowards(music.volume, 0.5f, 0.5f * Time.deltaTime);
            yield return null;
        }
    }
    IEnumerator fadeOutMusic()
    {
        while (music.volume>0f)
        {
            music.volume=Mathf.MoveTowards(music.volume, 0f, 0.5f * Time.deltaTime);
            yield return null;
        }
    }
	void Update () {
        if (isGameStarted)
        {
            totalTime -= Time.deltaTime;
            // The cast truncates, so seconds becomes 0 once less than one second remains, and that
            // ends the round.
            seconds = (int)totalTime;
            if (seconds != lastSecondVal)
            {
                lastSecondVal = seconds;
                ui.updateTimeCounter(seconds);
                if (seconds == 0)
                {
                    setGameOver();
                }
            }
        }
	}
    public void boardshot(float accuracy,float distance){
		boardsHit++;
		// Worked example: a hit with accuracy 0.05 at distance 20, made within a second of the
		// previous hit, scores 100 + 100 + 100 + 50 = 350, and bonusX 0.45 is passed to the combo
		// text.
		int bonus = 100;
		float bonusX = 0f;
        if (accuracy < 0.1f)
        {
			bullzEyeShots++;
			bonus+=100;
			bonusX += 0.15f;
			StartCoroutine(ui.showBullzEyeText(bonusX));
		}
        if (distance > 15f)
        {
			longDistanceShots++;
			bonus+=100;
			bonusX += 0.15f;
			StartCoroutine(ui.showDistanceShotText(bonusX));
		}
        // isFirstShot keeps the opening hit from counting as a combo, even though startRound sets
        // timeLastShot. A gap of a second or more resets comboInRow.
        if (Time.time < timeLastShot + 1f && !isFirstShot)
        {
            comboCount++;
            comboInRow++;
			bonus+=50;
			bonusX += 0.15f;
			StartCoroutine(ui.showComboText(comboInRow,bonusX));
        }
        else{
            comboInRow =0;
        }
		score += bonus;
		ui.updateScoreInfo(score);
		ui.showBonusOnshot(bonus);
        timeLastShot = Time.time;
        isFirstShot = false;
    }
    public void boardExpired(){
        boardPool.generateBoard();
    }
    public void startRound(){
        StartCoroutine(fadeOutMusic());
		buttonSound.Play();
        isGameStarted= true;
        score = 0;
        timeLastShot = Time.time;
        boardPool.startGeneration();
        ui.showHUD();
		input.gameObject.SetActive(true);
		StartCoroutine(playerWeapons.SelectWeapon(Globals.gunIndexCasual,false,false));

		// SelectWeapon takes Globals.gunIndexCasual directly, while the weapons array is indexed
		// one lower.
		currentWeaponIndex = Globals.gunIndexCasual-1;
		ui.updateAmmoInfo(weapons[currentWeaponIndex].bulletsLeft,weapons[currentWeaponIndex].ammo);
        IntegrationManager.Instance.UpdateAnalytics("GameSessionStarted");
    }
    void setGameOver()
    {
        StartCoroutine(fadeInMusic());
        isGameStarted = false;
		
		input.gameObject.SetActive(false);

		int accuracy = (int)returnAccuracyPercentage ();
		StartCoroutine(ui.showScoreScreen(boardsHit, bullzEyeShots, longDistanceShots, comboCount, accuracy));

        // The best score is saved before submission, so the submitted value already includes this
        // round.
        setHeighestScore();
        UM_GameServiceManager.Instance.SubmitScore("YOUR_LEADERBOARD_ID", PlayerPrefs.GetInt("TopCasualScore", 0));
        IntegrationManager.Instance.UpdateAnalytics("GameSessionEnded");
    }
    void setHeighestScore()
    {
        if (score > PlayerPrefs.GetInt("TopCasualScore", 0))
        {
            PlayerPrefs.SetInt("TopCasualScore", score);
        }
    }
    public void fireBtnOnClick(){
        weapons[currentWeaponIndex].Fire();
		shotsFired++;
		ui.updateAmmoInfo(weapons[currentWeaponIndex].bulletsLeft,weapons[currentWeaponIndex].ammo);
		// An emptied magazine triggers a second ammo display refresh 2.5 s later.
		if(weapons[currentWeaponIndex].bulletsLeft==0){
			Invoke("updateWeaponInfo",2.5f);
		}
    }
    public void reloadBtnOnClick()
    {
        buttonSound.Play();
        Invoke("updateWeaponInfo", 2.5f);
    }
    void updateWeaponInfo(){
    
		ui.updateAmmoInfo(weapons[currentWeaponIndex].bulletsLeft,weapons[currentWeaponIndex].ammo);
    }

	public void restartOnClick(){
        buttonSound.Play();
		SceneManager.LoadScene ("Gameplay");
	}
	public void returnToMainMenuOnClick(){
        buttonSound.Play();
        showMixedAd();
		SceneManager.LoadScene ("MainMenuScene");
	}
	private float returnAccuracyPercentage(){
		if (shotsFired > 0) {
			// Example: 8 hits from 10 shots gives 80. With no shots it returns 0 instead of
			// dividing by zero, and setGameOver truncates the result to an int.
			float accuracyPercent = (float)boardsHit / (float)shotsFired * 100f;
			return accuracyPercent;
		}
		return 0f;
	}
    public void leaderboardBtnOnClick()
    {
        buttonSound.Play();
       
		UM_GameServiceManager.Instance.ShowLeaderBoardUI ("YOUR_LEADERBOARD_ID");
    }
    public void pauseBtnOnClick()
    {
        buttonSound.Play();
        // A zero time scale stops the countdown in Update, since Time.deltaTime is then 0, until
        // resumeGameOnClick restores it.
        Time.timeScale = 0f;
        ui.showPauseMenu();
		 IntegrationManager.Instance.ShowHeyzApp_SkipableVideo_Or_Interstitial();
    }
    public void resumeGameOnClick()
    {
        buttonSound.Play();
        Time.timeScale = 1f;
        ui.hideMainMenu();
    }
    public void ExitGameOnClick()
    {
        buttonSound.Play();
        SceneManager.LoadScene("MainMenuScene");
    }
    public void showMixedAd()
    {
        IntegrationManager.Instance.ShowUnity_SkipableVideo();
    }
    
}

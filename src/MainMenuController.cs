/*
 * Drives the main menu. Start applies the saved sound setting, fades in one of the music clips and
 * reveals the UI. The buttons switch between the home, level-selection and mode-selection panels.
 * Before loading a game scene asynchronously, levelBtnOnClick and challengeStartOnClick write the
 * chosen level or mode into Globals, which the game scene reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using SA.Common.Pattern;

public class MainMenuController : MonoBehaviour {

    public GameObject UIBG;
    public AudioSource buttonSound;

    AudioSource music;
    public AudioClip[] musicClips;

    public GameObject homeScreen;
    public GameObject levelSelectionScreen;
    public GameObject modeSelectionScreen;
    public GameObject loadingScreen;

    public Image soundImg;
    public Sprite[] soundSprites;
    
    
	// Use this for initialization
	void Start () {
        Time.timeScale = 1;
        // "Sounds" holds 0 or 1. It indexes soundSprites and doubles as the listener volume, so 0
        // mutes everything.
        soundImg.sprite = soundSprites[PlayerPrefs.GetInt("Sounds", 1)];
        AudioListener.volume = PlayerPrefs.GetInt("Sounds", 1);
        music = GetComponent<AudioSource>();
        // The integer Random.Range excludes its upper bound, so only clip 0 or 1 is ever picked.
        music.clip = musicClips[Random.Range(0, 2)];
        StartCoroutine(fadeInMusic());
        StartCoroutine(showUI());
        
    }

    IEnumerator showUI()
    {
        // The background appears after 0.5s and the home panel 1s after that.
        yield return new WaitForSeconds(0.5f);
        UIBG.SetActive(true);
        yield return new WaitForSeconds(1f);
        
        homeScreen.SetActive(true);

    }

    IEnumerator fadeInMusic()
    {
        music.volume = 0;
        music.Play();
        // MoveTowards stops exactly on 1, so this loop ends. At 0.5 per second it takes about 2
        // seconds.
        while (music.volume != 1)
        {
            music.volume = Mathf.MoveTowards(music.volume, 1, 0.5f * Time.deltaTime);
            yield return null;
        }
    }

    IEnumerator fadeOutMusic()
    {
        while (music.volume > 0)
        {
            music.volume = Mathf.MoveTowards(music.volume, 0, 0.5f * Time.deltaTime);
            yield return null;
        }
    }

    public void trainingBtnOnClick()    
    {
        // Shows a skippable video ad before switching panels, unless this is still the first
        // session.
        showMixedAd();
        buttonSound.Play();
        homeScreen.SetActive(false);
        levelSelectionScreen.SetActive(true);
    }

    public void challengeBtnOnClick()
    {
        showMixedAd();
        buttonSound.Play();
        homeScreen.SetActive(false);
        modeSelectionScreen.SetActive(true);
    }

    public void levelBtnOnClick(int num)
    {
        // These Globals are set before the load starts because the game scene reads them in its
        // Awake.
        Globals.isChallengeMode = false;
		        IntegrationManager.Instance.UpdateAnalytics("Started Level " + num);

        buttonSound.Play();
        Globals.currentLevelNumber = num;
        loadingScreen.SetActive(true);
        StartCoroutine(fadeOutMusic());
        // Levels 1-10 load ArcherScene1 and higher levels load ArcherScene2. Example: level 11
        // goes to ArcherScene2.
        if (num <= 10) {
			SceneManager.LoadSceneAsync ("ArcherScene1");
		}
		else {
			SceneManager.LoadSceneAsync ("ArcherScene2");
		}
	}

    public void backFromLevelSelection()
    {
        buttonSound.Play();
        homeScreen.SetActive(true);
        levelSelectionScreen.SetActive(false);
    }

    public void backFromchallengeSelection()
    {
        buttonSound.Play();
        homeScreen.SetActive(true);
        modeSelectionScreen.SetActive(false);
    }

    public void storeBtnOnClick()
    {
        
    }

    public void backFromStore()
    {

    }

    public void challengeStartOnClick(int modeIndex)
    {
        buttonSound.Play();
        Globals.isChallengeMode = true;
        Globals.casualModeIndex = modeIndex;
        IntegrationManager.Instance.UpdateAnalytics("Started Challenge " + modeIndex);

        loadingScreen.SetActive(true);
        StartCoroutine(fadeOutMusic());
        // Mode 1 uses ArcherScene1 and every other mode uses ArcherScene2.
        if (modeIndex == 1)
        {
            SceneManager.LoadSceneAsync("ArcherScene1");
        }
        else
        {
            SceneManager.LoadSceneAsync("ArcherScene2");
        }
	}

    public void leaderboardBtnOnClick()
    {
        buttonSound.Play();
		Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardsUI();
	}

    public void moreGamesOnClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
    }

    public void soundBtnOnclick()
    {
       // Toggles between 0 and 1, then applies the new value to the icon and volume the same way
       // Start does.
       if (PlayerPrefs.GetInt("Sounds", 1) == 1)
        {
            PlayerPrefs.SetInt("Sounds", 0);
        }
       else
        {
            PlayerPrefs.SetInt("Sounds", 1);
        }
        soundImg.sprite = soundSprites[PlayerPrefs.GetInt("Sounds", 1)];
        AudioListener.volume = PlayerPrefs.GetInt("Sounds", 1);
    }

    public void rateUsOnClick()
    {
       Application.OpenURL("market://search?q=com.garlario.archerytrainingheroes");
    }

    /// <summary>
    /// Globals.isFirstSession is cleared by the game scene's Awake, so ads only appear after the
    /// player has entered a level once.
    /// </summary>
    void showMixedAd()
    {
        if (Globals.isFirstSession) {
            return;
        }

        IntegrationManager.Instance.ShowUnity_SkipableVideo();
    }

}

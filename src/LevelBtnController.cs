/*
 * When enabled, sets up one level button from the "LevelsCleared" and "StarsLevel<n>" PlayerPrefs:
 * it shows earned stars, locks the button, or leaves it alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelBtnController : MonoBehaviour {
    Button btn;
    public int levelNumber;
    public GameObject[] stars;
    public Sprite lockedSprite;

    void Awake () {
       
    }

    void OnEnable () {
        btn = GetComponent<Button>();

        //if btn level is less than levels cleared
        if (PlayerPrefs.GetInt("LevelsCleared", 0) > (levelNumber - 1))
        {
            int val = PlayerPrefs.GetInt("StarsLevel" + levelNumber, 0);
            // A value of 3 lights all three stars and 1 lights only the first. Any other value
            // lights none. Stars are only switched on here, never off.
            if (val == 3)
            {
                stars[0].GetComponent<Image>().enabled = true;
                stars[1].GetComponent<Image>().enabled = true;
                stars[2].GetComponent<Image>().enabled = true;

            }
            else if (val == 2)
            {
                stars[0].GetComponent<Image>().enabled = true;
                stars[1].GetComponent<Image>().enabled = true;
            }
            else if (val == 1)
            {
                stars[0].GetComponent<Image>().enabled = true;
            }
            

        }
        else if (PlayerPrefs.GetInt("LevelsCleared", 0) < (levelNumber - 1))
        {
            // Locked: the button cannot be clicked, shows lockedSprite, and has its first child
            // hidden.
            btn.interactable = false;
            btn.image.sprite = lockedSprite;
            btn.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
           //is not playable but is not locked
           
        }

    }
	
}

/*
 * On Start, slides four main-menu RectTransforms to fixed positions with LeanTween, spaced by
 * short waits. It also opens a privacy-policy page when that button is clicked.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuAnimationController : MonoBehaviour {

    public RectTransform trainingBtn;
    public RectTransform challengeBtn;
    public RectTransform bottomBtnsParent;
    public RectTransform privacyBtn;

	// Use this for initialization
	void Start () {
        StartCoroutine(playAnimation());
	}

    IEnumerator playAnimation()
    {
        // The waits stagger the slides: training, then challenge 0.1s later, then the bottom row
        // 0.3s after that, then privacy.
        LeanTween.move(trainingBtn, new Vector2(0, 150), 0.3f).setEase(LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(0.1f);
        LeanTween.move(challengeBtn, new Vector2(0, -150), 0.3f).setEase(LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(0.3f);
        LeanTween.move(bottomBtnsParent, new Vector2(0, 40), 0.3f).setEase(LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(0.1f);
        LeanTween.move(privacyBtn, new Vector2(120, 200), 0.3f).setEase(LeanTweenType.easeOutBack);

    }

    public void privacyPolicyOnClick()
    {
        Application.OpenURL("http://www.velrodex.com/privacypolicy.html");
    }
}

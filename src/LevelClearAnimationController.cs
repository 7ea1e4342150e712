/*
 * Plays the level-clear sequence each time the panel is enabled. Everything is hidden first, then
 * a coroutine brings in the heading, one star group and the next button with LeanTween, spaced by
 * fixed waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelClearAnimationController : MonoBehaviour {
    public GameObject heading;
    public GameObject starsParent;
    public GameObject nextButton;
    public int starsEarned = 3;
    
    void OnEnable () {
        nextButton.SetActive(false);
        heading.SetActive(false);
        starsParent.SetActive(false);
        // Every star child is hidden so that only the one picked by starsEarned shows later.
        for (int i = 0; i < starsParent.transform.childCount; i++)
            starsParent.transform.GetChild(i).gameObject.SetActive(false);
        StartCoroutine(playAnimations());
    }

    IEnumerator playAnimations()
    {
        yield return new WaitForSeconds(0.3f);

        // The heading starts at double size in the centre, then shrinks to normal size in 0.1s.
        heading.transform.localScale = Vector3.one * 2;
        heading.transform.localPosition = Vector3.zero;
        heading.SetActive(true);
        LeanTween.scale(heading, Vector3.one, 0.1f).setEase(LeanTweenType.linear);
        
        

        yield return new WaitForSeconds(0.5f);

        // Slides the heading up to local y 450 with an overshoot ease.
        LeanTween.moveLocal(heading, new Vector3(0, 450, 0), 0.3f).setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(0.5f);
        // starsEarned is 1-based and picks a single child. For example, 3 shows child index 2. It
        // must lie between 1 and the number of children.
        starsParent.transform.GetChild(starsEarned-1).gameObject.SetActive(true);
        starsParent.transform.localScale = Vector3.one * 2;
        starsParent.SetActive(true);
        LeanTween.scale(starsParent, Vector3.one, 0.10f).setEase(LeanTweenType.linear);

        yield return new WaitForSeconds(0.4f);
        // The next button grows from zero scale, and it appears last so it cannot be pressed
        // before the stars show.
        nextButton.transform.localScale = Vector3.zero;
        nextButton.SetActive(true);
        LeanTween.scale(nextButton, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBack);
        yield return null; 
    }

}

/*
 * Plays the level-failed sequence on enable. The heading and two buttons are hidden, then after
 * 0.3s the heading shrinks from double size, and 0.5s later both buttons grow in together from
 * zero scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelFailedAnimationController : MonoBehaviour {
    public GameObject heading;
    public GameObject button1;
    public GameObject button2;
    
	
    void OnEnable () {
        heading.SetActive(false);
        button1.SetActive(false);
        button2.SetActive(false);
        StartCoroutine(playAnimations());
    }

    IEnumerator playAnimations()
    {
        yield return new WaitForSeconds(0.3f);

        heading.transform.localScale = Vector3.one * 2;
        heading.SetActive(true);
        LeanTween.scale(heading, Vector3.one, 0.1f).setEase(LeanTweenType.linear);

        yield return new WaitForSeconds(0.5f);

        button1.transform.localScale = Vector3.zero;
        button2.transform.localScale = Vector3.zero;
        button1.SetActive(true);
        button2.SetActive(true);
        LeanTween.scale(button1, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutBack);
        LeanTween.scale(button2, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutBack);

    }
}

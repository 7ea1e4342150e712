/*
 * Slides three buttons in from the sides whenever the object is enabled. OnEnable places them 690
 * units left or right of their final x of 0, and the coroutine starts a 0.2 s easeOutBack tween on
 * each, 0.1 s apart, so the motions overlap.
 */
using UnityEngine;
using System.Collections;

public class DifficultySelectionAnimationController : MonoBehaviour {

    public GameObject button1;
    public GameObject button2;
    public GameObject button3;
	// Use this for initialization
    void OnEnable () {
        button1.transform.localPosition = new Vector3(-690f,290f,0);
        button2.transform.localPosition = new Vector3(690f,-60f,0);
        button3.transform.localPosition = new Vector3(-690f,-402f,0);
        StartCoroutine(playAnimation());
	}
	IEnumerator playAnimation()
    {
        LeanTween.moveLocal(button1, new Vector3(0f, 290f, 0f), 0.2f).setEase(LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(0.1f);
        LeanTween.moveLocal(button2, new Vector3(0, -60, 0f), 0.2f).setEase(LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(0.1f);
        LeanTween.moveLocal(button3, new Vector3(0, -402, 0f), 0.2f).setEase(LeanTweenType.easeOutBack);
    }

}

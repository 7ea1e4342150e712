/*
 * Animates a floating bonus label. Each enable plays its sound, resets the label to full opacity
 * at local y 50, and starts a coroutine that drifts it toward y 150 while fading it out, then
 * disables the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BonusTextController : MonoBehaviour {

    private Text text;
    private Color col;
    private AudioSource sound;
	// Use this for initialization
    void Awake () {
        text = GetComponent<Text>();
        sound = GetComponent<AudioSource>();
    }
    void OnEnable()
    {
        if (sound != null)
        {
            sound.Play();
        }
        StopCoroutine(moveToTop());
        col = text.color;
        col.a = 1f;
        text.color = col;
        transform.localPosition = new Vector3(0f, 50f, 0f);
        StartCoroutine(moveToTop());
    }
    IEnumerator moveToTop()
    {
        float alpha = 1f;
        // Lerp only approaches 150 and never reaches it, so the loop stops at 140. Alpha reaches 0
        // after half a second of scaled time.
        while (transform.localPosition.y < 140)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(0f, 150f, 0f), 1.6f * Time.deltaTime);
            alpha = Mathf.MoveTowards(alpha, 0f, 2 * Time.deltaTime);
            col.a = alpha;
            text.color = col;
            yield return null;
        }
        gameObject.SetActive(false);
    }
}

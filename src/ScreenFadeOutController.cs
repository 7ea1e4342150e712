/*
 * Each time it is enabled, it fades its Image from opaque black to clear at one alpha unit per
 * second, about one second, then switches itself off so it can play again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenFadeOutController : MonoBehaviour {
    Image img;
    Color col;
    
	
    void OnEnable () {
        img = GetComponent<Image>();
        img.color = Color.black;
        col = img.color;
        StartCoroutine(fadeOut());
    }

    IEnumerator fadeOut()
    {
        while(col.a > 0)
        {
            col.a = Mathf.MoveTowards(col.a, 0, 1 * Time.deltaTime);
            img.color = col;
            yield return null;
        }
        gameObject.SetActive(false);
    }
}

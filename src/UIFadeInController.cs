/*
 * On each enable, makes the attached Image fully transparent, keeping its colour, and fades its
 * alpha up to 1 over half a second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIFadeInController : MonoBehaviour {
	private Image img;
	private Color col;

	void OnEnable () {
		img = GetComponent<Image> ();
		col = img.color;
		col.a = 0;
		img.color = col;
		StartCoroutine (fadeIn ());
	}

	IEnumerator fadeIn (){
		while (col.a < 1) {
			col.a = Mathf.MoveTowards (col.a, 1, 2*Time.deltaTime);
			img.color = col;
			yield return null;
		}
	}
}

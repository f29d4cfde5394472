/*
 * Controls a full-screen Image used for screen fades. On Start the image fades from opaque to
 * clear over 2 seconds, optionally after a delay, and is then disabled. FadeIn goes to opaque and
 * stays there. FadeOut and FadeInFadeOut end by disabling the image again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Fade : MonoBehaviour {

	Image imgOfFade;
	public bool delayFadeInStart;
	public float delayAmount = 1f;

	void Start () {
		imgOfFade = GetComponent<Image>();

		if (delayFadeInStart) {
			Invoke ("ScreenLoad", delayAmount);
		} else {
			ScreenLoad ();
		}
	}

	void Update () {
	
	}

	public void ScreenLoad () {
		// A zero-duration CrossFadeAlpha snaps the alpha at once, so the 2-second fade that
		// follows always starts from fully opaque.
		imgOfFade.CrossFadeAlpha (1f, 0f, true);
		imgOfFade.CrossFadeAlpha (0f, 2f, true);
		StartCoroutine (DisableFadeImage ());
	}

	IEnumerator DisableFadeImage () {
		yield return new WaitForSeconds (2f);
		// Disabled once the 2-second fade ends, so the clear image no longer covers the UI or
		// catches raycasts.
		imgOfFade.enabled = false;
	}

	public void FadeIn () {
		imgOfFade.enabled = true;
		imgOfFade.CrossFadeAlpha (0f, 0f, true);
		imgOfFade.CrossFadeAlpha (1f, 1f, true);
	}

	public void FadeOut () {
		imgOfFade.CrossFadeAlpha (1f, 0f, true);
		imgOfFade.CrossFadeAlpha (0f, 1f, true);
		StartCoroutine (FadeOutE ());
	}

	IEnumerator FadeOutE () {
		yield return new WaitForSeconds (1f);
		imgOfFade.enabled = false;
	}

	public void FadeInFadeOut () {
		imgOfFade.enabled = true;
		StartCoroutine (FadeInThenFadeOutAnimE ());
	}

	IEnumerator FadeInThenFadeOutAnimE () {
		imgOfFade.CrossFadeAlpha (0f, 0f, true);
		imgOfFade.CrossFadeAlpha (1f, 1f, true);
		// Waits 1.2 seconds, which leaves the screen fully black for 0.2 s before it fades back.
		yield return new WaitForSeconds (1.2f);
		imgOfFade.CrossFadeAlpha (0f, 1f, true);
		yield return new WaitForSeconds (1f);
		imgOfFade.enabled = false;
	}

}

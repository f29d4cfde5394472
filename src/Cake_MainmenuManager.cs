/*
 * Runs the main menu. Start logs analytics events, finds the shared sound, ads and fade objects,
 * starts pulsing the play button and starts polling Chartboost for an interstitial. Pressing Play
 * plays a click bounce, fades the screen and loads the selection scene. Rate Us and More Games
 * wait 1 second so their click bounce can play before a store page opens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Cake_MainmenuManager : MonoBehaviour {

	SoundController _soundController;
	public GameObject playBtnGO;
	public GameObject moreGameBtnGO;
	public GameObject rateUsBtnGO;

	GameObject btnGO;

	Fade _fade;

	AdsController _adsController;

	// Use this for initialization

	void Start () {
		FlurryAnalyticsCheck.StartFlurry (Application.loadedLevelName);
		FlurryAnalyticsCheck.StartFlurry ("GameplayTime");
		
		_soundController = FindObjectOfType<SoundController>();
		_adsController = FindObjectOfType<AdsController>();

		StartCoroutine (PopAnimE());
		_fade = FindObjectOfType<Fade>();
		
		callAds ();

		if (_soundController != null) {
			_soundController.PlayBgMusic ();
		}
    }

	/// <summary>
	/// The loop condition of PopAnimE. PlayButtonMethod sets it false, and the loop only ends at
	/// its next check, which can be up to about 2.4 seconds later.
	/// </summary>
	bool isAnim = true;
	// Update is called once per frame
	void Update () {
	
	}

	public void PlayButtonMethod () {
		btnGO = playBtnGO;
		isAnim = false;
		StopCoroutine (PopAnimE());
		// Puts the play button back to its normal size, since the press can come in the middle of
		// a pulse.
		playBtnGO.transform.localScale = Vector3.one;
		StartCoroutine (ButtonClickAnimE ());
		StartCoroutine (PlayE ());
		if (_soundController != null) {
			_soundController.PlayButtonTapSound ();
		}
	}

	public void RateUsButtonMethod (){
		btnGO = rateUsBtnGO;
		StartCoroutine (ButtonClickAnimE ());
		Invoke ("RateUs", 1f);
		if (_soundController != null) {
			_soundController.PlayButtonTapSound ();
		}
	}
	public void MoreGamesButtonMethod () {
		btnGO = moreGameBtnGO;
		StartCoroutine (ButtonClickAnimE ());
		Invoke ("MoreGames", 1f);
		if (_soundController != null) {
			_soundController.PlayButtonTapSound ();
		}
	}


	/// <summary>
	/// Waits 2 seconds, then repeats a cycle: two pulses up to 1.3x scale, then a 2-second rest.
	/// Each cycle is about 0.13 * 3 + 2 = 2.39 seconds. Each tween lasts 0.15 s but the next one
	/// starts after 0.13 s, so consecutive tweens overlap slightly.
	/// </summary>
	IEnumerator PopAnimE () {
		yield return new WaitForSeconds (1f);
		yield return new WaitForSeconds (1f);

		while (isAnim) {
			iTween.ScaleTo (playBtnGO.gameObject, iTween.Hash ("scale", new Vector3 (1.3f, 1.3f, 1.3f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (0.13f);
			iTween.ScaleTo (playBtnGO.gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (0.13f);
			iTween.ScaleTo (playBtnGO.gameObject, iTween.Hash ("scale", new Vector3 (1.3f, 1.3f, 1.3f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (0.13f);
			iTween.ScaleTo (playBtnGO.gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (2f);
		}
	}

	/// <summary>
	/// Bounces whichever button the caller stored in btnGO, so btnGO has to be set before this
	/// starts.
	/// </summary>
	IEnumerator ButtonClickAnimE () {
		iTween.ScaleTo (btnGO.gameObject, iTween.Hash ("scale", new Vector3 (1.3f, 1.3f, 1.3f), "time", 0.15f, "islocal", true));
		yield return new WaitForSeconds (0.14f);
		iTween.ScaleTo (btnGO.gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.15f, "islocal", true));
	}

	IEnumerator PlayE () {
		// Lets the 0.15-second click bounce finish first. The 1.5-second wait that follows covers
		// Fade.FadeIn's 1-second fade to opaque.
		yield return new WaitForSeconds (1f);

		if (_fade != null) {
			_fade.FadeIn ();
			yield return new WaitForSeconds (1.5f);
		}

		Application.LoadLevel("Cake_SelectionScreen");
		// The analytics session ends when leaving the menu, after the scene load has been
		// requested.
		FlurryAnalyticsCheck.EndSessionFlurry ();
	}

	void MoreGames () {
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Kids+Studio");
	}

	void RateUs () {
		Application.OpenURL (MyConstants.RATE_URL);
	}

	void callAds () {
		// Checks 0.1 seconds after starting, then once per second, until callChartAds finds a
		// cached interstitial.
		InvokeRepeating ("callChartAds", 0.1f, 1f);
	}

	void callChartAds () {
		if (ChartboostSDK.Chartboost.hasInterstitial (ChartboostSDK.CBLocation.Default)) {
			ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
			print ("Chart");

			// CancelInvoke by name stops every pending repetition, including extra ones started
			// when Chartboost() calls callAds again.
			CancelInvoke ("callChartAds");
		} else {
			// No interstitial is ready yet, so a cache request is made and the next tick checks
			// again.
			ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
		}
	}

	public void UnitySimple () {
		_adsController.SHOW_UNITY ();
	}
	public void UnityRewarded () {
		_adsController.SHOW_REWARDED_UNITY ();
	}
	public void Admob () {
		_adsController.SHOW_ADMOB_INTERSTITIAL ();
	}
	public void Chartboost () {
		callAds ();
	}

	public void PrivacyPolicy () {
		Application.OpenURL ("http://examplekidsstudio.example/privacy.html");
	}
}

/*
 * Gates a level-select button on a saved flag. Start reads the bool stored under strPref and shows
 * either the level image with clicks enabled or the lock image. A click on an unlocked button
 * loads levelName and asks the ads controller, if one was found, for an interstitial.
 */
using UnityEngine;

public class Cake_LevelManager : MonoBehaviour {
	public string levelName;
	private SoundController _soundController;
	public string strPref;

	private AdsController _adsController;

	/// <summary>
	/// Set only in Start, and only when the saved flag is true, so a locked button ignores every
	/// click.
	/// </summary>
	private bool canClick;
	public GameObject currentImage, lockImage;

	void Start () {
		FlurryAnalyticsCheck.StartFlurry (Application.loadedLevelName);
		_soundController = GameObject.FindObjectOfType<SoundController> ();
		_adsController = GameObject.FindObjectOfType<AdsController> ();

		if (MyUtils.GetBool (strPref)) {
			canClick = true;
			currentImage.SetActive (true);
			lockImage.SetActive (false);
		} else {
			currentImage.SetActive (false);
			lockImage.SetActive (true);
		}
	}

	void Update () {

	}

	void OnMouseDown(){
		FlurryAnalyticsCheck.EndSessionFlurry ();
		if (canClick == true) {
			Application.LoadLevel(levelName);
			if (_adsController != null) 
			{
				_adsController.SHOW_ADMOB_INTERSTITIAL ();
			}
		}
	}
}

using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// A sidebar topping button that stays locked until a rewarded video is watched; the unlock is kept
/// in PlayerPrefs under keyToCheck. When unlocked, a press hides the button image, shows the brush
/// and tells the raycaster which topping to use. A release over a cupcake then applies that
/// topping.
/// </summary>
public class CupCake_ToppingSelection : MonoBehaviour {

	Image imgOfThis;
	public GameObject moveableMaskBrush;
	public CupCake_CupCakeMoveable _cupCake_CupCakeMoveable;
	public CupCake_RayCastTopping _cupCakeRayCast;
	SoundController soundController;
	public string keyToCheck;
	public GameObject videoIcon;
	AdsController _adsController;

	// Use this for initialization
	void Start () {
		_adsController = FindObjectOfType<AdsController>();
		soundController = FindObjectOfType<SoundController>();
		imgOfThis = GetComponent<Image>();

		if (MyUtils.GetBool(keyToCheck)) {
			videoIcon.SetActive (false);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void ObjectPointerDown (int setTex) {
		if (MyUtils.GetBool(keyToCheck)) {
			imgOfThis.enabled = false;

			_cupCake_CupCakeMoveable.brushInt = setTex;
			moveableMaskBrush.SetActive (true);
			_cupCakeRayCast.selectCup = setTex;
			soundController.PlaySidebarSelectItemSound ();
		} else {
			_adsController.SHOW_REWARDED_UNITY();

			// A locked press requests the rewarded video, and VideoShownE checks the result later.
			StartCoroutine (VideoShownE());
		}
	}

	IEnumerator VideoShownE () {
		yield return new WaitForSeconds (1);

		// Checked only once, 1 second after the request. Any other value leaves the item locked
		// and its video icon visible.
		if (AdsController.videoResult == "Shown") {
			
			videoIcon.SetActive (false);

			MyUtils.SetBool(keyToCheck, true);
		}
	}

	public void ObjectPointerUp () {
		if (MyUtils.GetBool(keyToCheck)) {
			imgOfThis.enabled = true;

			if (_cupCakeRayCast.canDraw) {	
				_cupCakeRayCast.ChangeCup ();
				soundController.PlayDoneEffectSound ();
			} else {
				// Released away from a cupcake: the brush is hidden and nothing is applied.
				moveableMaskBrush.SetActive (false);
			}

		}
	}

}

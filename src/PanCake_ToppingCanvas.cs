/*
 * Handles press and release on one topping icon, gated by the saved flag under keyToCheck. When
 * unlocked, a press hides the icon, shows the brush and passes the item index to both the brush
 * and the ray-caster. A release over the bowl then applies the topping, and a release elsewhere
 * hides the brush. When locked, a press asks for a rewarded video, and the item unlocks if the
 * result reads Shown a second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PanCake_ToppingCanvas : MonoBehaviour {
	Image imgOfThis;
	public GameObject moveableMaskBrush;
	public CupCake_CupCakeMoveable _cupCake_CupCakeMoveable;
	public PanCake_RayCastTopping _panCakeRayCastTopping;
	private SoundController soundController;
	public string keyToCheck;
	public GameObject videoIcon;
	private AdsController _adsController;

	void Start () {
		_adsController = GameObject.FindObjectOfType<AdsController> ();
		soundController = GameObject.FindObjectOfType<SoundController> ();
		imgOfThis = gameObject.GetComponent<Image> ();
		if (MyUtils.GetBool (keyToCheck)) {
			videoIcon.SetActive (false);
		}
	}
	
	void Update () {
	
	}

	public void ObjectPointerDown(int setTex){
		if (MyUtils.GetBool (keyToCheck)) {
			// The icon is re-enabled in ObjectPointerUp.
			imgOfThis.enabled = false;
			_cupCake_CupCakeMoveable.brushInt = setTex;
			moveableMaskBrush.SetActive (true);
			_panCakeRayCastTopping.selectCup = setTex;
			soundController.PlaySidebarSelectItemSound ();
		} else {
			_adsController.SHOW_REWARDED_UNITY ();
			StartCoroutine (VideoShownE());
		}
	}
	/// <summary>
	/// Reads the static video result only once, one second after the request.
	/// </summary>
	IEnumerator VideoShownE(){
		yield return new WaitForSeconds (1f);
		if (AdsController.videoResult == "Shown") {
			videoIcon.SetActive (false);
			MyUtils.SetBool (keyToCheck, true);
		}
	}

	/// <summary>
	/// Does nothing while locked, so a release that follows a video request has no effect.
	/// </summary>
	public void ObjectPointerUp(){
		if (MyUtils.GetBool (keyToCheck)) {
			imgOfThis.enabled = true;
			if (_panCakeRayCastTopping.canDraw) {
				_panCakeRayCastTopping.ChangeItem ();
				soundController.PlayDoneEffectSound ();
			} else {
				moveableMaskBrush.SetActive (false);
				soundController.PlayToolEndSound ();
			}
		}
	}
}

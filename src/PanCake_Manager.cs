/*
 * Drives the pancake-making scene as a timed series of camera tweens and object toggles, with
 * _cakeGameState recording the active stage. Start opens on the sugar box. Other scene scripts
 * move the flow along by calling these methods or sending their names with SendMessage, as the
 * milk box does with CamFryingPan. CakeBaked swaps the pan for the plated pancake and enters
 * CreamTopping. After that, NextState and PreviousState step among the topping stages. GamePlayEnd
 * hides the controls, plays a closing camera move and shows the done popup.
 */
using UnityEngine;
using System.Collections;

public class PanCake_Manager : MonoBehaviour {
	/// <summary>
	/// Baking is set in Start, and CreamTopping is entered only at the end of CakeBakedE. NextState
	/// and PreviousState move only between the last three stages.
	/// </summary>
	public enum CakeGameState{
		Baking,
		CreamTopping,
		FruitTopping,
		TopDecoration
	}

	public CakeGameState _cakeGameState;
	public GameObject cameraGO, creamSidebar, previousStateBtn, forwardStateBtn;
	public GameObject sugarBox, bowlGO, egg1, egg2;
	public Transform posBowlForButter, camSugarBox, camFryingPan, camCupSelection;
	public GameObject cupSelectSideBar, bakingTray, weightMachine;
	/// <summary>
	/// Counts CupCakeSelected calls. The fourth call is the first to pass the check, and every call
	/// after it starts the fill sequence again.
	/// </summary>
	private int cupSelected = 0;
	public Transform mixtureFilling;
	public GameObject pastryBag, doneButton;
	public Transform camPastryBagToCup;
	public GameObject firework, character, donePopup;
	public Transform afterBakedFryingPan, afterBakedCam;
	public GameObject fryingPanBaked;
	public BoxCollider boxColliderOfPan, colliderValueAfterBaked;
	private SoundController soundController;

	private AdsController _adsController;

	public GameObject anchorCamera;
	public GameObject cameraParent;
	public TweenRotation _tweenRotOfCamera;
	public GameObject fryingPanToDisable, plateToEnable, panCake2;
	public TweenRotation _tweenRotOfPanCake;
	/// <summary>
	/// Seconds per sidebar slide; the coroutines wait this same value, so the next step begins as
	/// the slide ends.
	/// </summary>
	private float animSpeed = 0.4f;

	void Start(){
		FlurryAnalyticsCheck.StartFlurry(Application.loadedLevelName);
		soundController = GameObject.FindObjectOfType<SoundController> ();
		_adsController = GameObject.FindObjectOfType<AdsController> ();
		_cakeGameState = CakeGameState.Baking;
		StartCoroutine (CamSugarBoxE());
	}

	void Update(){
		// Z bakes at once: once a press, and only while baking.
		if(Input.GetKeyDown(KeyCode.Z) && _cakeGameState == CakeGameState.Baking){
			CakeBaked();
		}
	}


	/// <summary>
	/// Tweens the camera in local space to the camSugarBox pose over one second, and shows the
	/// sugar box only after the move has had that second to finish.
	/// </summary>
	public IEnumerator CamSugarBoxE(){
		iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", new Vector3(camSugarBox.localPosition.x, camSugarBox.localPosition.y, camSugarBox.localPosition.z), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(cameraGO.gameObject, iTween.Hash("rotation", camSugarBox.localEulerAngles, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);
		sugarBox.SetActive(true);
	}

	/// <summary>
	/// Private but still reachable by name through SendMessage, which is how the milk box starts
	/// the frying-pan view.
	/// </summary>
	void CamFryingPan(){
		StartCoroutine (CamFryingPanE());
	}

	/// <summary>
	/// Waits one second before moving the camera. After the one-second move it hides the scale,
	/// snaps the bowl to its butter position and shows both eggs.
	/// </summary>
	public IEnumerator CamFryingPanE(){
		yield return new WaitForSeconds(1f);
		iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", new Vector3(camFryingPan.localPosition.x, camFryingPan.localPosition.y, camFryingPan.localPosition.z), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(cameraGO.gameObject, iTween.Hash("rotation", camFryingPan.localEulerAngles, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);
		weightMachine.SetActive(false);
		bowlGO.transform.localPosition = new Vector3(posBowlForButter.localPosition.x, posBowlForButter.localPosition.y, posBowlForButter.localPosition.z);
		egg1.SetActive(true);
		egg2.SetActive(true);
	}


	public void CupCakeSelection(){
		StartCoroutine (CupCakeSelectionE ());
	}

	/// <summary>
	/// The tray is activated 0.1 s before the camera starts moving. The sidebar is shown right
	/// after the tween starts, not after the one-second move ends.
	/// </summary>
	IEnumerator CupCakeSelectionE(){
		bakingTray.SetActive (true);
		yield return new WaitForSeconds (0.1f);
		iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", new Vector3(camCupSelection.localPosition.x, camCupSelection.localPosition.y, camCupSelection.localPosition.z), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(cameraGO.gameObject, iTween.Hash("rotation", camCupSelection.localEulerAngles, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		cupSelectSideBar.SetActive (true);
	}

	/// <summary>
	/// Only CreamTopping and FruitTopping move forward; from Baking or TopDecoration the call does
	/// nothing. Entering TopDecoration shows the done button one second later.
	/// </summary>
	public void NextState(){
		if (_cakeGameState == CakeGameState.CreamTopping) {
			_cakeGameState = CakeGameState.FruitTopping;
		}else if (_cakeGameState == CakeGameState.FruitTopping) {
			_cakeGameState = CakeGameState.TopDecoration;
			StartCoroutine (TopDecorationToppingE ());
		}
	}
	/// <summary>
	/// Only TopDecoration and FruitTopping move back. Returning to CreamTopping slides the cream
	/// sidebar in again.
	/// </summary>
	public void PreviousState(){
		if (_cakeGameState == CakeGameState.TopDecoration) {
			_cakeGameState = CakeGameState.FruitTopping;
		} else if (_cakeGameState == CakeGameState.FruitTopping) {
			_cakeGameState = CakeGameState.CreamTopping;
			StartCoroutine (SidebarAnimE (creamSidebar));
		}
	}

	/// <summary>
	/// May run from the Z key or from a message. Each call starts its own CakeBakedE, and the state
	/// leaves Baking only at the end of that coroutine, about three seconds after the call.
	/// </summary>
	public void CakeBaked(){
		Debug.Log ("Cake Baked");
		StartCoroutine (CakeBakedE());
	}

	/// <summary>
	/// Three one-second phases. First the baked pan tweens to its final pose. Then the raw pan is
	/// swapped for the plate and pancake, and the camera moves. Last, the cream sidebar appears and
	/// the state becomes CreamTopping.
	/// </summary>
	IEnumerator CakeBakedE(){
		yield return new WaitForSeconds (1f);
		fryingPanBaked.SetActive(true);
		iTween.MoveTo(fryingPanBaked.gameObject, iTween.Hash("position", afterBakedFryingPan.localPosition, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(fryingPanBaked.gameObject, iTween.Hash("rotation", afterBakedFryingPan.localEulerAngles, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (1f);
		fryingPanToDisable.SetActive (false);
		plateToEnable.SetActive (true);
		panCake2.SetActive (true);
		_tweenRotOfPanCake.enabled = true;
		// Copies only size and center from the reference collider, so the pan's hit area takes
		// that shape for the topping stages.
		boxColliderOfPan.size = colliderValueAfterBaked.size;
		boxColliderOfPan.center = colliderValueAfterBaked.center;
		iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", afterBakedCam.localPosition, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(cameraGO.gameObject, iTween.Hash("rotation", afterBakedCam.localEulerAngles, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (1f);
		creamSidebar.SetActive(true);
		_cakeGameState = CakeGameState.CreamTopping;
	}
		
	private IEnumerator CreamToppingE(){
		yield return new WaitForSeconds (1f);
	}
	private IEnumerator FruitToppingE(){
		yield return new WaitForSeconds (1f);
	}
	private IEnumerator TopDecorationToppingE(){
		yield return new WaitForSeconds (1f);
		doneButton.SetActive(true);
	}

	/// <summary>
	/// Always slides creamSidebar out to x = 300 first, then places go at x = 300, slides it to x =
	/// -100 and settles it at 0 over 0.2 s, which gives a small overshoot. When go is creamSidebar,
	/// as PreviousState passes it, the sidebar is hidden and then re-shown off screen before
	/// sliding back in.
	/// </summary>
	IEnumerator SidebarAnimE(GameObject go){
		iTween.MoveTo(creamSidebar.gameObject, iTween.Hash("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (animSpeed);
		creamSidebar.SetActive (false);
		soundController.PlaySidebarSound ();
		go.transform.localPosition = new Vector3(300f, 0f, 0f);
		go.SetActive (true);
		iTween.MoveTo(go.gameObject, iTween.Hash("position", new Vector3(-100f, 0, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds (animSpeed);
		iTween.MoveTo(go.gameObject, iTween.Hash("position", new Vector3(0f, 0, 0f), "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
	}

	public void RestartLevel(){
		Application.LoadLevel ("Cake_SelectionScreen");
	}


	/// <summary>
	/// Called once per cup chosen. With the counter starting at 0, the fill begins on the fourth
	/// call (4 &gt; 3).
	/// </summary>
	public void CupCakeSelected(){
		cupSelected++;
		if (cupSelected > 3) {
			StartCoroutine (NowFillCupWithMixtureE ());
		}
	}

	/// <summary>
	/// Slides the cup sidebar off to x = 300. After 0.5 s it moves the camera to the pastry-bag
	/// pose in 0.3 s, and only then hands control to the pastry bag by message name.
	/// </summary>
	IEnumerator NowFillCupWithMixtureE(){
		Debug.Log ("Now fill with mixture");
		iTween.MoveTo(cupSelectSideBar.gameObject, iTween.Hash("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", new Vector3(camPastryBagToCup.localPosition.x, camPastryBagToCup.localPosition.y, camPastryBagToCup.localPosition.z), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(cameraGO.gameObject, iTween.Hash("rotation", camPastryBagToCup.localEulerAngles, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.3f);
		pastryBag.SendMessage ("GetControlByPastryBag");
	}

	public void GamePlayEnd(){
		StartCoroutine (GamePlayEndE ());
	}
	/// <summary>
	/// Stops the pancake spin and hides the done and arrow buttons at once, so they cannot be
	/// pressed while the ending plays.
	/// </summary>
	IEnumerator GamePlayEndE(){
		_tweenRotOfPanCake.enabled = false;
		soundController.PlayGoodJobSound ();
		doneButton.SetActive (false);
		iTween.MoveTo(creamSidebar.gameObject, iTween.Hash("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));
		previousStateBtn.SetActive (false);
		forwardStateBtn.SetActive (false);
		yield return new WaitForSeconds (1f);

		Debug.Log ("GamePlay End");
		character.SetActive(true);
		firework.SetActive(true);
		// The anchor, the camera parent and the camera all tween together over two seconds to
		// fixed local poses. The camera's rotation tween is enabled only after they arrive.
		iTween.MoveTo(anchorCamera.gameObject, iTween.Hash("position", new Vector3(9.25f, 2.53f, -0.08f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(anchorCamera.gameObject, iTween.Hash("rotation", new Vector3(60f, 0, 0f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(cameraParent.gameObject, iTween.Hash("position", new Vector3(0f, 0f, 0f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(cameraParent.gameObject, iTween.Hash("rotation", new Vector3(0f, 0, 0f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", new Vector3(0f, -1.2f, 0.86f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(cameraGO.gameObject, iTween.Hash("rotation", new Vector3(0f, 0, 0f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (2f);
		_tweenRotOfCamera.enabled = true;
		// Nine seconds of celebration pass before the ad request, the end of the analytics session
		// and the done popup.
		yield return new WaitForSeconds (9f);

		if (_adsController != null) 
		{
			_adsController.SHOW_UNITY ();
		}

		FlurryAnalyticsCheck.EndSessionFlurry ();
		donePopup.SetActive (true);
	}
	/// <summary>
	/// Shows the done button at once, without the one-second delay that TopDecorationToppingE uses.
	/// </summary>
	public void EnableDoneButton(){
		doneButton.SetActive (true);
	}
}

/*
 * Steers the cupcake scene through its stages by moving the camera with timed tweens and switching
 * scene objects and sidebars on and off. Start points the camera at the sugar box, and further
 * methods move it to the frying pan, to cup selection, to the pastry bag over the cups and, once
 * CakeBaked runs, to the decorating view. _cakeGameState gates the decorating steps: CakeBaked
 * sets CreamTopping, and NextState and PreviousState step between CreamTopping, FruitTopping and
 * TopDecoration, bringing in the matching sidebar. GamePlayEnd hides the sidebars, plays the
 * closing camera move and, after a fixed wait, shows ads and the done popup.
 */
using UnityEngine;
using System.Collections;

public class CupCake_Manager : MonoBehaviour {


	/// <summary>
	/// Stages of play. NextState and PreviousState move only between the last three; Baking holds
	/// until CakeBaked runs.
	/// </summary>
	public enum CakeGameState{
		Baking, CreamTopping, FruitTopping, TopDecoration
	}

	/// <summary>
	/// Read by Update for the Z shortcut and by NextState and PreviousState. NextState does nothing
	/// in Baking or TopDecoration, and PreviousState does nothing in Baking or CreamTopping.
	/// </summary>
	public CakeGameState _cakeGameState;
	/// <summary>
	/// Every camera tween here uses local coordinates, so targets are taken from the local
	/// transforms of the cam* markers.
	/// </summary>
	public GameObject cameraGO;
	public GameObject creamSidebar;
	public GameObject fruitToppingSideBar;
	public GameObject topDecorationSideBar;
	public GameObject previousStateBtn;
	public GameObject forwardStateBtn;
	public GameObject sugarBox;
	public GameObject bowlGO;
	public GameObject egg1;
	public GameObject egg2;
	/// <summary>
	/// The bowl is snapped to this marker's local position in CamFryingPanE.
	/// </summary>
	public Transform posBowlForButter;
	public GameObject weightMachine;
	/// <summary>
	/// These markers act as views: their localPosition and localEulerAngles are the camera's tween
	/// targets.
	/// </summary>
	public Transform camSugarBox;
	public Transform camFryingPan;
	public Transform camCupSelection;

	public GameObject cupSelectSideBar;

	public GameObject bakingTray;
	/// <summary>
	/// Counts CupCakeSelected calls; the fourth starts the mixture filling.
	/// </summary>
	int cupSelected;

	public Transform mixtureFilling;

	public GameObject pastryBag;

	public GameObject doneButton;

	/// <summary>
	/// Marker for the camera view over the cups while the pastry bag fills them.
	/// </summary>
	public Transform camPastryBagToCup;

	public GameObject firework;
	public GameObject character;

	public GameObject donePopup;
	SoundController soundController;
	AdsController _adsController;

	/// <summary>
	/// anchorCamera, cameraParent and cameraGO are all tweened at once in GamePlayEndE; afterwards
	/// _tweenRotOfCamera is enabled.
	/// </summary>
	public GameObject anchorCamera;
	public GameObject cameraParent;
	public TweenRotation _tweenRotOfCamera;
	/// <summary>
	/// Seconds per sidebar slide, and also the wait SidebarAnimE keeps between slides.
	/// </summary>
	float animSpeed=0.4f;

	// Use this for initialization
	void Start () {
		// Call Flurry start method to record start session.
		FlurryAnalyticsCheck.StartFlurry(Application.loadedLevelName);

		// FindObjectOfType returns null when no such object exists. GamePlayEndE checks
		// _adsController for that case.
		soundController = FindObjectOfType<SoundController> ();
		_adsController=FindObjectOfType<AdsController>();
		// Starts in Baking so the Z shortcut works until CakeBaked moves the state on.
		_cakeGameState = CakeGameState.Baking;
		StartCoroutine (CamSugarBoxE ());
	}
	
	// Update is called once per frame
	void Update () {
		// Z bakes at once: once a press, and only while baking.
		if (Input.GetKeyDown (KeyCode.Z) && _cakeGameState == CakeGameState.Baking) {
			CakeBaked();
		}
	}

	public IEnumerator CamSugarBoxE(){
		// Move and rotate both take 1 s, and the 1 s wait below lets them finish before the sugar
		// box appears.
		iTween.MoveTo (cameraGO.gameObject, iTween.Hash ("position", new Vector3(camSugarBox.localPosition.x, camSugarBox.localPosition.y, camSugarBox.localPosition.z), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (cameraGO.gameObject, iTween.Hash ("rotation", camSugarBox.localEulerAngles, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);
		sugarBox.SetActive(true);
	}
	void CamFryingPan(){
		StartCoroutine (CamFryingPanE());
	}
	public IEnumerator CamFryingPanE(){
		// A 1 s wait comes before the camera move. Another 1 s wait covers the move before the
		// weighing machine is hidden and the bowl and eggs are placed.
		yield return new WaitForSeconds(1f);

		iTween.MoveTo (cameraGO.gameObject, iTween.Hash ("position", new Vector3(camFryingPan.localPosition.x, camFryingPan.localPosition.y, camFryingPan.localPosition.z), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (cameraGO.gameObject, iTween.Hash ("rotation", camFryingPan.localEulerAngles, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds(1f);
		weightMachine.SetActive(false);

		// The bowl is set directly rather than tweened, so it jumps to the butter marker in one
		// frame.
		bowlGO.transform.localPosition = new Vector3 (posBowlForButter.localPosition.x, posBowlForButter.localPosition.y, posBowlForButter.localPosition.z);
		egg1.SetActive (true);
		egg2.SetActive (true);
	}
	public void CupCakeSelection(){
		StartCoroutine (CupCakeSelectionE());
	}
	/// <summary>
	/// Called by the pastry bag 2 s after its animation starts. The tray is shown first, then after
	/// 0.1 s the camera moves over 1 s. The cup sidebar is shown at once and does not wait for the
	/// move.
	/// </summary>
	IEnumerator CupCakeSelectionE(){
		bakingTray.SetActive (true);
		yield return new WaitForSeconds (0.1f);
		iTween.MoveTo (cameraGO.gameObject, iTween.Hash ("position", new Vector3(camCupSelection.localPosition.x, camCupSelection.localPosition.y, camCupSelection.localPosition.z), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (cameraGO.gameObject, iTween.Hash ("rotation", camCupSelection.localEulerAngles, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		cupSelectSideBar.SetActive (true);
	}

	/// <summary>
	/// Steps forward only: CreamTopping goes to FruitTopping, and FruitTopping goes to
	/// TopDecoration. Reaching TopDecoration also starts the 1 s timer that shows the done button.
	/// </summary>
	public void NextState(){
		if (_cakeGameState == CakeGameState.CreamTopping) {
			_cakeGameState = CakeGameState.FruitTopping;
			StartCoroutine (SidebarAnimE (fruitToppingSideBar));
		} else if (_cakeGameState == CakeGameState.FruitTopping) {
			_cakeGameState = CakeGameState.TopDecoration;
			StartCoroutine (SidebarAnimE (topDecorationSideBar));
			StartCoroutine (TopDecorationToppingE());
		}
	}
	/// <summary>
	/// Mirror of NextState: TopDecoration goes back to FruitTopping, and FruitTopping goes back to
	/// CreamTopping.
	/// </summary>
	public void PreviousState(){
		if (_cakeGameState == CakeGameState.TopDecoration) {
			_cakeGameState = CakeGameState.FruitTopping;
			StartCoroutine (SidebarAnimE (fruitToppingSideBar));
		} else if (_cakeGameState == CakeGameState.FruitTopping) {
			_cakeGameState = CakeGameState.CreamTopping;
			StartCoroutine (SidebarAnimE (creamSidebar));
		}
	}

	/// <summary>
	/// Each call starts its own coroutine, so a repeated call runs the whole sequence again.
	/// </summary>
	public void CakeBaked(){
		Debug.Log ("Cake Baked");
		StartCoroutine (CakeBakedE ());
	}
	/// <summary>
	/// After 1 s the tray loses its collider, rigidbody and CupCake_BakingPan script, so physics
	/// and that script no longer move it. It is then placed at fixed coordinates, and the cream
	/// stage opens with both arrow buttons.
	/// </summary>
	IEnumerator CakeBakedE(){
		yield return new WaitForSeconds(1f);
		Destroy (bakingTray.GetComponent<BoxCollider> ());
		Destroy (bakingTray.GetComponent<Rigidbody>());
		Destroy (bakingTray.GetComponent<CupCake_BakingPan> ());
		// This camera target and the tray position below are literal values rather than markers,
		// so moving the decorating area in the scene means editing both.
		iTween.MoveTo (cameraGO.gameObject, iTween.Hash ("position", new Vector3(9.25f, 0.05f, 0.61f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (cameraGO.gameObject, iTween.Hash ("rotation", new Vector3(0f, 0f, 0f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		// The tray jumps into place halfway through the 1 s camera move.
		yield return new WaitForSeconds(0.5f);
		bakingTray.transform.localPosition = new Vector3 (9.17f, -0.351f, 0.02f);
		creamSidebar.SetActive (true);
		// Setting CreamTopping here is what lets NextState and PreviousState act and ends the Z
		// shortcut.
		_cakeGameState = CakeGameState.CreamTopping;
		previousStateBtn.SetActive (true);
		forwardStateBtn.SetActive (true);
	}

	IEnumerator CreamToppingE(){
		yield return new WaitForSeconds(1f);
	}
	IEnumerator FruitToppingE(){
		yield return new WaitForSeconds(1f);
	}
	/// <summary>
	/// Shows the done button 1 s after NextState enters TopDecoration.
	/// </summary>
	IEnumerator TopDecorationToppingE(){
		yield return new WaitForSeconds(1f);
		doneButton.SetActive (true);
	}
	/// <summary>
	/// Slides all three decorating sidebars out to x=300 over animSpeed and hides them. go then
	/// slides in from x=300 past centre to x=-100 and settles at 0 in 0.2 s. With animSpeed 0.4 the
	/// swap takes about 1 s. go is hidden with the rest and shown again, so passing the sidebar
	/// already on screen still replays the slide.
	/// </summary>
	IEnumerator SidebarAnimE(GameObject go){
		iTween.MoveTo (creamSidebar.gameObject, iTween.Hash ("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (fruitToppingSideBar.gameObject, iTween.Hash ("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (topDecorationSideBar.gameObject, iTween.Hash ("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(animSpeed);
		creamSidebar.SetActive(false);
		fruitToppingSideBar.SetActive(false);
		soundController.PlaySidebarSound();
		topDecorationSideBar.SetActive(false);
		// Placed off-screen before it is shown, so the slide in starts from x=300 rather than from
		// wherever it was left.
		go.transform.localPosition = new Vector3 (300f, 0f, 0f);
		go.SetActive (true);
		iTween.MoveTo (go.gameObject, iTween.Hash ("position", new Vector3(-100f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(animSpeed);
		iTween.MoveTo (go.gameObject, iTween.Hash ("position", new Vector3(0f, 0f, 0f), "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
	}
	/// <summary>
	/// Loads by scene name, so the name must match a scene in the build.
	/// </summary>
	public void RestartLevel(){
		Application.LoadLevel ("Cake_SelectionScreen");
	}
	/// <summary>
	/// The filling sequence starts once the count passes 3, that is on the fourth pick. Because the
	/// count is never reset, it starts again on any later pick.
	/// </summary>
	public void CupCakeSelected(){
		cupSelected++;
		if (cupSelected > 3) {
			StartCoroutine (NowFillCupWithMixtureE());
		}
	}
	/// <summary>
	/// Slides the cup sidebar out, waits 0.5 s and moves the camera over the cups in 0.3 s. After
	/// waiting for that, it hands control to the pastry bag. GetControlByPastryBag is private in
	/// CupCake_PastryBag, so SendMessage is what reaches it.
	/// </summary>
	IEnumerator NowFillCupWithMixtureE(){
		Debug.Log ("Now fill with mixture");
		iTween.MoveTo (cupSelectSideBar.gameObject, iTween.Hash ("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds(0.5f);
	
		iTween.MoveTo (cameraGO.gameObject, iTween.Hash ("position", new Vector3(camPastryBagToCup.localPosition.x, camPastryBagToCup.localPosition.y, camPastryBagToCup.localPosition.z), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (cameraGO.gameObject, iTween.Hash ("rotation", camPastryBagToCup.localEulerAngles, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
	
		yield return new WaitForSeconds(0.3f);
		pastryBag.SendMessage ("GetControlByPastryBag");
	}
	public void GamePlayEnd(){
		StartCoroutine (GamePlayEndE());
	}
	/// <summary>
	/// The sidebars are only slid out, not deactivated. The arrow buttons are hidden at once so the
	/// stage arrows disappear during the ending.
	/// </summary>
	IEnumerator GamePlayEndE(){
		soundController.PlayGoodJobSound();
		doneButton.SetActive (false);
		iTween.MoveTo (creamSidebar.gameObject, iTween.Hash ("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (fruitToppingSideBar.gameObject, iTween.Hash ("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (topDecorationSideBar.gameObject, iTween.Hash ("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));
		previousStateBtn.SetActive (false);
		forwardStateBtn.SetActive (false);
		yield return new WaitForSeconds(1f);
		Debug.Log ("GamePlay End");

		character.SetActive (true);
		firework.SetActive (true);

		// Three 2 s local tweens run together. The 2 s wait below lets them end before the
		// camera's TweenRotation is enabled.
		iTween.MoveTo (anchorCamera.gameObject, iTween.Hash ("position", new Vector3(9.25f, 2.53f, -0.08f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (anchorCamera.gameObject, iTween.Hash ("rotation", new Vector3(60f, 0f, 0f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));

		iTween.MoveTo (cameraParent.gameObject, iTween.Hash ("position", new Vector3(0f, 0f, 0f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (cameraParent.gameObject, iTween.Hash ("rotation", new Vector3(0f, 0f, 0f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));

		iTween.MoveTo (cameraGO.gameObject, iTween.Hash ("position", new Vector3(0f, -1.2f, 0.86f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (cameraGO.gameObject, iTween.Hash ("rotation", new Vector3(0f, 0f, 0f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds(2f);

		_tweenRotOfCamera.enabled = true;

		// Set before the 9 s wait, so it is stored even if the scene is left during the closing
		// animation.
		MyUtils.SetBool (MyConstants.PAN_CAKE, true);
		yield return new WaitForSeconds(9f);

		// Ads are skipped when Start found no AdsController. The popup and the analytics session
		// end happen either way.
		if (_adsController != null) {
			_adsController.SHOW_UNITY ();
		}
		donePopup.SetActive (true);
		FlurryAnalyticsCheck.EndSessionFlurry();
	}
}

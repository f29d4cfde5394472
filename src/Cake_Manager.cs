/*
 * Runs one cake-decorating scene as a state machine held in _cakeGameState, which every input
 * method checks before acting. Start sets Baking and moves the camera to the oven view. CakeBaked,
 * called from outside or by the Z key, swaps the pan for the cake and brings in the masking
 * sidebar. NextState and PreviousState then walk Masking, FruitTopping, UpperTopping, SideTopping
 * and TopDecoration, sliding in the matching sidebar each time. GameplayEnd hides the controls and
 * sidebars, flies the camera rig to a final view, saves a completion flag, and after a pause shows
 * an ad and the final popup.
 */
using UnityEngine;
using System.Collections;

public class Cake_Manager : MonoBehaviour {

	/// <summary>
	/// Order matters. NextState and PreviousState move one step along this declared order from
	/// Masking to TopDecoration, and Baking is left only through CakeBaked.
	/// </summary>
	public enum CakeGameState
	{
		Baking,
		Masking,
		FruitTopping,
		UpperTopping,
		SideTopping,
		TopDecoration

	}
	public CakeGameState _cakeGameState;

	public GameObject cameraGO;
	public GameObject rayCastToCakeGO;

	/// <summary>
	/// Seconds per sidebar slide. SidebarAnimE, CakeBakedE and GamePlayEndE wait exactly this long
	/// so the next tween starts as the previous one ends.
	/// </summary>
	private float animSpeed = 0.4f;
	public GameObject maskingSidebar;
	public GameObject fruitToppingSideBar;
	public GameObject upperToppingSideBar;
	public GameObject sideToppingSideBar;
	public GameObject topDecorationSideBar;

	public GameObject cakeParent;
	public GameObject bakingPan;

	public GameObject previousStateBtn;
	public GameObject forwardStateBtn;

	public GameObject character;
	public GameObject fireWorkGO;
	public GameObject doneBtn;

	public GameObject finalPopup;
	public GameObject anchorCamera;
	public GameObject cameraParent;

	private AdsController _adsController;
	private SoundController soundController;

	void Start () 
	{
		FlurryAnalyticsCheck.StartFlurry(Application.loadedLevelName);

		soundController = FindObjectOfType<SoundController>();
		_adsController = FindObjectOfType<AdsController>();

		_cakeGameState = CakeGameState.Baking;
		iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", new Vector3(1.725f, 5.66f, 7.62f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
	}

	void Update () 
	{
		// Z bakes at once: once a press, and only while baking.
		if(Input.GetKeyDown(KeyCode.Z) && _cakeGameState == CakeGameState.Baking)
		{
			CakeBaked();
		}
	}

	/// <summary>
	/// From Masking, each call moves one state forward. In TopDecoration or Baking it does nothing.
	/// The state changes at once, but the slide runs about 1 s, so a second press during a slide
	/// starts another SidebarAnimE alongside it.
	/// </summary>
	public void NextState()
	{
		if(_cakeGameState == CakeGameState.Masking)
		{
			_cakeGameState = CakeGameState.FruitTopping;
			StartCoroutine(SidebarAnimE(fruitToppingSideBar));
		}
		else if(_cakeGameState == CakeGameState.FruitTopping)
		{
			_cakeGameState = CakeGameState.UpperTopping;
			StartCoroutine(SidebarAnimE(upperToppingSideBar));
		}
		else if(_cakeGameState == CakeGameState.UpperTopping)
		{
			_cakeGameState = CakeGameState.SideTopping;
			StartCoroutine(SidebarAnimE(sideToppingSideBar));
		}
		else if(_cakeGameState == CakeGameState.SideTopping)
		{
			_cakeGameState = CakeGameState.TopDecoration;
			StartCoroutine(SidebarAnimE(topDecorationSideBar));
			// The done button shows only in the last state. PreviousState hides it again when
			// stepping back out of TopDecoration.
			doneBtn.SetActive(true);
		}
	}

	/// <summary>
	/// Mirror of NextState, one state back per call. Masking and Baking are the ends where nothing
	/// happens.
	/// </summary>
	public void PreviousState()
	{
		if(_cakeGameState == CakeGameState.TopDecoration)
		{
			_cakeGameState = CakeGameState.SideTopping;
			StartCoroutine(SidebarAnimE(sideToppingSideBar));
			doneBtn.SetActive(false);
		}
		else if(_cakeGameState == CakeGameState.SideTopping)
		{
			_cakeGameState = CakeGameState.UpperTopping;
			StartCoroutine(SidebarAnimE(upperToppingSideBar));
		}
		else if(_cakeGameState == CakeGameState.UpperTopping)
		{
			_cakeGameState = CakeGameState.FruitTopping;
			StartCoroutine(SidebarAnimE(fruitToppingSideBar));
		}
		else if(_cakeGameState == CakeGameState.FruitTopping)
		{
			_cakeGameState = CakeGameState.Masking;
			StartCoroutine(SidebarAnimE(maskingSidebar));
		}
	}

	public TweenRotation _tweenRotOfCamera;
	public TweenRotation _tweenRotOfCake;

	public GameObject cameraRotate;

	/// <summary>
	/// _cakeGameState stays Baking until CakeBakedE ends, about 2.4 s later. A call in that window
	/// starts the whole sequence again.
	/// </summary>
	public void CakeBaked()
	{
		Debug.Log("Cake Baked");
		StartCoroutine(CakeBakedE());
		soundController.PlayWeldoneButtonTapSound();
	}

	IEnumerator CakeBakedE()
	{
		bakingPan.SetActive(false);
		cakeParent.SetActive(true);

		yield return new WaitForSeconds(1f);
		rayCastToCakeGO.SetActive(true);
		iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", new Vector3(10.13f, 0.07f, 0.71f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(cameraGO.gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 0f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds(1f);
		
		maskingSidebar.SetActive(true);
		// The sidebar overshoots to x = -100 in animSpeed (0.4 s), then settles at 0 in 0.2 s.
		// This is the same two-step slide SidebarAnimE uses.
		iTween.MoveTo(maskingSidebar.gameObject, iTween.Hash("position", new Vector3(-100f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));		

		yield return new WaitForSeconds(animSpeed);

		iTween.MoveTo(maskingSidebar.gameObject, iTween.Hash("position", new Vector3(0f, 0f, 0f), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
	
		// Set only after every intro tween has started, so NextState and PreviousState stay inert
		// for the 1 + 1 + 0.4 = 2.4 s intro.
		_cakeGameState = CakeGameState.Masking;
	
		previousStateBtn.SetActive(true);
		forwardStateBtn.SetActive(true);
	}

	IEnumerator MaskingE()
	{
		yield return new WaitForSeconds(1f);
	}

	IEnumerator FruitToppingE()
	{
		yield return new WaitForSeconds(1f);
	}

	IEnumerator UpperToppingE()
	{
		yield return new WaitForSeconds(1f);
	}
	IEnumerator SideToppingE()
	{
		yield return new WaitForSeconds(1f);
	}
	IEnumerator TopDecorationToppingE()
	{
		yield return new WaitForSeconds(1f);
	}


	/// <summary>
	/// Sends all five sidebars to x = 300 together, waits animSpeed and deactivates them all. It
	/// then places go at x = 300 and slides it to -100 and back to 0. Because every bar is cleared
	/// first, the caller needn't know which bar is showing. Total time is 0.4 + 0.4 + 0.2 = 1 s.
	/// </summary>
	IEnumerator SidebarAnimE(GameObject go)
	{
		soundController.PlaySidebarSound();
		iTween.MoveTo(maskingSidebar.gameObject, iTween.Hash("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(fruitToppingSideBar.gameObject, iTween.Hash("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));		
		iTween.MoveTo(upperToppingSideBar.gameObject, iTween.Hash("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));		
		iTween.MoveTo(sideToppingSideBar.gameObject, iTween.Hash("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));		
		iTween.MoveTo(topDecorationSideBar.gameObject, iTween.Hash("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));		

		yield return new WaitForSeconds(animSpeed);

		soundController.PlaySidebarSound();
		maskingSidebar.SetActive(false);
		fruitToppingSideBar.SetActive(false);
		upperToppingSideBar.SetActive(false);
		sideToppingSideBar.SetActive(false);
		topDecorationSideBar.SetActive(false);

		// go may have been left at 0 or mid-tween, so its start point is reset before the
		// slide-in.
		go.transform.localPosition = new Vector3(300f, 0f, 0f);
		go.SetActive(true);
		iTween.MoveTo(go.gameObject, iTween.Hash("position", new Vector3(-100f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));		

		yield return new WaitForSeconds(animSpeed);

		iTween.MoveTo(go.gameObject, iTween.Hash("position", new Vector3(0f, 0f, 0f), "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));		
	}

	public void RestartLevel()
	{
		Application.LoadLevel("Cake_SelectionScreen");
	}

	/// <summary>
	/// The step and done buttons are hidden first so no state change can start a new slide while
	/// the sidebars leave. GamePlayEndE then waits out their animSpeed tween.
	/// </summary>
	public void GameplayEnd()
	{
		character.SetActive(true);
		fireWorkGO.SetActive(true);
		doneBtn.SetActive(false);
		previousStateBtn.SetActive(false);
		forwardStateBtn.SetActive(false);

		iTween.MoveTo(maskingSidebar.gameObject, iTween.Hash("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(fruitToppingSideBar.gameObject, iTween.Hash("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));		
		iTween.MoveTo(upperToppingSideBar.gameObject, iTween.Hash("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));		
		iTween.MoveTo(sideToppingSideBar.gameObject, iTween.Hash("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));		
		iTween.MoveTo(topDecorationSideBar.gameObject, iTween.Hash("position", new Vector3(300f, 0f, 0f), "time", animSpeed, "islocal", true, "easetype", iTween.EaseType.linear));		

		StartCoroutine(GamePlayEndE());
		soundController.PlayGoodJobSound();
	}

	/// <summary>
	/// Timeline from GameplayEnd: 0.4 s for the sidebars, then a 2 s camera-rig move, then the flag
	/// is saved, then 9 s more before the ad and popup. The popup appears about 11.4 s after the
	/// call.
	/// </summary>
	IEnumerator GamePlayEndE()
	{
		yield return new WaitForSeconds(animSpeed);
		// Player-driven camera rotation and the cake's spin are stopped before the rig move
		// starts.
		cameraRotate.SetActive(false);
		_tweenRotOfCake.enabled = false;

		// anchorCamera, cameraParent and cameraGO share the same 2 s duration so the nested
		// transforms arrive together.
		iTween.MoveTo(anchorCamera.gameObject, iTween.Hash("position", new Vector3(10.13f, 2.53f, -0.08f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));		
		iTween.RotateTo(anchorCamera.gameObject, iTween.Hash("rotation", new Vector3(60f, 0f, 0f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));		
		
		iTween.MoveTo(cameraParent.gameObject, iTween.Hash("position", new Vector3(0f, 0f, 0f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));		
		iTween.RotateTo(cameraParent.gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 0f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));		
		
		iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", new Vector3(0f, -1.20f, 0.86f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));		
		iTween.RotateTo(cameraGO.gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 0f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));		


		yield return new WaitForSeconds(2f);
		_tweenRotOfCamera.enabled = true;

		// Saved as soon as the camera settles, before the 9 s wait, so leaving the scene early
		// still keeps the flag.
		MyUtils.SetBool(MyConstants.CUP_CAKE, true);

		yield return new WaitForSeconds(9f);
        // The ad is skipped when Start found no AdsController. The session end and popup still
        // follow.
        if (_adsController != null)
        {
            _adsController.SHOW_UNITY();
        }
       
		FlurryAnalyticsCheck.EndSessionFlurry();
		finalPopup.SetActive(true);
	}
}

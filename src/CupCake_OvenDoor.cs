/*
 * Turns vertical mouse drags on the oven door into door swings and runs the timed baking sequence.
 * A downward drag opens the door and sends the pan in, and a later press closes it and arms the
 * oven button. The button starts DoorCloseNowBakingE, and at its end a third downward drag opens
 * the door again and pulls the tray out. canOperate gates all input and is cleared after the first
 * two swings until GetControl sets it. isAnimating blocks drags for 1.2 s after each swing.
 */
using UnityEngine;
using System.Collections;

public class CupCake_OvenDoor : MonoBehaviour {
	/// <summary>
	/// Master gate for drags. It is cleared after the first two swings and set again by GetControl
	/// or at the end of baking.
	/// </summary>
	public bool canOperate;
	/// <summary>
	/// These flags mark which swings are done. With their starting values, only the first opening
	/// drag can fire.
	/// </summary>
	public bool dragUp=true;
	public bool dragDown;
	public bool dragDownAgain=true;
	bool mouseDown;

	/// <summary>
	/// Pointer position at the press. Each frame's y difference from it decides whether a swing
	/// fires.
	/// </summary>
	Vector2 previousPos;
	Vector2 currentPos;
	bool isAnimating;

	public CupCake_BakingPan _cakeBakingPan;
	public GameObject cameraGO;
	public TweenRotation tweenRotFan;
	public GameObject[] cakeBakedOfBakingPan;
	public CupCake_OvenButton _cakeOvenButton;
	public Light ovenLight;

	SoundController soundController;
	// Use this for initialization
	void Start () {
		soundController = FindObjectOfType<SoundController> ();	
	}
	void GetControl(){
		canOperate = true;
	}
	// Update is called once per frame
	void Update () {
		if (canOperate && mouseDown && !dragDown) {
			currentPos = Input.mousePosition;
			// Screen y grows upward, so a drop of more than 15 pixels since the press counts as a
			// downward drag. The door then tilts to 85 degrees and the pan is sent in.
			if (currentPos.y - previousPos.y < -15f && !dragDown && !isAnimating) {
				dragDown=true;
				isAnimating=true;
				mouseDown=false;
				canOperate=false;
				iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3(85f,0f,0f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
				StartCoroutine (AnimationRunningE());
				_cakeBakingPan.EnterBakingPan();
				soundController.PlayOvenDoorSound();
			}
		}else if (canOperate && mouseDown && !dragUp) {
			currentPos = Input.mousePosition;
			// Any held press whose y has not risen 15 pixels or more closes the door, including
			// one that does not move. This branch is reachable only after dragDown is set.
			if (currentPos.y - previousPos.y < 15f && dragDown && !isAnimating) {
				dragUp=true;
				isAnimating=true;
				mouseDown=false;
				canOperate=false;
				iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3(0f,0f,0f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
				StartCoroutine (AnimationRunningE());
				// Closing the door is what arms the oven button.
				_cakeOvenButton.CanStartOven();
				soundController.PlayOvenDoorSound();
			}
		}

		// This is a separate if, not an else-if, so it is checked in the same frame. It becomes
		// live only when DoorCloseNowBakingE clears dragDownAgain, and this swing leaves
		// canOperate set.
		if (canOperate && mouseDown && !dragDownAgain) {
			currentPos = Input.mousePosition;
			if (currentPos.y - previousPos.y < -15f && !dragDownAgain && !isAnimating) {
				dragDownAgain=true;
				isAnimating=true;
				mouseDown=false;
				iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3(85f,0f,0f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
				StartCoroutine (AnimationRunningE());
				_cakeBakingPan.PulloutBakingTrayFromOven();
				soundController.PlayOvenDoorSound();
			}
		}	
	}
	public void DoorCloseNowBaking(){
		StartCoroutine(DoorCloseNowBakingE());
	}
	IEnumerator DoorCloseNowBakingE(){
		yield return new WaitForSeconds(0.5f);

		// The tween carries its own 1 s delay. After the 0.5 s and 0.7 s waits, the light turns on
		// at 1.2 s, about 0.3 s before the camera starts moving.
		iTween.MoveTo (cameraGO.gameObject, iTween.Hash ("position", new Vector3(1.88f, 3.7f, 10.3f), "time", 0.7f, "islocal", true, "delay", 1f, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds(0.7f);

		ovenLight.enabled = true;
		yield return new WaitForSeconds(2f);

		soundController.PlayBakingSound();
		tweenRotFan.enabled = true;
		for (int i=0; i<cakeBakedOfBakingPan.Length; i++) {
			cakeBakedOfBakingPan [i].SetActive (true);
		}
		yield return new WaitForSeconds(6f);

		soundController.StopBakingSound();
		// Lowers the intensity by 0.1 forty times over about 1.2 s, a total drop of 4 from
		// whatever it was.
		for (int i=0; i<40; i++) {
			ovenLight.intensity=ovenLight.intensity-0.1f;
			yield return new WaitForSeconds(0.03f);
		}
		ovenLight.enabled = false;
		tweenRotFan.enabled = false;

		yield return new WaitForSeconds(2f);
		// With the 1 s delay and 1.5 s duration, the door is re-armed about 1 s before the camera
		// stops.
		iTween.MoveTo (cameraGO.gameObject, iTween.Hash ("position", new Vector3(1.88f, 2.35f, 7.9f), "time", 1.5f, "islocal", true, "delay", 1f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1.5f);

		dragDownAgain=false;
		canOperate=true;
		_cakeOvenButton.SwitchOffOven();
	}
	void OnMouseDown(){
		if (canOperate) {
			mouseDown = true;
			Debug.Log ("downMouse");				
			previousPos = Input.mousePosition;
		}
	}
	void OnMouseUp(){
		// Release always clears mouseDown, so each swing needs a fresh press.
		mouseDown = false;
		if (canOperate) {

		}
	}
	/// <summary>
	/// 1.2 s is slightly longer than the 1 s swing tween.
	/// </summary>
	IEnumerator AnimationRunningE(){
		yield return new WaitForSeconds(1.2f);
		isAnimating=false;
	}
	public void OvenDoorClosed(){
		iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3(0f,0f,0f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
	}
}

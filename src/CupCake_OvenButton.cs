/*
 * Toggles the oven button's texture on click. The first click lights it and tells the oven door to
 * start baking, and a click while canIgniteOff is set turns it back off and stops the stove sound.
 */
using UnityEngine;

public class CupCake_OvenButton : MonoBehaviour {
	public Texture2D texButtonOff;
	public Texture2D texButtonOn;
	public Material mat;
	public bool canIgniteOn=true;
	public bool canIgniteOff;
	public CupCake_OvenDoor _cupCakeOvenDoor;
	SoundController soundController;
	// Use this for initialization
	void Start () {
		soundController = FindObjectOfType<SoundController> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown(){
		if (canIgniteOn) {
			canIgniteOn=false;
			mat.SetTexture("_MainTex",texButtonOn);
			_cupCakeOvenDoor.DoorCloseNowBaking();
		}else if (canIgniteOff) {
			canIgniteOff=false;
			mat.SetTexture("_MainTex",texButtonOff);
			soundController.StopStoveOnSound();
		}
	}
	public void CanStartOven(){
		canIgniteOn = true;
	}
	/// <summary>
	/// Sets the off texture without changing canIgniteOn or canIgniteOff.
	/// </summary>
	public void SwitchOffOven(){
		mat.SetTexture("_MainTex",texButtonOff);
	}

}

/*
 * Oven switch that swaps its material texture. While canIgniteOn is set, a click starts the door's
 * baking sequence. The door re-arms it with CanStartOven and shows the off texture with
 * SwitchOffOven.
 */
using UnityEngine;

public class Cake_OvenButton : MonoBehaviour {

	public Texture2D texButtonOff;
	public Texture2D texButtonOn;
	public Material mat;

	public bool canIgniteOff = false;
	public bool canIgniteOn = true;

	public Cake_OvenDoor _cakeOvenDoor;
	private SoundController soundController;


	void Start () 
	{
		soundController = FindObjectOfType<SoundController>();		
	}

	void Update () 
	{
	
	}

	void OnMouseDown()
	{
		if(canIgniteOn)
		{
			// Disarmed before baking starts, so clicks during the bake do nothing until
			// CanStartOven runs again.
			canIgniteOn = false;
			mat.SetTexture("_MainTex", texButtonOn);
			_cakeOvenDoor.DoorCloseNowBaking();
		}
		else if(canIgniteOff)
		{
			canIgniteOff = false;
			mat.SetTexture("_MainTex", texButtonOff);
		}

	}

	public void CanStartOven()
	{
		canIgniteOn = true;	
	}

	public void SwitchOffOven()
	{
		mat.SetTexture("_MainTex", texButtonOff);
	}
}

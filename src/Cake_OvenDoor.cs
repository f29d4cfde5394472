/*
 * Turns vertical mouse drags on the oven door into a fixed sequence. A downward drag opens the
 * door and puts the pan in. An upward drag closes it and arms the oven button. The button's
 * DoorCloseNowBaking runs the timed bake with light, fan and camera. A last downward drag opens
 * the door again to pull the tray out. dragDown, dragUp and dragDownAgain each mark one step done,
 * canOperate gates input between steps, and isAnimating blocks a new step while the door still
 * rotates.
 */
using UnityEngine;
using System.Collections;

public class Cake_OvenDoor : MonoBehaviour {

	/// <summary>
	/// Starts false, so drags are ignored until GetControl or the end of the bake sets it.
	/// </summary>
	public bool canOperate = false;
	public bool dragDown = false;
	public bool dragUp = true;
	/// <summary>
	/// Starts true and is cleared only at the end of the bake, which unlocks the final opening
	/// drag.
	/// </summary>
	public bool dragDownAgain = true;
	private bool mouseDown = false;
	private Vector2 previousPos; 
	private Vector2 currentPos;
	private bool isAnimating;

	public Cake_BakingPan _cakeBakingPan;

	public GameObject cameraGO;
	public TweenRotation tweenRotFan;

	public GameObject cakeBakedOfBakingPan;

	public Cake_OvenButton _cakeOvenButton;
	public Light ovenLight;
	private SoundController soundController;

	void Start () 
	{
		soundController = FindObjectOfType<SoundController>();		
	}	

	void GetControl()
	{
		canOperate = true;
	}

	void Update () 
	{
		if(canOperate && mouseDown && !dragDown)
		{
			currentPos = Input.mousePosition;

			// Measured from the position stored at the press. A drop of more than 15 pixels
			// triggers: from y 400 to 380 is -20.
			if(currentPos.y - previousPos.y < -15f && !dragDown && !isAnimating)
			{
				dragDown = true;
				isAnimating = true;
				// Clearing mouseDown and canOperate stops the same press from firing another step.
				mouseDown = false;
				canOperate = false;
				iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(85,0,0), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));		
				StartCoroutine(AnimationRunningE());
				_cakeBakingPan.EnterBakingPan();
				soundController.PlayOvenDoorSound();
			}
		}

		else if(canOperate && mouseDown && !dragUp)
		{
			currentPos = Input.mousePosition;

			if(currentPos.y - previousPos.y < 15f && dragDown && !isAnimating)
			{
				dragUp = true;
				isAnimating = true;
				mouseDown = false;	
				canOperate = false;
				iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0,0,0), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));		
				StartCoroutine(AnimationRunningE());		
				// Closing the door is what lets the oven button start baking.
				_cakeOvenButton.CanStartOven();
				soundController.PlayOvenDoorSound();
			}
		}

		// A separate if, not else, so it is checked in the same frame as the branches above. This
		// step leaves canOperate set.
		if(canOperate && mouseDown && !dragDownAgain)
		{
			currentPos = Input.mousePosition;

			if(currentPos.y - previousPos.y < -15f && !dragDownAgain && !isAnimating)
			{
				dragDownAgain = true;
				isAnimating = true;
				mouseDown = false;				
				iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(85,0,0), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));		
				StartCoroutine(AnimationRunningE());
				_cakeBakingPan.PulloutBakingTrayFromOven();
				soundController.PlayOvenDoorSound();

			}
		}
	}

	public void DoorCloseNowBaking()
	{
		StartCoroutine(DoorCloseNowBakingE());
	}

	/// <summary>
	/// Timeline: after 0.5 s the camera tween waits its own 1 s delay and runs 0.7 s (1.5 to 2.2
	/// s). The light turns on at 1.2 s, and the sound, fan and baked cake appear at 3.2 s for a 6 s
	/// bake.
	/// </summary>
	IEnumerator DoorCloseNowBakingE()
	{
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", new Vector3(1.88f, 3.7f, 10.3f), "time", 0.7f, "islocal", true, "delay", 1f, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds(0.7f);
		ovenLight.enabled = true;
		yield return new WaitForSeconds(2f);
		soundController.PlayBakingSound();
		tweenRotFan.enabled = true;
		cakeBakedOfBakingPan.SetActive(true);
		yield return new WaitForSeconds(6f);
		// Dims the light in 40 steps of 0.1 over about 1.2 s (40 × 0.03), 4 units in total, before
		// switching it off.
		for(int i=0;i<40;i++)
		{				
			ovenLight.intensity -= 0.1f;
			yield return new WaitForSeconds(0.03f);
		}	
		ovenLight.enabled = false;
		soundController.StopBakingSound();
		tweenRotFan.enabled = false;


		yield return new WaitForSeconds(2f);		
		iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", new Vector3(1.88f, 2.35f, 7.9f), "time", 1.5f, "islocal", true, "delay", 1f, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds(1.5f);

		// Runs about 13.9 s after the call, while the last camera move, delayed 1 s, is still
		// under way.
		dragDownAgain = false;
		canOperate = true;

		_cakeOvenButton.SwitchOffOven();
	}


	/// <summary>
	/// Stores the press position that Update measures drags from. Presses while canOperate is false
	/// are ignored.
	/// </summary>
	void OnMouseDown()
	{			
			if(canOperate)
			{
			mouseDown = true;
				Debug.Log("downMouse");
				previousPos = Input.mousePosition;
			}

	}

	void OnMouseUp()
	{
		mouseDown = false;
		if(canOperate)
		{

		}
	}

	/// <summary>
	/// Clears isAnimating 1.2 s after a step, 0.2 s after the 1 s door rotation ends.
	/// </summary>
	IEnumerator AnimationRunningE()
	{
		yield return new WaitForSeconds(1.2f);
		isAnimating = false;
	}


	public void OvenDoorClosed()
	{
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0,0,0), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));		
	}
}

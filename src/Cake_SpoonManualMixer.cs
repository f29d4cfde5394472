/*
 * While the spoon is held, turns the bowl anchor to face the pointer around the world down axis
 * and plays the mixer sound only on frames where the pointer moved.
 */
using UnityEngine;

public class Cake_SpoonManualMixer : MonoBehaviour {

	public GameObject bowlItemAnchor;
	private bool canMove;
	private Vector2 currentPos;
	private Vector2 previousPos;
	private SoundController soundController;

	void Start () 
	{
		soundController = FindObjectOfType<SoundController>();
	}

	void Update () 
	{
		if(canMove)
		{
			currentPos = Input.mousePosition;

			// previousPos starts at zero, so the first held frame nearly always counts as
			// movement. A still pointer stops the sound.
			if(currentPos !=  previousPos)
			{
				soundController.PlayManualMixerSound();
				Vector3 dir = Input.mousePosition - Camera.main.WorldToScreenPoint(bowlItemAnchor.transform.position);
				// Only x and y enter Atan2. A pointer 100 px right of the anchor gives 0°, and one
				// 100 px above gives 90°.
				var angle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg;
				bowlItemAnchor.transform.rotation = Quaternion.AngleAxis(angle, Vector3.down);
				previousPos = currentPos;
			}
			else
			{
				soundController.StopManualMixerSound();
			}
		}
	}

	void OnMouseDown()
	{
		canMove = true;
	}

	void OnMouseUp()
	{
		canMove = false;
		soundController.StopManualMixerSound();
	}
}

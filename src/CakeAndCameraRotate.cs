using UnityEngine;

/// <summary>
/// Turns cameraParent, the camera rig's parent, about the vertical axis by the pointer's horizontal
/// movement while the button is held. The object it sits on is the switch: the tools deactivate it
/// while held, and RayCastToCake disables it while the pointer is over the cake, so they draw instead.
/// </summary>
public class CakeAndCameraRotate : MonoBehaviour {

	/// <summary>
	/// Degrees turned per pixel of horizontal pointer movement.
	/// </summary>
	public float speed = 0.5f;
	public GameObject cameraParent;
	private Vector3 previousPos;

	// Re-enabled in the middle of a drag, the turn goes on from the pointer's position now.
	void OnEnable () {
		previousPos = Input.mousePosition;
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			previousPos = Input.mousePosition;
		}
		if (Input.GetMouseButton (0)) {
			float deltaX = Input.mousePosition.x - previousPos.x;
			cameraParent.transform.localRotation = Quaternion.AngleAxis (-deltaX * speed, Vector3.up) * cameraParent.transform.localRotation;
			previousPos = Input.mousePosition;
		}
	}
}

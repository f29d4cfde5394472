using UnityEngine;

/// <summary>
/// Turns the object that carries the cake and the camera view about the vertical axis by the
/// pointer's horizontal movement while the button is held. RayCastToCake disables it while the
/// pointer is over the cake, so the tools draw instead.
/// </summary>
public class CakeAndCameraRotate : MonoBehaviour {

	/// <summary>
	/// Degrees turned per pixel of horizontal pointer movement.
	/// </summary>
	public float speed = 0.5f;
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
			transform.localRotation = Quaternion.AngleAxis (-deltaX * speed, Vector3.up) * transform.localRotation;
			previousPos = Input.mousePosition;
		}
	}
}

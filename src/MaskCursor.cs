/*
 * Paints masks while in the Masking state. While the mouse is held, canMask is set and the cake
 * raycast allows drawing, a mask prefab is spawned under containerOfMask each time this cursor has
 * moved. Touching another MaskQuad whose name differs from the last spawned mask destroys it.
 */
using UnityEngine;

public class MaskCursor : MonoBehaviour {

	/// <summary>
	/// An index into maskObject; Mask1 and Mask2 only ever pick 1 or 2.
	/// </summary>
	public int maskNo = 1;

	public GameObject[] maskObject;
	Vector2 currentPos;
	Vector2 previousPos;
	GameObject go;
	public Transform containerOfMask;
	public RayCastToCake _rayCastToCake;
	public Cake_Manager _cakeManager;
	public bool canMask;

	void Start () {
		currentPos = transform.localPosition;
		previousPos = transform.localPosition;
	}

	void Update () {
		if (Input.GetMouseButton(0) && _cakeManager._cakeGameState == Cake_Manager.CakeGameState.Masking && canMask) {
			GenerateMask ();
		}
	}

	void OnTriggerEnter (Collider other) {
		if (_cakeManager._cakeGameState == Cake_Manager.CakeGameState.Masking && canMask && other.gameObject.tag == ("MaskQuad") && other.gameObject.name != go.gameObject.name ) {
				if (!_rayCastToCake.canDraw) {
					return;
				}

				Destroy (other.gameObject);
		}
	}

	void GenerateMask () {
		if (_rayCastToCake.canDraw) {
			// Only x and y are compared, so a change in z alone spawns nothing.
			if (currentPos.x != transform.localPosition.x || currentPos.y != transform.localPosition.y) {
				go = Instantiate (maskObject[maskNo]);
				go.transform.parent = containerOfMask.transform;
				go.transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0);
				currentPos = transform.localPosition;
			}
		}
	}

	public void Mask1 () {
		maskNo = 1;
	}

	public void Mask2 () {
		maskNo = 2;
	}

}

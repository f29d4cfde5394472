/*
 * Each frame, casts a ray from the mouse through the camera. canDraw is true only while the first
 * object hit is tagged "CupCake". ChangeCup then puts the selected topping on the last cupcake hit
 * and turns this object off 1 second later.
 */
using UnityEngine;
using System.Collections;

public class CupCake_RayCastTopping : MonoBehaviour {

	public int childIndex;
	public Camera camera;
	RaycastHit hit;
	public bool canDraw;
	/// <summary>
	/// Set by CupCake_ToppingSelection to the index of the chosen topping.
	/// </summary>
	public int selectCup;
	SoundController soundController;

	void Start () {
		soundController = FindObjectOfType<SoundController>();
	}

	void Update () {
		Ray ray = camera.ScreenPointToRay(Input.mousePosition);
		Debug.DrawRay(ray.origin, ray.direction * 10, Color.yellow);
		// When the ray hits nothing, canDraw is cleared too, so a release there applies nothing.
		if (Physics.Raycast(ray, out hit))
		{
			Debug.Log ("Ray Hit " + hit.transform.name);
			if (hit.transform.tag == "CupCake") {
				Debug.Log (hit.transform.name);
				canDraw = true;
			} else {
				canDraw = false;
			}
		} else {
			canDraw = false;
		}
	}

	public void ChangeCup(){
		// Follows the last hit cupcake to its "AfterBaking" child, then to that child's child at
		// childIndex, and turns on topping selectCup there. This relies on the caller checking
		// canDraw first, because hit keeps whatever the last raycast stored.
		hit.transform.FindChild("AfterBaking").transform.GetChild(childIndex).GetComponent<CupCake_Topping>().EnableItem(selectCup);

		Debug.Log (hit.transform.gameObject.name + " changeCupCalled");

		StartCoroutine (DisableLaterE ());
	}

	IEnumerator DisableLaterE () {
		yield return new  WaitForSeconds (1);
		gameObject.SetActive (false);
	}
}

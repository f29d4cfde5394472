/*
 * Each frame casts a ray from the pointer through the given camera and sets canDraw only while the
 * first hit is tagged PanCakeBowl. ChangeItem passes selectCup, which the topping canvas sets on
 * press, to the liquid topping and deactivates this object a second later.
 */
using UnityEngine;
using System.Collections;

public class PanCake_RayCastTopping : MonoBehaviour {
	public Camera camera;
	private RaycastHit hit;
	public bool canDraw;
	public int selectCup;
	private SoundController soundController;

	public PanCake_LiquidTopping _panCakeLiquidTopping;

	void Start () {
		soundController = GameObject.FindObjectOfType<SoundController> ();
	}
	
	void Update () {
		Ray ray = camera.ScreenPointToRay(Input.mousePosition);
		Debug.DrawRay(ray.origin, ray.direction * 10, Color.yellow);
		if (Physics.Raycast(ray, out hit)) 
		{
			Debug.Log ("Ray Hit " + hit.transform.name);
			if (hit.transform.tag == "PanCakeBowl") 
			{
				Debug.Log (hit.transform.name);
				canDraw = true;
			} 
			else 
			{
				canDraw = false;
			}

		}
		else
		{
			// Nothing under the pointer: a release here pours nothing.
			canDraw = false;
		}
	}

	public void ChangeItem()
	{
		_panCakeLiquidTopping.EnableTopping (selectCup);
		// Reads the name from the hit stored by the last Update raycast.
		Debug.Log (hit.transform.gameObject.name + " changeCupCalled");
		StartCoroutine (DisableLaterE ());
	}

	IEnumerator DisableLaterE(){
		yield return new WaitForSeconds (1f);
		this.gameObject.SetActive (false);
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Casts a ray from the mouse every frame and remembers the last hit, so that ChangeCup can act on
/// the cup under the pointer.
/// </summary>
public class CupCake_RayCast : MonoBehaviour {
	public Camera camera;
	RaycastHit hit;
	public bool canDraw;
	public int selectCup;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Ray ray = camera.ScreenPointToRay (Input.mousePosition);
		Debug.DrawRay (ray.origin, ray.direction* 10, Color.yellow);
		// When nothing is hit, canDraw is cleared, so a release there changes no cup.
		if(Physics.Raycast(ray, out hit)){
			Debug.Log("Ray Hit "+hit.transform.name);
			if(hit.transform.tag == "CupCake")
			{
				Debug.Log(hit.transform.name);
				canDraw=true;
			}
			else {
				canDraw=false;
			}
		}
		else {
			canDraw=false;
		}
	}
	public void ChangeCup(){
		// Acts on the last object hit, which must have a CupCake_CupCakeSelect component.
		hit.transform.gameObject.GetComponent<CupCake_CupCakeSelect> ().EnableCup (selectCup);
		Debug.Log(hit.transform.gameObject.name+" changeCupCalled");
		StartCoroutine (DisableLaterE());
	}
	IEnumerator DisableLaterE(){
		yield return new WaitForSeconds(1f);
		gameObject.SetActive (false);
	}
}

/*
 * Takes over the pancake step when GetControl is invoked. After a one-second pause, the camera
 * glides to the stove marker over one second, and one second after that the stove ignitor may be
 * used. StartBaking shows the pancake object one second after it is called.
 */
using UnityEngine;
using System.Collections;

public class PanCakeFryingPan : MonoBehaviour {

	public bool canControl;

	public GameObject cameraGO;

	public PanCake_StoveIgnitor _panCakeStoveIgnitor;
	public Transform stovePos;

	public GameObject panCake;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void GetControl () {
		canControl = true;
		
		StartCoroutine (ForStovePosE());
	}
	
	IEnumerator ForStovePosE() {
		yield return new WaitForSeconds (1f);
		iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", stovePos.localPosition, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (cameraGO.gameObject,iTween.Hash( "rotation",stovePos.localEulerAngles, "time",1f, "islocal",true, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds (1f);
		
		// Set only after the camera tween has had its full second, so the ignitor cannot be used
		// while the camera is still moving.
		_panCakeStoveIgnitor.canControl = true;
		
	}

	public void StartBaking() {
		StartCoroutine (StartBakingE());
	}
	
	IEnumerator StartBakingE() {
		yield return new WaitForSeconds (1f);
		panCake.SetActive (true);
	}


}

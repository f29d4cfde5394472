/*
 * Makes the stove knob a two-tap switch once canControl is set. The first tap lights the flame,
 * swaps the knob texture, starts the stove sound and runs the pan sequence. A later tap turns
 * everything off and sends CakeBaked to the manager.
 */
using UnityEngine;
using System.Collections;

public class PanCake_StoveIgnitor : MonoBehaviour {
	public GameObject fireFlameGO;
	bool canIgniteOn = true;
	public bool canIgniteOff;
	public Texture2D texButtonOff, texButtonOn;
	public Material mat;
	public GameObject panCakePanGO;
	public bool canControl;
	public Transform panPosOnStove;
	public GameObject manager;
	private SoundController soundController;

	void Start () {
		soundController = GameObject.FindObjectOfType<SoundController> ();
	}

	void Update () {
	
	}

	void OnMouseDown(){
		if(canControl){
			Debug.Log ("Ignition");
			// The on branch runs only once, because canIgniteOn is never set back to true.
			if(canIgniteOn == true){
				canIgniteOn = false;
				fireFlameGO.SetActive(true);
				mat.SetTexture("_MainTex", texButtonOn);
				StartCoroutine(FryingPanAnimE());
				soundController.PlayStoveOnSound();
			}else if (canIgniteOff == true){
				canIgniteOff = false;
				mat.SetTexture("_MainTex", texButtonOff);
				fireFlameGO.SetActive(false);
				soundController.StopStoveOnSound();
				manager.gameObject.SendMessage("CakeBaked");
			}
		}
	}

	IEnumerator FryingPanAnimE(){
		yield return new WaitForSeconds (1.5f);
		panCakePanGO.SetActive (true);
		iTween.MoveTo(panCakePanGO.gameObject, iTween.Hash("position", panPosOnStove.localPosition, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.9f);
		// The flame object is hidden as the pan lands, before baking is messaged.
		fireFlameGO.SetActive(false);
		panCakePanGO.gameObject.SendMessage ("StartBaking");
		yield return new WaitForSeconds (5f);
		canIgniteOff = true;
	}
}

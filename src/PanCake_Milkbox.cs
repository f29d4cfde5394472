/*
 * Runs the milk-pouring step. On Start it frames the milk box, sends the measuring tool back,
 * brings the bowl into place and only then lets the box be dragged. A drag that enters a trigger
 * tagged BowlMilkBox locks the box and plays a fixed pour sequence. After the pour the box returns
 * to its rest point, messages the manager to go on to the frying pan and deactivates.
 * canTransferMixture gates every input handler, so taps before setup or after the pour have no
 * effect.
 */
using UnityEngine;
using System.Collections;

public class PanCake_Milkbox : MonoBehaviour {

	public GameObject milkBoxCollider, bowlGO, measuringTool;
	public Transform bowlForMilk, milkAnim;
	public TweenPosition myTweenPos;
	public GameObject cameraGO;
	public Transform camForMilkbox, camForMilkAnim;
	public GameObject bowlMilk, capMilkbox;
	public TweenPosition tweenOfCap;
	public Transform measuringToolReturnPos;
	/// <summary>
	/// Limits the cap tween and cap removal to the first usable tap.
	/// </summary>
	private bool isFirstTap = true;
	bool canTransferMixture;
	Vector3 screenSpace;
	Vector3 offset;
	public GameObject liquidDrop;
	public Animation _animations;
	public GameObject panCakeManager;
	private SoundController soundController;

	void Start () {
		StartCoroutine (MilkboxE ());
		soundController = GameObject.FindObjectOfType<SoundController> ();
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Staggered timing: the camera moves for 1 s, the bowl starts its 0.6 s move 0.7 s into the
	/// tool's move, and dragging opens once the bowl arrives.
	/// </summary>
	IEnumerator MilkboxE(){
		iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", camForMilkbox.localPosition, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(cameraGO.gameObject, iTween.Hash("rotation", camForMilkbox.localEulerAngles, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (1f);
		iTween.MoveTo(measuringTool.gameObject, iTween.Hash("position", measuringToolReturnPos.localPosition, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.7f);
		iTween.MoveTo(bowlGO.gameObject, iTween.Hash("position", bowlForMilk.localPosition, "time", 0.6f, "islocal", true, "easetype", iTween.EaseType.linear));
		milkBoxCollider.SetActive (true);
		myTweenPos.enabled = true;

		yield return new WaitForSeconds (0.6f);
		canTransferMixture = true;
	}

	void OnMouseDrag(){
		if (canTransferMixture) {
			// Keeps the box at its own screen depth so the drag follows the cursor in x and y
			// only, with the point that was grabbed kept under the pointer.
			Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
			transform.position = new Vector3(curPosition.x, curPosition.y, transform.position.z);
		}
	}

	void OnMouseDown() {
		if (canTransferMixture) {
			// Stores the box's screen depth and the gap between its centre and the pointer, which
			// OnMouseDrag reuses so the box does not jump to the cursor.
			screenSpace = Camera.main.WorldToScreenPoint(transform.position);
			offset = transform.position - Camera.main.ScreenToWorldPoint(new	Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));
		}
		if (canTransferMixture && isFirstTap) {
			isFirstTap = false;
			tweenOfCap.enabled = true;
			// The cap is destroyed 1.5 s later, giving its tween time to play.
			Destroy (capMilkbox.gameObject, 1.5f);
		}
	}
	/// <summary>
	/// A release that did not reach the bowl sends the box back to its tween's end point in 0.5 s.
	/// </summary>
	void OnMouseUp() {
		if (canTransferMixture) {
			iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(myTweenPos.to.x, myTweenPos.to.y, myTweenPos.to.z), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "BowlMilkBox"){
			if (canTransferMixture) {
				// Clearing the flag first means no later trigger contact or drag can start the
				// pour again.
				canTransferMixture = false;
				StartCoroutine (MilkTransferAnimE ());
				milkBoxCollider.SetActive (false);
			}
		}
	}

	/// <summary>
	/// About 11.7 s of fixed waits. The box moves to the pour pose, the camera closes in, and the
	/// box tilts. Then the sound and stream start, the bowl's milk appears, and a clip plays.
	/// Finally the stream and sound stop, and the box goes upright to its rest point.
	/// </summary>
	IEnumerator MilkTransferAnimE(){
		yield return new WaitForSeconds (0.1f);
		iTween.MoveTo(this.gameObject, iTween.Hash("position", milkAnim, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", camForMilkAnim.localPosition, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(cameraGO.gameObject, iTween.Hash("rotation", camForMilkAnim.localEulerAngles, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (1f);
		iTween.RotateTo(this.gameObject, iTween.Hash("rotation", milkAnim.localEulerAngles, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.6f);
		soundController.PlayLiquidTransfer ();
		liquidDrop.SetActive (true);
		yield return new WaitForSeconds (1f);
		bowlMilk.SetActive (true);
		yield return new WaitForSeconds (4f);
		_animations.Play("Take 0010");
		yield return new WaitForSeconds(0.5f);
		soundController.StopLiquidTransferSound ();
		liquidDrop.SetActive (false);
		iTween.MoveTo(this.gameObject, iTween.Hash("position", myTweenPos.to, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(this.gameObject, iTween.Hash("rotation", Vector3.zero, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (1f);
		// The frying-pan step starts only after the box is back. The box then stays visible for
		// three more seconds before it deactivates.
		panCakeManager.SendMessage ("CamFryingPan");
		yield return new WaitForSeconds (3f);
		this.gameObject.SetActive(false);
	}

}

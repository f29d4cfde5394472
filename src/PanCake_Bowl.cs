/*
 * Drives the bowl that pours batter into the pan. GetControl brings the camera and the bowl into
 * place, and CanTransferMixture then lets the player drag the bowl, which springs back to
 * returningPos when released. When the bowl touches a collider tagged PanCakeBowl, dragging stops
 * and a timed coroutine tilts the bowl, pours, empties it, puts it back and hands control to
 * panCakePan through SendMessage.
 */
using UnityEngine;
using System.Collections;

public class PanCake_Bowl : MonoBehaviour {

	public GameObject cameraGO;

	public bool canTransferMixture;
	public BoxCollider _boxCollider;

	/// <summary>
	/// Local position the bowl tweens back to when transfer is enabled, when it is released while
	/// dragging, and after pouring.
	/// </summary>
	public Vector3 returningPos;

	private Vector3 screenSpace;
	private Vector3 offset;

	public GameObject cakeMixtureForTransfer;

	public GameObject liquidDropping;

	public Animation _animations;

	public GameObject panCakePan;

	public Transform camPosForTransferToPastryBag;
	public Transform camPosForFoldingPastryBag;

	public GameObject cakeMixtureBakingPan;

	private SoundController soundController;


	// Use this for initialization
	void Start () {
		soundController = FindObjectOfType<SoundController> ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void GetControl () {
		StartCoroutine (GetControlAnimE());
	}
	
	IEnumerator GetControlAnimE() {
		yield return new WaitForSeconds (1f);
		iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", new Vector3 (8.32f, 5.88f, 7.76f), "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds (0.7f);
		transform.localPosition = new Vector3 (8.24f, -0.335f, 9.029f);

	}

	public void CanTransferMixture() {

		canTransferMixture = true;
		_boxCollider.enabled = true;
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3 (returningPos.x , returningPos.y, returningPos.z ), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
		panCakePan.SetActive (true);
	}

	/// <summary>
	/// Moves the bowl only in x and y, at the screen depth recorded on mouse down, so z stays
	/// fixed.
	/// </summary>
	void OnMouseDrag()
	{

		if (canTransferMixture) {
			Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
			
			Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
			
			// Keeps the bowl above the height GetControlAnimE sets. If the cursor point is at,
			// say, y = -0.5, the whole move is skipped, so x does not follow either.
			if (cursorPosition.y > -0.335f) {
				transform.position = new Vector3(cursorPosition.x, cursorPosition.y, transform.position.z); 
			}

		}
	}

	void OnMouseDown() {
		if (canTransferMixture) {
			screenSpace = Camera.main.WorldToScreenPoint(transform.position);
			// offset keeps the point that was grabbed under the pointer while dragging.
			offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));
		}
	}

	void OnMouseUp() {
		
		if (canTransferMixture) {
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3 (returningPos.x , returningPos.y, returningPos.z ), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
		}
	}

	/// <summary>
	/// The flag and collider are cleared before the coroutine starts, so a second contact cannot
	/// start it again and OnMouseUp no longer snaps the bowl back mid-pour.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "PanCakeBowl") {
			if (canTransferMixture) {
				canTransferMixture = false;
				_boxCollider.enabled = false;
				StartCoroutine (CakeMixtureToFryingPanE());
			}
		}

	}

	/// <summary>
	/// Runs about ten seconds. After 1 s the camera and bowl move; after another 1 s the bowl
	/// tilts; after 1 s the stream shows; after 0.45 s batter appears in the pan; after 5 s the
	/// bowl is empty; after 1 s the stream hides and the bowl returns; after 0.6 s control is
	/// handed over.
	/// </summary>
	IEnumerator CakeMixtureToFryingPanE() {

		yield return new WaitForSeconds (1f);
		iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", new Vector3 (camPosForTransferToPastryBag.localPosition.x, camPosForTransferToPastryBag.localPosition.y, camPosForTransferToPastryBag.localPosition.z), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));

		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3 (8.398f , 0.177f, 9.178f ), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds (1f);
		iTween.RotateTo (gameObject,iTween.Hash( "rotation",new Vector3 (0, 0, 56f), "time",1f, "islocal",true, "easetype", iTween.EaseType.linear));

		iTween.MoveTo(cakeMixtureForTransfer.gameObject, iTween.Hash("position", new Vector3 (-0.00523f , 0.00495f, -0.00066f ), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));

		iTween.RotateTo (cakeMixtureForTransfer.gameObject,iTween.Hash( "rotation",new Vector3 (-7.7f, -98f, 0), "time",1f, "islocal",true, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds (1f);
		liquidDropping.SetActive (true);
		iTween.ScaleTo(liquidDropping.gameObject, iTween.Hash("scale", new Vector3 (0.01255978f , 0.01255978f, 0.01255978f ), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds (0.45f);
		soundController.PlayMixtureTransferSound();
		cakeMixtureBakingPan.SetActive (true);
		iTween.ScaleTo(cakeMixtureForTransfer.gameObject, iTween.Hash("scale", new Vector3 (0 , 0, 0 ), "time", 5f, "islocal", true, "easetype", iTween.EaseType.linear));
		
		 
		// Matches the five-second shrink above, so the sound stops just as the bowl's batter
		// reaches zero scale.
		yield return new WaitForSeconds (5f);
		soundController.StopMixtureTransferSound();
		_animations.Play ("Take 0010");

		yield return new WaitForSeconds (1f);
		liquidDropping.SetActive (false);

		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3 (returningPos.x , returningPos.y, returningPos.z ), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (gameObject,iTween.Hash( "rotation",new Vector3 (0, 0, 0), "time",1f, "islocal",true, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds (0.6f);
		// SendMessage calls GetControl on each script on panCakePan that has it, whether or not
		// the method is public. This is how a private method such as PanCakeFryingPan.GetControl
		// can be reached.
		panCakePan.SendMessage ("GetControl");

	}
}

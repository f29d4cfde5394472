/*
 * A bowl whose cake mixture is poured into a pastry bag. GetControl moves the camera to the bowl
 * and snaps the bowl into place. CanTransferMixture enables dragging, returns the bowl to
 * returningPos and slides the pastry bag in. While dragging, the bowl follows the pointer in x and
 * y at its own depth; on release it slides back. When its trigger meets an object named
 * "PastryBag", dragging is switched off and a scripted pour runs. The pour tilts the bowl, shrinks
 * the mixture over five seconds with sound, plays an animation clip, returns the bowl and camera,
 * and sends GetControl to the pastry bag.
 */
using System.Collections;
using UnityEngine;

public class CupCake_Bowl : MonoBehaviour                                                                           
{
    public GameObject cameraGO;
    public bool canTransferMixture;
    public BoxCollider _boxCollider;
    public Vector3 returningPos;
    private Vector3 screenSpace;
    private Vector3 offset;
    public GameObject cakeMixtureForTransfer, liquidDropping;
    public Animation _animations;
    public GameObject pastryBag;
    public Transform camPosForTransferToPastryBag;
    public Transform camPosForFoldingPastryBag;

    SoundController soundController;

	// Use this for initialization
	void Start () {
        soundController = FindObjectOfType<SoundController>();
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void GetControl()
    {
        StartCoroutine(GetControlAnimE());
    }
    IEnumerator GetControlAnimE()
    {
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", new Vector3(8.32f, 5.88f, 7.76f), "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.7f);
        // The bowl jumps into place 1.7 s after the call, while the 1.5 s camera move that started
        // 0.7 s earlier is still running.
        transform.localPosition = new Vector3(8.24f, -0.335f, 9.029f);
    }

    public void CanTransferMixture()
    {
        canTransferMixture = true;
        _boxCollider.enabled = true;
        // returningPos is used as a local position here ("islocal" is true), as it is in OnMouseUp
        // and at the end of the pour.
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(returningPos.x, returningPos.y, returningPos.z), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        pastryBag.SetActive(true);
        iTween.MoveTo(pastryBag.gameObject, iTween.Hash("position", new Vector3(7.761f, 0f, 8.824f), "time", 0.5f, "delay", 0.6f, "islocal", true, "easetype", iTween.EaseType.linear));

    }

    void OnMouseDrag()
    {
        if (canTransferMixture)
        {
            // screenSpace.z keeps the bowl's depth from the camera as it was at press, so the
            // pointer is projected onto the plane the bowl sits in.
            Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;

            // A move is dropped completely when y would be at or below -0.335. For example, a drag
            // to y -0.4 leaves both x and y where they were, instead of clamping y.
            if (curPosition.y> -0.335f)
            {
                // Only x and y follow the pointer; z stays the same, so the bowl cannot be dragged
                // toward or away from the camera.
                transform.position = new Vector3(curPosition.x, curPosition.y, transform.position.z);
            }
           
        }
    }

    void OnMouseDown()
    {
        if (canTransferMixture)
        {
            // Both values are taken again on every press, so each drag starts from the bowl's
            // current place.
            screenSpace = Camera.main.WorldToScreenPoint(transform.position);
            // offset keeps the point that was grabbed under the pointer while dragging.
            offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));
        }
        
    }

    void OnMouseUp()
    {
        if (canTransferMixture)
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(returningPos.x, returningPos.y, returningPos.z), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        }

    }

    void OnTriggerEnter(Collider other)
    {
        // The match is on the exact object name. The canTransferMixture check stops a second
        // contact from starting the pour twice.
        if (other.gameObject.name == "PastryBag" && canTransferMixture )
        {
            canTransferMixture = false;
            // With canTransferMixture false and the collider off, further drags and releases no
            // longer move the bowl, which leaves its position to the coroutine below.
            _boxCollider.enabled = false;
            StartCoroutine(CakeMixtureToPastryBag());

        }
    }

    IEnumerator CakeMixtureToPastryBag()
    {
        yield return new WaitForSeconds(1);
        // The marker's localPosition is used as a local position for the camera, so the marker and
        // the camera must share the same parent space for this to line up.
        iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", new Vector3(camPosForTransferToPastryBag.localPosition.x, camPosForTransferToPastryBag.localPosition.y, camPosForTransferToPastryBag.localPosition.z), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(8.34f, 1.06f, 8.99f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1);
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 56), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear)); 
        iTween.MoveTo(cakeMixtureForTransfer.gameObject, iTween.Hash("position", new Vector3(-0.00523f, 0.00495f, -0.00066f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(cakeMixtureForTransfer.gameObject, iTween.Hash("rotation", new Vector3(-7.7f, -98f, 0), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1);
        liquidDropping.SetActive(true);
        iTween.ScaleTo(liquidDropping.gameObject, iTween.Hash("scale", new Vector3(0.01255978f, 0.01255978f, 0.01255978f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));

        // The stream's 0.5 s grow-in is almost done when the pour sound starts 0.45 s later.
        yield return new WaitForSeconds(0.45f);
        soundController.PlayMixtureTransferSound();

        // The five-second shrink is matched by the five-second wait below, so the sound stops just
        // as the mixture reaches zero scale.
        iTween.ScaleTo(cakeMixtureForTransfer.gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "time", 5, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(5);
        soundController.StopMixtureTransferSound();
        // The clip is looked up by name and must exist on _animations.
        _animations.Play("Take 0010");
        yield return new WaitForSeconds(1);
        liquidDropping.SetActive(false);
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(returningPos.x, returningPos.y, returningPos.z), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1);
        iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", new Vector3(camPosForFoldingPastryBag.localPosition.x, camPosForFoldingPastryBag.localPosition.y, camPosForFoldingPastryBag.localPosition.z), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.6f);
        // GetControl is sent by name, so the pastry bag must have a method of that name to receive
        // it.
        pastryBag.SendMessage("GetControl");
    }

}

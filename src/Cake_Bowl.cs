/*
 * Runs the bowl's part of the baking sequence: it frames the camera on the bowl, lets the player
 * drag the filled bowl to the baking pan, pours the mixture, and passes control on to the pan.
 * GetControl positions the camera and bowl. CanTransferMixture turns dragging on and brings the
 * pan in. While the shared canTransferMixture flag is set, OnMouseDown, OnMouseDrag and OnMouseUp
 * move the bowl. The first trigger contact with an object named "bakingPan" clears that flag and
 * starts CakeMixtureToBakingPan, which ends by sending "GetControl" to the pan.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cake_Bowl : MonoBehaviour
{
    public GameObject cameraGO;

    /// <summary>
    /// Gates all three mouse handlers. CanTransferMixture sets it to true, and OnTriggerEnter sets
    /// it back to false once the bowl reaches the pan.
    /// </summary>
    public bool canTransferMixture;

    public BoxCollider _boxCollider;

    /// <summary>
    /// A local-space rest position, because every MoveTo here passes islocal true. The bowl returns
    /// here on release, when transfer is enabled, and after pouring.
    /// </summary>
    public Vector3 returningPos;

    /// <summary>
    /// The bowl's screen point captured on mouse down. Its z (the depth from the camera) is reused
    /// while dragging so the bowl stays in the same depth plane.
    /// </summary>
    private Vector3 screenSpace;
    /// <summary>
    /// The world-space gap between the bowl and the grabbed point. It is added back during the drag
    /// so the bowl does not jump its centre to the cursor.
    /// </summary>
    private Vector3 offset;

    public GameObject cakeMixtureForTransfer;
    public GameObject liquidDropping;
    public GameObject cakeMixtureBakingPan;

    public Animation _animations;

    public GameObject bakingPan;

    private SoundController soundController;
    private void Start()
    {
        soundController = FindObjectOfType<SoundController>();
    }

    private void Update()
    {
        
    }

    public void GetControl()
    {
        StartCoroutine(GetControlAnimE());
    }

    IEnumerator GetControlAnimE()
    {
        // Waits 1 s, then starts a 1.5 s camera move. The bowl is snapped into place 0.7 s later,
        // while the camera is still travelling.
        yield return new WaitForSeconds(1);

        iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", new Vector3(8.32f, 5.88f, 7.76f), "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.7f);

        transform.localPosition = new Vector3(8.24f, -0.335f, 9.029f);
    }

    public void CanTransferMixture()
    {
        canTransferMixture = true;
        // The collider must be on for OnTriggerEnter to fire; it is switched off again on contact
        // with the pan.
        _boxCollider.enabled = true;

        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(returningPos.x, returningPos.y, returningPos.z), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));

        bakingPan.SetActive(true);
        // The 0.6 s delay lets the bowl's 0.5 s return finish before the pan slides in.
        iTween.MoveTo(bakingPan.gameObject, iTween.Hash("position", new Vector3(7.609f, -0.337f, 8.99f), "time", 0.5f, "delay",0.6f, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    private void OnMouseDrag()
    {
        if (canTransferMixture)
        {
            Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);

            // Converts the mouse position at the depth stored on mouse down back to world space,
            // then re-applies the grab offset.
            Vector3 currentPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;

            // A drag point at or below y = -0.335 is ignored and the bowl stays where it was. Z is
            // kept, so the bowl only moves in x and y.
            if (currentPosition.y > -0.335f)
            {
                transform.position = new Vector3(currentPosition.x, currentPosition.y, transform.position.z);
            }
        }
    }

    private void OnMouseDown()
    {
        if (canTransferMixture)
        {
            screenSpace = Camera.main.WorldToScreenPoint(transform.position);

            offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));
        }
    }

    private void OnMouseUp()
    {
        if (canTransferMixture)
        {
            // Releasing without reaching the pan sends the bowl back to returningPos over 0.5 s.
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(returningPos.x, returningPos.y, returningPos.z), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// The match is on the object name, so the pan must be named exactly "bakingPan". Dragging and
    /// the collider are turned off first so the pour coroutine cannot start a second time.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "bakingPan")
        {
            canTransferMixture = false;
            _boxCollider.enabled = false;
            StartCoroutine(CakeMixtureToBakingPan());
        }
    }

    /// <summary>
    /// Timeline: wait 1 s, lift to the pouring spot over 1 s, then tilt 56° about z while the
    /// mixture slides and turns over 1 s. After another 1 s the stream grows over 0.5 s, and the
    /// pan mixture appears 0.45 s later.
    /// </summary>
    IEnumerator CakeMixtureToBakingPan()
    {
        yield return new WaitForSeconds(1);

        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(8.24f, 0.27f, 8.99f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(1f);

        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 56f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(cakeMixtureForTransfer.gameObject, iTween.Hash("position", new Vector3(-0.00523f, 0.00495f, -0.00066f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));

        iTween.RotateTo(cakeMixtureForTransfer.gameObject, iTween.Hash("rotation", new Vector3(-7.7f, -98, 0), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));

        soundController.PlayMixtureTransferSound();

        yield return new WaitForSeconds(1);

        liquidDropping.SetActive(true);
        iTween.ScaleTo(liquidDropping.gameObject, iTween.Hash("scale", new Vector3(0.01255978f, 0.01255978f, 0.01255978f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.45f);

        cakeMixtureBakingPan.SetActive(true);

        // The mixture shrinks to zero over 5 s, matched by the 5 s wait that follows before the
        // sound stops.
        iTween.ScaleTo(cakeMixtureForTransfer.gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time", 5, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(5f);

        soundController.StopMixtureTransferSound();

        // Plays the clip named "Take 0010", which must exist on _animations.
        _animations.Play("Take 0010");

        yield return new WaitForSeconds(1f);

        soundController.PlayDoneEffectSound();

        liquidDropping.SetActive(false);

        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(returningPos.x, returningPos.y, returningPos.z), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));

        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));

        // Sent while the bowl is still tweening back. It needs a GetControl method on a component
        // of bakingPan.
        bakingPan.SendMessage("GetControl");
    }
}

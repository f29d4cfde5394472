/*
 * Runs the hand-mixing step. Start slides the mixer into actualPos. The first press hides the
 * separate ingredients and shows the beaten-egg plane. While the button is held, each frame in
 * which the mouse has moved turns bowlItemAnchor toward the cursor and counts one mix, swapping
 * the plane's texture at thresholds. Past 200 mixes, input stops and MixtureSendBackAnimE moves
 * the mixer off, calls _cakeBowl.CanTransferMixture, shows the mixture and deactivates this
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cake_BowlManualMixer : MonoBehaviour
{
    public GameObject bowlItemAnchor;

    /// <summary>
    /// True only between a press and the following release, and never once isDone is set.
    /// </summary>
    private bool canMove;

    private bool isDone;

    public Vector3 actualPos;

    private Vector2 currentPos;
    private Vector2 previousPos;

    public Camera camera;

    private bool isFirstClick = true;

    public GameObject bowlChocolate;
    public GameObject bowlPowder;
    public GameObject egg1;
    public GameObject egg2;

    public GameObject eggBeatPlane;

    public Material matEggBeatPlane;
    public Texture2D[] texForEggBeat;

    /// <summary>
    /// Counts frames in which the mouse moved while held, not strokes. A slow circle therefore adds
    /// more than a fast one.
    /// </summary>
    public int mixCount;

    private bool check1;
    private bool check2;
    private bool check3;
    private bool check4;

    public Cake_Bowl _cakeBowl;

    public GameObject cakeMixtureForTransfer;

    private SoundController soundController;

    void Start()
    {
        soundController = FindObjectOfType<SoundController>();

        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(actualPos.x, actualPos.y, actualPos.z), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));

    }

    void Update()
    {
        if (canMove)
        {
            currentPos = Input.mousePosition;

            if (currentPos != previousPos)
            {
                Vector3 screenPoint = Camera.main.WorldToScreenPoint(bowlItemAnchor.transform.position);
                Vector3 offset = Input.mousePosition - screenPoint;
                // Angle from the anchor's screen point to the cursor, in degrees. For example, a
                // cursor straight above the anchor gives 90. Rotating about Vector3.down spins the
                // anchor around the vertical axis to follow the cursor.
                float angle = Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg;
                bowlItemAnchor.transform.rotation = Quaternion.AngleAxis(angle, Vector3.down);

                previousPos = currentPos;

                Mixing();

                soundController.PlayManualMixerSound();

            }
            else if (currentPos == previousPos)
            {
                // A held but still mouse stops the mixer sound; the next moved frame starts it
                // again.
                soundController.StopManualMixerSound();
            }
        }
    }

    private void OnMouseDown()
    {
        if (!isDone)
        {
            canMove = true;

            if (isFirstClick)
            {
                isFirstClick = false;
                bowlChocolate.SetActive(false);
                bowlPowder.SetActive(false);
                egg1.SetActive(false);
                egg2.SetActive(false);

                eggBeatPlane.SetActive(true);
            }
        }
    }

    private void OnMouseUp()
    {
        if (!isDone)
        {
            canMove = false;
        }

        // Runs even after mixing is done, so a release always silences the mixer.
        soundController.StopManualMixerSound();
    }

    void Mixing()
    {
        mixCount++;

        // Thresholds are tested from highest to lowest, and each check flag lets its branch fire
        // once. Count 51 sets texture 1, 101 sets texture 2, 151 sets texture 3, and 201 finishes.
        // texForEggBeat needs at least four entries.
        if (mixCount > 200 && !check1)
        {
            check1 = true;
            isDone = true;
            canMove = false;
            StartCoroutine(MixtureSendBackAnimE());
        }

        else if (mixCount > 150 && !check2)
        {
            check2 = true;

            matEggBeatPlane.SetTexture("_MainTex", texForEggBeat[3]);
        }
        else if (mixCount > 100 && !check3)
        {
            check3 = true;

            matEggBeatPlane.SetTexture("_MainTex", texForEggBeat[2]);
        }
        else if (mixCount > 50 && !check4)
        {
            check4 = true;

            matEggBeatPlane.SetTexture("_MainTex", texForEggBeat[1]);
        }
    }

    IEnumerator MixtureSendBackAnimE()
    {
        yield return new WaitForSeconds(1);

        soundController.PlayDoneEffectSound();

        soundController.StopManualMixerSound();

        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0f, 0.0463f, 0.00296f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(1);

        // Bowl dragging is enabled only after the mixer has moved away.
        _cakeBowl.CanTransferMixture();

        eggBeatPlane.SetActive(false);

        cakeMixtureForTransfer.SetActive(true);

        yield return new WaitForSeconds(1f);

        // This comes last, after the 1 s wait, so the coroutine finishes before its object is
        // deactivated.
        gameObject.SetActive(false);
    }
}

/*
 * A manual whisk inside the bowl. At Start it moves to actualPos. The first press replaces the
 * separate ingredients with the egg-beat plane at texture 0. While the mouse is held, each frame
 * in which the pointer moved plays the mixer sound, turns bowlItemAnchor about the vertical axis
 * to face the pointer, and counts one mixing step. The texture advances at steps 51, 101 and 151.
 * Past step 200 mixing ends: the whisk rises, the bowl is told it can transfer, the mixture
 * replaces the plane, and the whisk disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CupCake_BowlManualMixer : MonoBehaviour                                
{
    public GameObject bowlItemAnchor;                                                                              
    /// <summary>
    /// isFirstClick starts true, so the ingredient swap happens only on the first press; isDone
    /// locks input once mixing has finished.
    /// </summary>
    bool canMove, isDone, isFirstClick = true;
    public Vector3 actualPos;
    private Vector2 currentPos, previousPos;
    public Camera camera;
    public GameObject bowlChocolate, bowlPowder, egg1, egg2, eggBeatPlane;
    public Material matEggBeatPlane;
    public Texture2D[] texForEggBeat;
    public int mixCount;
    bool check1, check2, check3, check4;
    
    public GameObject bowl, cakeMixtureForTransfer, sugarPowder;
    SoundController soundController;
	// Use this for initialization
	void Start ()
    {
        soundController = FindObjectOfType<SoundController>();
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(actualPos.x, actualPos.y, actualPos.z), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    // Update is called once per frame
    void Update ()
    {
        if (canMove)
        {
            currentPos = Input.mousePosition;
            // Steps are counted per frame with movement, not per distance. A slow circle that
            // spans more frames therefore counts more steps than a fast one of the same size.
            if (currentPos != previousPos)
            {
                soundController.PlayManualMixerSound();
                var screenPoint = Camera.main.WorldToScreenPoint(bowlItemAnchor.transform.position);
                var offset = Input.mousePosition - screenPoint;
                // This is the angle from the anchor's screen point to the pointer. A pointer
                // straight to the right gives 0°, and one straight above gives 90°.
                var angle = Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg;
                bowlItemAnchor.transform.rotation = Quaternion.AngleAxis(angle, Vector3.down);
                previousPos = currentPos;
                Mixing();
            }
            else
            {
                // A held but still pointer stops the sound, so it only plays while the whisk is
                // actually turning.
                soundController.StopManualMixerSound();
            }
            
        }
        
    }

    void OnMouseDown()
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
                sugarPowder.SetActive(false);
                matEggBeatPlane.SetTexture("_MainTex", texForEggBeat[0]);
            }
        }
        
    }

    void OnMouseUp()
    {
        if (!isDone)
        {
            canMove = false;
        }
        // The sound is stopped on every release, even after mixing has finished and canMove no
        // longer changes.
        soundController.StopManualMixerSound();
    }

    void Mixing()
    {
        mixCount++;
        // The largest threshold is tested first, and each check flag makes its stage fire once.
        // Because mixCount rises by one per call, steps 51, 101, 151 and 201 each trigger exactly
        // one stage, in order.
        if (mixCount > 200 && !check1)
        {
            check1 = true;
            // isDone also stops OnMouseDown and OnMouseUp from changing canMove, so later presses
            // cannot restart the whisk.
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
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0f, 0.0463f, 0.00296f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(1f);
        // CanTransferMixture is sent to the bowl by name; this enables its dragging and brings in
        // the pastry bag.
        bowl.SendMessage("CanTransferMixture");
        eggBeatPlane.SetActive(false);
        cakeMixtureForTransfer.SetActive(true);
        yield return new WaitForSeconds(1);
        gameObject.SetActive(false);
        soundController.StopManualMixerSound();
    }
}

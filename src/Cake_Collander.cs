/*
 * Runs the sifting step. Start slides the colander in after 0.5 s and shows the bowl powder. While
 * pressed, each frame with horizontal mouse movement emits particles and shifts the colander 0.05
 * in local x within 7.4 to 9. Inside a middle band, PowderTransfer moves powder from the colander
 * to the bowl by changing y scales. Once the bowl powder's y scale passes 0.14, input locks and
 * ToolDoneE lifts the colander away, activates manualMixture and deactivates this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cake_Collander : MonoBehaviour
{
    public Vector3 actualPos;

    public GameObject collanderPowder;
    public GameObject bowlPowder;

    /// <summary>
    /// Set on press, cleared on release or once the transfer completes; Update only acts while it
    /// is set.
    /// </summary>
    public bool canMove;

    private Vector2 currentPos;
    private Vector2 previousPos;

    /// <summary>
    /// Once set, further presses are ignored and release no longer returns the colander.
    /// </summary>
    public bool fullyTransfered;

    public ParticleSystem _particle;

    public GameObject manualMixture;

    private SoundController soundController;
    private void Start()
    {
        soundController = FindObjectOfType<SoundController>();

        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(actualPos.x, actualPos.y, actualPos.z), "time", 1, "delay",0.5f, "islocal", true, "easetype", iTween.EaseType.linear));

        bowlPowder.SetActive(true);
    }

    private void Update()
    {
        if (canMove)
        {
            Debug.Log(Input.mousePosition);

            currentPos = Input.mousePosition;

            // Only the direction of travel matters. A 1-pixel or a 100-pixel move to the right
            // both step the colander 0.05.
            if (currentPos.x > previousPos.x)
            {
                _particle.Emit(100);

                soundController.PlayCollanderSound();

                // The test happens before stepping, so x can end just under 9.05. Past the bound,
                // particles and sound continue but no powder moves.
                if (transform.localPosition.x < 9)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x + 0.05f, transform.localPosition.y, transform.localPosition.z);

                    PowderTransfer();
                }

                // Updated even at the bound, so reversing direction is detected at once.
                previousPos = currentPos;
            }
            else if (currentPos.x < previousPos.x)
            {
                _particle.Emit(100);

                soundController.PlayCollanderSound();

                if (transform.localPosition.x > 7.4f)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x - 0.05f, transform.localPosition.y, transform.localPosition.z);

                    PowderTransfer();
                }

                previousPos = currentPos;
            }
            else if (currentPos.x == previousPos.x)
            {
                soundController.StopCollanderSound();
            }
        }
    }

    private void OnMouseDrag()
    {
    }

    private void OnMouseUp()
    {
        if (!fullyTransfered)
        {
            canMove = false;

            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(actualPos.x, actualPos.y, actualPos.z), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));

            soundController.StopCollanderSound();
        }

        soundController.StopCollanderSound();
    }

    private void OnMouseDown()
    {
        if (!fullyTransfered)
        {
            canMove = true;

            // Seeding both values means the first frame compares against the press point, not a
            // position left from an earlier drag.
            currentPos = Input.mousePosition;
            previousPos = currentPos;
        }
    }

    void PowderTransfer()
    {
        // Powder moves only while local x is strictly between 7.9 and 8.45, the band over the
        // bowl.
        if (transform.localPosition.x < 8.45f)
        {
            if (transform.localPosition.x > 7.9f)
            {
                if (!fullyTransfered)
                {
                    {
                        // Each step moves 0.0015 of y scale from the colander to the bowl. For
                        // example, a bowl starting at 0.05 needs (0.14 - 0.05) / 0.0015 = 60 steps
                        // inside the band.
                        bowlPowder.transform.localScale = new Vector3(bowlPowder.transform.localScale.x, bowlPowder.transform.localScale.y + 0.0015f, bowlPowder.transform.localScale.z);
                        collanderPowder.transform.localScale = new Vector3(collanderPowder.transform.localScale.x, collanderPowder.transform.localScale.y - 0.0015f, collanderPowder.transform.localScale.z);
                    }

                    if (bowlPowder.transform.localScale.y > 0.14f)
                    {
                        fullyTransfered = true;
                        canMove = false;
                        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(actualPos.x, actualPos.y, actualPos.z), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));

                        StartCoroutine(ToolDoneE());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits 1.3 s so the 0.3 s return has finished, then lifts the colander to y = 2 and shows the
    /// mixer before deactivating.
    /// </summary>
    IEnumerator ToolDoneE()
    {
        yield return new WaitForSeconds(1.3f);

        soundController.PlayDoneEffectSound();

        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(actualPos.x, 2, actualPos.z), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));

        manualMixture.SetActive(true);

        yield return new WaitForSeconds(1);

        gameObject.SetActive(false);
    }

}

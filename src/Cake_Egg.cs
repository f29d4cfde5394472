/*
 * Runs one egg of a chained egg-cracking step. An egg becomes usable through canUse, set directly
 * or by NextEgg from the previous egg. Dragging it starts PickEggE, which carries the egg to the
 * bowl rim, cracks it, parks it at animPlayPos and then allows a tap. The tap plays the animation,
 * and RemoveShellE separates the shells and drops the egg. It then either enables nextGO's egg
 * through SendMessage, or, for the last egg, activates nextGO after 1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cake_Egg : MonoBehaviour
{
    public Animation _animation;

    public GameObject egg;

    public GameObject eggShellLeft;
    public GameObject eggShellRight;

    public Vector3 animPlayPos;

    /// <summary>
    /// Never reset, so the pick sequence runs once per egg.
    /// </summary>
    private bool pickEgg;

    /// <summary>
    /// Set at the end of PickEggE and cleared by the first tap, so the shell removal runs once.
    /// </summary>
    private bool tapEgg;

    public bool isLastEgg;

    public GameObject nextGO;

    public bool canUse;

    private SoundController soundController;
    private void Start()
    {
        soundController = FindObjectOfType<SoundController>();
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// Called by name through SendMessage from the previous egg's RemoveShellE.
    /// </summary>
    void NextEgg()
    {
        canUse = true;
    }

    private void OnMouseDrag()
    {
        // OnMouseDrag fires every frame while the egg is held; pickEgg keeps it to a single
        // coroutine.
        if (!pickEgg)
        {
            if (canUse)
            {
                pickEgg = true;
                StartCoroutine(PickEggE());
                Debug.Log("Drag");
            }
        }
    }

    private void OnMouseDown()
    {
        if (tapEgg)
        {
            tapEgg = false;
            _animation.Play();
            Debug.Log("mouseDown");

            StartCoroutine(RemoveShellE());
        }
    }

    IEnumerator RemoveShellE()
    {
        yield return new WaitForSeconds(1);

        soundController.PlayEggDropSound();

        iTween.MoveTo(eggShellRight.gameObject, iTween.Hash("position", new Vector3(0f, -0.0191f, -0.0576f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(eggShellLeft.gameObject, iTween.Hash("position", new Vector3(0f, 0.0921f, 0.0354f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(egg.gameObject, iTween.Hash("position", new Vector3(0.05999f, 0.856f, -0.048f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));

        if (!isLastEgg)
        {
            // Sent immediately, without the 1 s wait used for the last egg. nextGO needs a NextEgg
            // method.
            nextGO.SendMessage("NextEgg");
        }

        else
        {
            yield return new WaitForSeconds(1f);

            nextGO.SetActive(true);
        }
    }

    IEnumerator PickEggE()
    {
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(8.568f, -0.042f, 8.968f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(8.437f, -0.377f, 8.968f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(-11.17352f, -90, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.4f);

        // Pushes the shells 0.001 apart in opposite local z directions over 0.7 s, starting from
        // their positions at this moment.
        iTween.MoveTo(eggShellRight.gameObject, iTween.Hash("position", new Vector3(eggShellRight.transform.localPosition.x, eggShellRight.transform.localPosition.y, eggShellRight.transform.localPosition.z+0.001f), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(eggShellLeft.gameObject, iTween.Hash("position", new Vector3(eggShellLeft.transform.localPosition.x, eggShellLeft.transform.localPosition.y, eggShellLeft.transform.localPosition.z-0.001f), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));

        soundController.PlayEggBreakSound();

        yield return new WaitForSeconds(0.1f);

        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, -90, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(animPlayPos.x, animPlayPos.y, animPlayPos.z), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.5f);

        // The tap is enabled only after the egg has reached animPlayPos.
        tapEgg = true;    
    }
}

/*
 * Drives the baking pan through the oven. EnterBakingPan brings the pan in and arms a drag. An
 * upward drag of more than 15 pixels from the press slides the pan into the oven and then hands
 * control to the oven door. PulloutBakingTrayFromOven arms a downward drag that pulls the pan out,
 * moves it aside, closes the door and tells the manager the cake is baked. canOperate gates both
 * drags and is cleared as each one fires, so each gesture fires once until a coroutine sets it
 * again.
 */
using System.Collections;
using UnityEngine;

public class Cake_BakingPan : MonoBehaviour                             
{
    public BoxCollider _boxCollider;
    public GameObject cameraGO;
    bool dragUp;
    public bool canOperate;
    /// <summary>
    /// Starts true, so the pull-out drag stays off until PulloutBakingTrayFromOvenE clears it.
    /// Nothing here clears dragUp, so the push-in drag fires at most once.
    /// </summary>
    bool dragDown = true;
    public bool mouseDown;
    private Vector2 previousPos, currentPos;
    public GameObject bakingTray;
    public Cake_OvenDoor _cakeOvenDoor;
    public Cake_Manager _cakeManager;
    SoundController soundController;
    // Use this for initialization
    void Start ()
    {
        soundController = FindObjectOfType<SoundController>();
    }

    // Update is called once per frame
    void Update ()
    {        
        if (canOperate && mouseDown && !dragUp)
        {
            currentPos = Input.mousePosition;
            // The distance is measured from the press, not from the last frame: pressing at y 200
            // and dragging to y 216 gives 16, which passes the 15-pixel threshold.
            if (currentPos.y - previousPos.y > 15 && !dragUp)
            {
                dragUp = true;
                mouseDown = false;
                canOperate = false;
                iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(1.835f, -2.551f, 9.215f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
                StartCoroutine(EnterBakingPanToOvenE());
                soundController.PlayToolBeginSound();
            }
        }

        else if (canOperate && mouseDown && !dragDown)
        {
            currentPos = Input.mousePosition;
            if (currentPos.y - previousPos.y < -15 && !dragDown)
            {
                dragDown = true;
                mouseDown = false;
                canOperate = false;
                iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(1.835f, -2.551f, 7.832f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
                StartCoroutine(AfterTrayPulledOutE());
                soundController.PlayToolBeginSound();
            }
        }
    }

    void GetControl()
    {
        // Enabling the collider lets the pan receive OnMouseDown, which counts a press only while
        // canOperate is set.
        _boxCollider.enabled = true;
        iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", new Vector3(1.88f, 2.35f, 7.9f), "time", 1.5f, "islocal", true, "delay", 1, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(cameraGO.gameObject, iTween.Hash("rotation", new Vector3(-40f, 0f, 0f), "time", 1.5f, "islocal", true, "delay", 1, "easetype", iTween.EaseType.linear));
        _cakeOvenDoor.SendMessage("GetControl");
    }

    private void OnMouseDown()
    {
        if (canOperate)
        {
            mouseDown = true;
            Debug.Log("downMouse");
            previousPos = Input.mousePosition;
        }
    }

    private void OnMouseUp()
    {
        mouseDown = false;
        if (canOperate)
        {
            
        }
    }

    public void EnterBakingPan()
    {
        StartCoroutine(EnterBakingPanE());
    }
    IEnumerator EnterBakingPanE()
    {
        yield return new WaitForSeconds(1f);
        bakingTray.SetActive(true);
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(1.835f, -2.551f, 7.832f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        canOperate = true;
    }
    IEnumerator EnterBakingPanToOvenE()
    {
        yield return new WaitForSeconds(1f);
        _cakeOvenDoor.dragUp = false;
        _cakeOvenDoor.canOperate = true;
    }

    public void PulloutBakingTrayFromOven()
    {
        StartCoroutine(PulloutBakingTrayFromOvenE());
    }
    IEnumerator PulloutBakingTrayFromOvenE()
    {
        yield return new WaitForSeconds(1);
        canOperate = true;
        dragDown = false;
    }

    IEnumerator AfterTrayPulledOutE()
    {
        yield return new WaitForSeconds(1.5f);
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(4.63f, -0.337f, 8.99f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1);
        _cakeOvenDoor.OvenDoorClosed();
        // With the collider off, the pan gets no more mouse messages once it is out of the oven.
        _boxCollider.enabled = false;
        yield return new WaitForSeconds(1f);
        _cakeManager.CakeBaked();
    }
}

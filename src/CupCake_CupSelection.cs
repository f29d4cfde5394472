/*
 * A sidebar item for choosing a cupcake cup, locked behind the flag stored under keyToCheck. When
 * unlocked, a press hides this image and passes the index to both the movable brush and the
 * raycast, then shows the brush. A release then calls ChangeCup with the done sound if the raycast
 * reports canDraw; otherwise it hides the brush and plays the tool-end sound. When locked, a press
 * asks for a rewarded ad and unlocks one second later if videoResult reads "Shown".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CupCake_CupSelection : MonoBehaviour
{
    Image imgOfThis;
    public GameObject moveableMaskBrush;
    public CupCake_CupCakeMoveable _cupCake_CupCakeMoveable;
    public CupCake_RayCast _cupCakeRayCast;
    SoundController soundController;
    public string keyToCheck;
    public GameObject videoIcon;

    AdsController _adsController;

    // Use this for initialization
    void Start ()
    {
        _adsController = FindObjectOfType<AdsController>();
        soundController = FindObjectOfType<SoundController>();
        imgOfThis = GetComponent<Image>();

        if (MyUtils.GetBool(keyToCheck))
        {
            videoIcon.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update ()
    {
		
	}

    public void ObjectPointerDown(int setTex)
    {
        if (MyUtils.GetBool(keyToCheck))
        {
            imgOfThis.enabled = false;
            // The index is set before the brush object is activated, so the brush's delayed
            // EnableMaskBrush reads the new value.
            _cupCake_CupCakeMoveable.brushInt = setTex;
            moveableMaskBrush.SetActive(true);
            _cupCakeRayCast.selectCup = setTex;

            soundController.PlaySidebarSelectItemSound();
        }
        else
        {
            _adsController.SHOW_REWARDED_UNITY();
            StartCoroutine(VideoShownE());
        }
    }

    IEnumerator VideoShownE()
    {
        yield return new WaitForSeconds(1);
        // The result is read only once, one second after the request; a result that arrives later
        // leaves the item locked until the next press.
        if (AdsController.videoResult == "Shown")
        {
            videoIcon.SetActive(false);
            MyUtils.SetBool(keyToCheck, true);
        }
    }
    public void ObjectPointerUp()
    {
        if (MyUtils.GetBool(keyToCheck))
        {
            imgOfThis.enabled = true;
            // canDraw is read at release time, so where the pointer was let go decides whether the
            // cup changes or the brush is simply put away.
            if (_cupCakeRayCast.canDraw)
            {
                _cupCakeRayCast.ChangeCup();
                soundController.PlayDoneEffectSound();
            }
            else
            {
                moveableMaskBrush.SetActive(false);
                soundController.PlayToolEndSound();
            }
        }     
    }
}

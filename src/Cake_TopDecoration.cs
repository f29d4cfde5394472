/*
 * A sidebar item for cake top decorations that is locked behind a flag stored with MyUtils under
 * keyToCheck. When unlocked, a press hides this image, shows the movable mask brush, stops camera
 * rotation and hands the index to the topping brush. A release restores the image and camera, and
 * applies the decoration only if the raycast reports canChangeTex. When locked, a press asks for a
 * rewarded ad; one second later, the item is unlocked if the static videoResult reads "Shown".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Cake_TopDecoration : MonoBehaviour
{
    Image imgOfThis;
    public GameObject moveableMaskBrush, cakeCameraRotate;
    public RayCastToCake _rayCastToCake;
    public Cake_UpperTextureTopping _cakeUpperTextureTopping;
    public Cake_Decoration _cakeDecoration;
    int decoration;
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
            moveableMaskBrush.SetActive(true);
            cakeCameraRotate.SetActive(false);
            _cakeUpperTextureTopping.brushInt = setTex;
            // The index is kept here so that ObjectPointerUp applies the same decoration that was
            // chosen on press.
            decoration = setTex;
        }
        else
        {
            _adsController.SHOW_REWARDED_UNITY();
            StartCoroutine(VideoShownE());
        }      
    }

    IEnumerator VideoShownE()
    {
        // The result is read only once, one second after the request; if it is not "Shown" at that
        // moment, the item stays locked until it is pressed again.
        yield return new WaitForSeconds(1);
        if (AdsController.videoResult == "Shown")
        {
            videoIcon.SetActive(false);
            MyUtils.SetBool(keyToCheck, true);
        }
    }

    public void ObjectPointerUp()
    {
        // While the item is locked this does nothing, so a press that only started an ad leaves
        // the image and camera as they were.
        if (MyUtils.GetBool(keyToCheck ))
        {
            imgOfThis.enabled = true;
            cakeCameraRotate.SetActive(true);

            if (_rayCastToCake.canChangeTex)
            {
                _cakeDecoration.SetDecoration(decoration);            
            }
       
        }

    }
}

/*
 * A UI button for a fruit topping that is locked behind a rewarded video. When the key stored
 * through MyUtils is set, a press hides the button image, disables camera rotation and spawns a
 * copy of fruitGO under instantiateParent at 0.1 scale. Releasing restores the image and the
 * rotation. When the key is not set, a press shows a rewarded ad and VideoShownE unlocks the
 * topping if the ad reports "Shown".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cake_FruitToppingDecoration : MonoBehaviour
{
    private UnityEngine.UI.Image imgOfThis;

    public GameObject cakeCameraRotate;

    public GameObject fruitGO;

    public GameObject instantiateParent;

    private SoundController soundController;

    public string keyToCheck;

    public GameObject videoIcon;

    private AdsController _adsController;

    private void Start()
    {
        _adsController = FindObjectOfType<AdsController>();

        soundController = FindObjectOfType<SoundController>();

        imgOfThis = GetComponent<UnityEngine.UI.Image>();

        // An item unlocked earlier starts without its video badge.
        if (MyUtils.GetBool(keyToCheck))
        {
            videoIcon.SetActive(false);
        }
    }

    private void Update()
    {
        
    }

    public void ObjectPointerDown(int setTex)
    {
        if (MyUtils.GetBool(keyToCheck))
        {
            imgOfThis.enabled = false;

            cakeCameraRotate.SetActive(false);

            GameObject fruit = Instantiate(fruitGO.gameObject);
            fruit.transform.parent = instantiateParent.transform;
            fruit.SetActive(true);

            fruit.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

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
        // The result is checked once, 1 s after the request. If AdsController.videoResult is not
        // "Shown" by then, nothing unlocks and the player must press again.
        yield return new WaitForSeconds(1);

        if (AdsController.videoResult == "Shown")
        {
            videoIcon.SetActive(false);
            // Stores the unlock, so later presses spawn fruit directly.
            MyUtils.SetBool(keyToCheck, true);
        }
    }

    public void ObjectPointerUp()
    {
        if (MyUtils.GetBool(keyToCheck))
        {
            imgOfThis.enabled = true;

            cakeCameraRotate.SetActive(true);
        }
    }
}

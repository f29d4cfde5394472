/*
 * Runs a stove knob that works in two clicks. The first click lights the flame, shows the "on"
 * knob texture, starts the stove sound and begins a timed sequence. That sequence brings in the
 * frying pan, shows the spoon, and attaches the chocolate cube to the wooden spoon. A second click
 * does nothing until canIgniteOff is set to true from outside; Cake_WoodenSpoon sets it once the
 * chocolate has melted. After that, the second click shows the "off" texture, hides the flame,
 * stops the sound and calls the frying pan's ChocolateToBowl.
 */
using System.Collections;
using UnityEngine;

public class Cake_StoveIgnitor : MonoBehaviour
{
    public GameObject fireFlameGO;
    /// <summary>
    /// Starts true and is cleared on the first click, so the lighting branch runs only once for
    /// each instance.
    /// </summary>
    private bool canIgniteOn = true;
    public bool canIgniteOff;
    public Texture2D texButtonOff, texButtonOn;
    public Material mat;
    public GameObject fryingPanGO, woodenSpoon, spoonRefrence, chocolateCube;
    public Cake_FryingPan _cakeFryingPan;

    SoundController soundController;
	// Use this for initialization
	void Start ()
    {
        soundController = FindObjectOfType<SoundController>();
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void OnMouseDown()
    {
        Debug.Log("Ignition");

        // The on branch is checked first, so the off branch can only be reached after the first
        // click has cleared canIgniteOn.
        if (canIgniteOn)
        {
            canIgniteOn = false;
            fireFlameGO.SetActive(true);
            mat.SetTexture("_MainTex", texButtonOn);
            StartCoroutine(FryingPanAnimE());
            soundController.PlayStoveOnSound();
        }      
        else if(canIgniteOff)
        {
            canIgniteOff = false;
            mat.SetTexture("_MainTex", texButtonOff);
            fireFlameGO.SetActive(false);
            _cakeFryingPan.ChocolateToBowl();
            soundController.StopStoveOnSound();
        }
    }

    IEnumerator FryingPanAnimE()
    {
        yield return new WaitForSeconds(1.5f);
        fryingPanGO.SetActive(true);
        iTween.MoveTo(fryingPanGO.gameObject, iTween.Hash("position", new Vector3(1.254f, -0.273f, 9.055f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.9f);
        // The flame is hidden about 2.4 s after the click (1.5 s plus 0.9 s), but the knob keeps
        // its "on" texture.
        fireFlameGO.SetActive(false);
        spoonRefrence.SetActive(true);
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(spoonRefrence.gameObject, iTween.Hash("position", Vector3.zero, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        // Parenting the cube to the spoon and zeroing its local position places it at the spoon's
        // origin, so it follows every later spoon move.
        chocolateCube.transform.parent = woodenSpoon.transform;
        chocolateCube.transform.localPosition = Vector3.zero;
    }
}

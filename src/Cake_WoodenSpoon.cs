/*
 * Runs the chocolate-melting step. A click lowers the wooden spoon and, one second later, enables
 * the manual mixer. Each MeltCount call shrinks the chocolate cube by a fifteenth of its starting
 * x scale. On the fifteenth call it stops the mixer, lifts the spoon after a one-second delay, and
 * swaps the melted pieces for the full chocolate. It then stops the mixer sound, sets the stove
 * ignitor's canIgniteOff so the stove can be switched off, and hides the spoon reference a second
 * later.
 */
using System.Collections;
using UnityEngine;

public class Cake_WoodenSpoon : MonoBehaviour
{
    public TweenRotation tweenRotationOfSpoonRefrence;
    bool isPressed;
    public int count;
    private bool isAllMelted;
    public GameObject spoonRefrence, chocolateCube;
    private float decreaseAmount;
    public GameObject fullChocolateGO;
    public GameObject[] meltedChocolate;
    public Cake_StoveIgnitor _cakeStoveIgnitor;
    public Cake_SpoonManualMixer cakeSpoonManualMixture;
    SoundController soundController;
	// Use this for initialization
	void Start ()
    {
        soundController = FindObjectOfType<SoundController>();
        // The step is fixed from the x scale at Start. For example, an x scale of 0.3 gives 0.02
        // per call, and the same amount is taken from y and z as well.
        decreaseAmount = chocolateCube.transform.localScale.x / 15f;
    }

    // Update is called once per frame
    void Update ()
    {
		
	}

    void OnMouseDown()
    {
        // isPressed makes the click one-shot, so repeated clicks cannot restart the lowering tween
        // or the mixer coroutine.
        if (!isPressed)
        {
            isPressed = true;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0f, 0f, -0.0105f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
            StartCoroutine(WoodenSpoonAnimE());            
        }
    }
    IEnumerator WoodenSpoonAnimE()
    {
        yield return new WaitForSeconds(1f);
        cakeSpoonManualMixture.enabled = true;
    }

    public void MeltCount()
    {
        // Once isAllMelted is set, later calls change nothing, so the cube can never be shrunk
        // past the final step.
        if (!isAllMelted)
        {
            count++;
            chocolateCube.transform.localScale = new Vector3(chocolateCube.transform.localScale.x - decreaseAmount, chocolateCube.transform.localScale.y - decreaseAmount, chocolateCube.transform.localScale.z - decreaseAmount);
            // count > 14 becomes true on the fifteenth call, when 15 × decreaseAmount has been
            // removed and the x scale has reached about zero.
            if (count > 14)
            {
                isAllMelted = true;
                cakeSpoonManualMixture.enabled = false;
                iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0f, 0.07871f, 0f), "time", 0.5f, "delay", 1, "islocal", true, "easetype", iTween.EaseType.linear));
                fullChocolateGO.SetActive(true);
                for (int a = 0; a < meltedChocolate.Length; a++)
                {
                    meltedChocolate[a].SetActive(false);
                }
                StartCoroutine(DisableSpoonE());
            }
        }
    }

    IEnumerator DisableSpoonE()
    {
        soundController.StopManualMixerSound();
        // canIgniteOff is set before the wait, so the stove can be turned off straight away, even
        // while the spoon is still visible.
        _cakeStoveIgnitor.canIgniteOff = true;
        yield return new WaitForSeconds(1);
        spoonRefrence.SetActive(false);
    }
}

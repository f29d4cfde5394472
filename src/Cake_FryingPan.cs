/*
 * Pours melted chocolate from the pan into the bowl. Start plays the tool-begin sound.
 * ChocolateToBowl, or the Q key, starts a timed coroutine: the camera moves, the pan travels over
 * the bowl and tilts, and the chocolate shrinks while a stream grows and the bowl chocolate
 * appears. After a clip and a done sound, the pan lifts away, sends "GetControl" to cakeBowlGO and
 * deactivates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cake_FryingPan : MonoBehaviour
{
    public GameObject fullChocolate;

    public GameObject liquidDropping;

    public Animation _animations;

    public GameObject bowlChocolate;

    public GameObject cameraGO;
    public GameObject cakeBowlGO;

    private SoundController soundController;
    private void Start()
    {
        soundController = FindObjectOfType<SoundController>();

        soundController.PlayToolBeginSound();
    }

    private void Update()
    {
        // Q starts the same sequence as the public method. Each press starts another coroutine,
        // with nothing preventing overlap.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            ChocolateToBowl();
        }
    }

    public void ChocolateToBowl()
    {
        StartCoroutine(ChocolateToBowlAnimE());
    }

    IEnumerator ChocolateToBowlAnimE()
    {
        yield return new WaitForSeconds(1);

        iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", new Vector3(-0.794f, 5.65f, 7.48f), "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.linear));

        // Each wait matches or exceeds its tween: 1.5 s for the camera, then 2 s for the pan's 1.5
        // s move.
        yield return new WaitForSeconds(1.5f);

        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-0.184f, 0.545f , 9.055f), "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(2f);
        
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 180f, -66.9f), "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.linear));

        iTween.RotateTo(fullChocolate.gameObject, iTween.Hash("rotation", new Vector3(-10.2808f, 74.9596f, 2.815f), "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        
        iTween.MoveTo(fullChocolate.gameObject, iTween.Hash("position", new Vector3(0.01716f, 0.00662f, 0.0047f), "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.linear));

        soundController.PlayMixtureTransferSound();

        yield return new WaitForSeconds(0.5f);

        iTween.ScaleTo(liquidDropping.gameObject, iTween.Hash("scale", new Vector3(0.03801f, 0.03801f, 0.03801f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(fullChocolate.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 5, "islocal", true, "easetype", iTween.EaseType.linear));

        // 0.6 s plus 4.5 s gives 5.1 s, just past the 5 s shrink of fullChocolate, before the
        // sound stops.
        yield return new WaitForSeconds(0.6f);

        bowlChocolate.SetActive(true);

        yield return new WaitForSeconds(4.5f);

        soundController.StopMixtureTransferSound();

        _animations.Play("Take 0010");

        yield return new WaitForSeconds(1f);
        soundController.PlayDoneEffectSound();

        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-0.184f, 3f, 9.055f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));

        // Sent while the pan is still lifting, so the bowl sequence overlaps the pan's exit.
        // cakeBowlGO needs a GetControl method.
        cakeBowlGO.SendMessage("GetControl");

        yield return new WaitForSeconds(1.2f);

        // Deactivates 1.2 s later, after the 1 s lift has finished.
        gameObject.SetActive(false);
    }
}

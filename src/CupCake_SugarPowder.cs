/*
 * A sugar box that pours while pressed. A press tilts the box, starts the particles and sound, and
 * starts a coroutine that grows the bowl's powder a little at each step. A release tilts the box
 * back. After more than 100 steps in total, the pour ends for good: the box moves away, the
 * manager's camera coroutine starts and this object is turned off.
 */
using UnityEngine;
using System.Collections;

public class CupCake_SugarPowder : MonoBehaviour {

	public ParticleSystem _particle;
	/// <summary>
	/// Never reset, so the 100-step total is shared across all presses.
	/// </summary>
	public int count;
	bool canParticleEmit;
	bool isDone;
	public GameObject sugarPowderBowl;
	public CupCake_Manager _cupCakeManager;
	SoundController soundController;

	// Use this for initialization
	void Start () {
		soundController = FindObjectOfType<SoundController>();
	}

	// Update is called once per frame
	void Update () {
	
	}


	void OnMouseDown () {
		if (!isDone) {
			iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0f, 180f, -50f), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
			canParticleEmit = true;
			// A pour still waiting from a press just released is stopped, so only one runs.
			StopAllCoroutines ();
			StartCoroutine (SugarBoxTiltE ());
			_particle.Play ();
			soundController.PlaySugarDropSound ();
		}
	}

	void OnMouseUp () {
		if (!isDone) {
			// Once the pour is done, isDone is true and this block is skipped, so a late release
			// cannot re-tilt or restart anything.
			isDone = false;
			iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0f, 180f, 0f), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
			_particle.Stop ();
			canParticleEmit = false;
			soundController.StopSugarDropSound ();
		}
	}

	IEnumerator SugarBoxTiltE () {
		yield return new WaitForSeconds (0.3f);

		while (canParticleEmit) {
			// 0.001 s is shorter than a frame, so there is about one step per frame. At 60 fps the
			// 101 steps take about 1.7 s and grow the bowl by 0.0505 on x and z and by 0.101 on y.
			yield return new WaitForSeconds (0.001f);
			count++;
			sugarPowderBowl.transform.localScale = new Vector3 (sugarPowderBowl.transform.localScale.x + 0.0005f, sugarPowderBowl.transform.localScale.y + 0.001f, sugarPowderBowl.transform.localScale.z + 0.0005f);
			if (count > 100) {
				isDone = true;
				canParticleEmit = false;
				_particle.Stop ();
				soundController.StopSugarDropSound ();
				iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0f, 180f, 0f), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));

				yield return new WaitForSeconds (0.5f);

				iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (8.77f, 1.83f, 8.97f), "time", 0.6f, "islocal", true, "easetype", iTween.EaseType.linear));
				// Started by name on the manager, so CamFryingPanE keeps running after this object
				// is turned off. The name has to match a coroutine method on CupCake_Manager.
				_cupCakeManager.StartCoroutine ("CamFryingPanE");
				yield return new WaitForSeconds (0.6f);

				gameObject.SetActive (false);
			}
		}
	}

}

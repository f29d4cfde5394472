/*
 * Pours sugar while the box is held. A press tilts the box, starts the particles and sound, and
 * runs a loop that grows the bowl's sugar mesh; a release tilts it back and stops the pour. After
 * enough growth steps the box finishes on its own: it moves aside, shows the milk box and
 * deactivates. From then on isDone blocks further presses.
 */
using UnityEngine;
using System.Collections;

public class PanCake_SugarPowder : MonoBehaviour {
	
	public ParticleSystem _particle;
	/// <summary>
	/// Growth steps summed over all presses; it is never reset, so several short presses add up.
	/// </summary>
	public int count;
	private bool canParticleEmit, isDone;
	public GameObject sugarPowderBowl;
	public GameObject milkboxGO;
	private SoundController soundController;

	void Start () {
		soundController = GameObject.FindObjectOfType<SoundController> ();
	}

	void Update () {
	
	}

	void OnMouseDown(){
		if (isDone == false) {
			iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 180, -50), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
			canParticleEmit = true;
			// A pour still waiting from a press just released is stopped, so only one runs.
			StopAllCoroutines ();
			StartCoroutine (SugarBoxTiltE ());
			_particle.Play ();
			soundController.PlaySugarDropSound ();
		}
	}
	void OnMouseUp(){
		if (isDone == false) {
			isDone = false;
			iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 180, 0), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
			_particle.Stop ();
			canParticleEmit = false;
			soundController.StopSugarDropSound ();
		}
	}

	IEnumerator SugarBoxTiltE(){
		// Growth starts 0.3 s into a press, and a release before then ends the press with no
		// growth.
		yield return new WaitForSeconds (0.3f);
		while (canParticleEmit) {
			// The wait asked for is shorter than a frame, so each step takes about one frame and
			// growth speed follows the frame rate.
			yield return new WaitForSeconds(0.001f);
			count++;
			// Each step adds 0.0005 to x and z and 0.001 to y. The 101 steps to finish add about
			// 0.05 and 0.1.
			sugarPowderBowl.transform.localScale = new Vector3(sugarPowderBowl.transform.localScale.x + 0.0005f, sugarPowderBowl.transform.localScale.y + 0.001f, sugarPowderBowl.transform.localScale.z+ 0.0005f);
			if(count>100){
				isDone = true;
				canParticleEmit = false;
				_particle.Stop ();
				soundController.StopSugarDropSound ();
				iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 180, 0), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.5f);
				iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(8.77f, 1.83f, 8.97f), "time", 0.6f, "islocal", true, "easetype", iTween.EaseType.linear));
				milkboxGO.SetActive(true);
				yield return new WaitForSeconds(0.6f);
				this.gameObject.SetActive(false);
			}
		}
	}
}

/*
 * Same one-shot trigger flags as CharacterAnimation. For gameplay, the character walks for 3
 * seconds and then alternates Clap2 and Excited every 5 seconds, forever.
 */
using UnityEngine;
using System.Collections;

public class CharacterGamePlay : MonoBehaviour {

	 public Animator _anim;
	public bool clap1, clap2, walking, idle, excited;

	void Start () {
		StartCoroutine (GamePlayAnimationE ());

		// The 2-second delay plus the 1-second turn finish at 3 seconds, just as the walking phase
		// ends.
		iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0f, 0f, 0f), "time", 1f, "islocal", true, "delay",2f, "easetype", iTween.EaseType.linear));
	}

	void Update () {
		if (clap1) {
			clap1 = false;
			_anim.SetTrigger ("Clap1");
		}
		if (clap2) {
			clap2 = false;
			_anim.SetTrigger ("Clap2");
		}
		if (walking) {
			walking = false;
			_anim.SetTrigger ("Walking");
		}
		if (excited) {
			excited = false;
			_anim.SetTrigger ("Excited");
		}
		if (idle) {
			idle = false;
			_anim.SetTrigger ("Idle");
		}

	}

	IEnumerator GamePlayAnimationE () {
		_anim.SetTrigger ("Walking");
		yield return new WaitForSeconds (3f);

		while (true) {
			_anim.SetTrigger ("Clap2");
			yield return new WaitForSeconds (2f);

			_anim.SetTrigger ("Excited");
			yield return new WaitForSeconds (3f);

		}
	}
}

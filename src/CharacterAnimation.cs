/*
 * Drives an Animator through named triggers. Boolean fields act as one-shot Inspector buttons, and
 * a coroutine loops a scripted main-menu routine in which iTween walks and turns the character
 * between clapping and excited poses. One loop takes 25 seconds.
 */
using UnityEngine;
using System.Collections;

public class CharacterAnimation : MonoBehaviour {

	 public Animator _anim;
	/// <summary>
	/// Each flag that is set fires its trigger once; Update clears it on the next frame. If several
	/// flags are set in the same frame, they fire in the order listed in Update.
	/// </summary>
	public bool clap1, clap2, walking, idle, excited;

	void Start () {
		_anim.SetTrigger ("Idle");
		StartCoroutine (MainmenuAnimationE ());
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

	IEnumerator MainmenuAnimationE () {
		while (true) {
			yield return new WaitForSeconds (1f);
			_anim.SetTrigger ("Excited");
			yield return new WaitForSeconds (5f);

			_anim.SetTrigger ("Walking");
			// Walks back to the local origin over 2 seconds, which matches the wait, so Clap2
			// starts when the move ends.
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0f, 0f, 0f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (2f);
			_anim.SetTrigger ("Clap2");
			yield return new WaitForSeconds (3f);
			_anim.SetTrigger ("Walking");
			iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0f, -90f, 0f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
			// The turn takes 1 second and the walk takes 3, so for the last 2 seconds the
			// character walks straight along x to 0.7.
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0.7f, 0f, 0f), "time", 3f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (3f);
			_anim.SetTrigger ("Excited");
			yield return new WaitForSeconds (3f);

			_anim.SetTrigger ("Clap1");
			iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0f, 90f, 0f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (2f);

			_anim.SetTrigger ("Walking");
			iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0f, 120f, 0f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
			// Walks diagonally to z 0.268 while turning to 120 degrees; the next cycle's first
			// move brings the character back to the origin.
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0f, 0f, 0.268f), "time", 4f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (4f);

			// Faces forward again before the loop restarts.
			iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0f, 0f, 0f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
			_anim.SetTrigger ("Clap2");
			yield return new WaitForSeconds (2f);
		}
	}

}

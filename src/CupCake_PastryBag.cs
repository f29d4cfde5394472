/*
 * Moves the pastry bag over four cups and fills them while the player holds the mouse on it.
 * GetControl plays its animation and, 2 s later, has the manager open cup selection. The manager
 * later sends GetControlByPastryBag, which lowers the bag into the first cup and sets canFill.
 * Each hold raises the bag and grows the current cake until the bag passes a height limit, then
 * NextCupE moves it to the next cup. After the fourth cup the bag rises away, the baking tray is
 * sent GetControl and the bag deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class CupCake_PastryBag : MonoBehaviour {
	public Animation _animation;
	public CupCake_Manager _cupCakeManager;
	/// <summary>
	/// Each cup marker gives the x and z of one stop. cupTop gives the shared hover height used
	/// between cups.
	/// </summary>
	public Transform cupPos1, cupPos2, cupPos3, cupPos4;
	public Transform cupTop;
	/// <summary>
	/// isAnimating blocks presses while the bag travels between cups. isDone ends filling after the
	/// fourth cup.
	/// </summary>
	public bool isDown;
	public bool isAnimating;
	public bool canFill;
	public bool isDone;
	/// <summary>
	/// Index of the cup being filled, from 0 to 3, and reaching 4 ends filling. cake must therefore
	/// hold at least four entries.
	/// </summary>
	public int count;
	public GameObject[] cake;
	public GameObject bakingTray;
	SoundController soundController;
	// Use this for initialization
	void Start () {
		soundController = FindObjectOfType<SoundController> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void GetControl(){
		_animation.Play ();
		StartCoroutine (SwitchToCupSelectionE());
	}
	IEnumerator SwitchToCupSelectionE(){
		yield return new WaitForSeconds(2f);
	
		_cupCakeManager.CupCakeSelection ();
	}
	void GetControlByPastryBag(){
		StartCoroutine (GetControlByPastryBagE());
	}
	IEnumerator GetControlByPastryBagE(){
		// The first two moves share the same target above cup 1, so the bag arrives in 0.4 s and
		// hovers 1 s before dropping in.
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3(cupPos1.localPosition.x, cupTop.localPosition.y, cupPos1.localPosition.z), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.4f);

		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3(cupPos1.localPosition.x, cupTop.localPosition.y, cupPos1.localPosition.z), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);

		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3(cupPos1.localPosition.x, cupPos1.localPosition.y, cupPos1.localPosition.z), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds(0.4f);
		canFill = true;
	}
	void OnMouseDown(){
		// Presses count only while the bag sits in a cup and before all four cups are done.
		if (!isDone && canFill && !isAnimating) {
			isDown = true;
			StartCoroutine (CreamFilledE());
			soundController.PlayPastryFillToCupSound();
		}
	}
	void OnMouseUp(){
		isDown = false;
		// Release stops the loop in CreamFilledE at its next check. The height and scale reached
		// are kept, so the next press resumes from there.
		soundController.StopPastryFillToCupSound();
	}
	/// <summary>
	/// Each step lifts the bag 0.005 and, after a wait of at least one frame, grows the current
	/// cake by 0.039 on every axis. When local y passes -0.016, count moves on and NextCupE runs.
	/// For example, a bag starting at y=-0.1 needs 17 steps, growing the cake by 0.663.
	/// </summary>
	IEnumerator CreamFilledE(){
		while (isDown) {
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + 0.005f, transform.localPosition.z);
			yield return new WaitForSeconds (0.001f);
			cake [count].transform.localScale = new Vector3 (cake[count].transform.localScale.x + 0.039f, cake[count].transform.localScale.y + 0.039f, cake[count].transform.localScale.z + 0.039f);
			if (transform.localPosition.y > -0.016f) {
				isAnimating = true;
				isDown = false;
				count++;
				StartCoroutine (NextCupE());
			}
		}
	}
	
	/// <summary>
	/// count has already been raised, so count 1 means cup 1 is full. Its cake is fixed at scale
	/// 1.8, 1.5, 1.8, and the bag lifts to cupTop height, crosses in 1 s and drops into the next
	/// cup, 1.8 s in all. isAnimating then clears so the next press is accepted.
	/// </summary>
	IEnumerator NextCupE(){
		if (count == 1) {
			cake[0].transform.localScale=new Vector3(1.8f,1.5f,1.8f);
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (cupPos1.localPosition.x, cupTop.localPosition.y, cupPos1.localPosition.z), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (0.4f);
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (cupPos2.localPosition.x, cupTop.localPosition.y, cupPos2.localPosition.z), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (1f);
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (cupPos2.localPosition.x, cupPos2.localPosition.y, cupPos2.localPosition.z), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (0.4f);
			isAnimating = false;
			soundController.PlayDoneEffectSound();
			soundController.StopPastryFillToCupSound();
		} else if (count == 2) {
			cake[1].transform.localScale=new Vector3(1.8f,1.5f,1.8f);
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (cupPos2.localPosition.x, cupTop.localPosition.y, cupPos2.localPosition.z), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (0.4f);
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (cupPos3.localPosition.x, cupTop.localPosition.y, cupPos3.localPosition.z), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (1f);
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (cupPos3.localPosition.x, cupPos3.localPosition.y, cupPos3.localPosition.z), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (0.4f);
			isAnimating = false;
			soundController.PlayDoneEffectSound();
			soundController.StopPastryFillToCupSound();		
		} else if (count == 3) {
			cake[2].transform.localScale=new Vector3(1.8f,1.5f,1.8f);
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (cupPos3.localPosition.x, cupTop.localPosition.y, cupPos3.localPosition.z), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (0.4f);
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (cupPos4.localPosition.x, cupTop.localPosition.y, cupPos4.localPosition.z), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (1f);
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (cupPos4.localPosition.x, cupPos4.localPosition.y, cupPos4.localPosition.z), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (0.4f);
			isAnimating = false;
			soundController.PlayDoneEffectSound();
			soundController.StopPastryFillToCupSound();
		}else if (count == 4) {
			// After the fourth cup, isDone stops further presses. The bag rises 3 units over 2 s,
			// the baking tray gets GetControl, and 2 s later the bag deactivates.
			cake[3].transform.localScale=new Vector3(1.8f,1.5f,1.8f);
			isDone=true;
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (cupPos4.localPosition.x, cupPos4.localPosition.y+3f, cupPos4.localPosition.z), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (2f);
			bakingTray.SendMessage("GetControl");
			yield return new WaitForSeconds (2f);
			gameObject.SetActive(false);
			soundController.PlayDoneEffectSound();
			soundController.StopPastryFillToCupSound();
		}
		yield return new WaitForSeconds(0.5f);
	}
}

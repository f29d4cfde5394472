/*
 * Keeps a brush object under the pointer while active, turns on the brush chosen by brushInt
 * shortly after enabling, and hides both on mouse release.
 */
using UnityEngine;

public class Cake_MoveableMaskBrush : MonoBehaviour {

	public GameObject[] maskBrush;
	public int brushInt;
	private SoundController soundController;

	void OnEnable()
	{
		// Because of the 0.5 s delay, a brushInt written right after this object is activated is
		// still the index used.
		Invoke("EnableMaskBrush", 0.5f);
	}

	void Start () 
	{
		soundController = FindObjectOfType<SoundController>();
	}

	void EnableMaskBrush()
	{
		maskBrush[brushInt].SetActive(true);
	}

	void Update () 
	{
		if(Input.GetMouseButtonUp(0)) 
		{
			maskBrush[brushInt].SetActive(false);
			this.gameObject.SetActive(false);
		}

		// The object's own local z is the depth passed to ScreenToWorldPoint, so the brush keeps a
		// fixed distance from the camera.
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.localPosition.z));

	}
}

/*
 * Shows one topping at a time and enables the manager's done button the first time any topping is
 * picked.
 */
using UnityEngine;

public class PanCake_LiquidTopping : MonoBehaviour {

	public GameObject[] toppings;

	public PanCake_Manager _panCakeManager;

	private bool isChangedOnce;

	private SoundController soundController;

	// Use this for initialization
	void Start () {
		soundController = FindObjectOfType<SoundController> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void EnableTopping(int topping) {

		for (int i = 0; i < toppings.Length; i++) {

			toppings[i].SetActive(false);
		}

		// An index outside 0 to toppings.Length - 1 throws here, after every topping has already
		// been hidden.
		toppings [topping].SetActive (true);

		if (!isChangedOnce) {
			isChangedOnce = true;
			_panCakeManager.EnableDoneButton();
		}
	}
}

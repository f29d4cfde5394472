using UnityEngine;

public class CupCake_Topping : MonoBehaviour {

	public GameObject[] items;
	SoundController soundController;
	// Use this for initialization
	void Start () {
		soundController = FindObjectOfType<SoundController>();
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Shows only items[changeItem]. changeItem must lie in 0..items.Length-1.
	/// </summary>
	public void EnableItem (int changeItem){
		for (int i = 0; i < items.Length; i++) {
			items [i].SetActive (false);
		}
		items [changeItem].SetActive (true);
	}

}

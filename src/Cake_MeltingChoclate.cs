/*
 * Counts trigger entries by the object named WoodenSpoon and, once the count passes a random
 * threshold, shows the melted chocolate and notifies the spoon once.
 */
using UnityEngine;

public class Cake_MeltingChoclate : MonoBehaviour {

	private bool isMelted;
	private int hitCount = 0;
	public GameObject meltedChoclate;

	private int meltThreshold;

	public Cake_WoodenSpoon _cakeWoodenSpoon;
	private SoundController soundController;

	void Start () 
	{
		soundController = FindObjectOfType<SoundController>();
		// The int Random.Range excludes its upper bound, so the threshold is 10 to 14. Melting
		// needs one more hit: with a threshold of 12 it melts on the 13th entry.
		meltThreshold = Random.Range(10,15);		
	}

	void Update () 
	{
	
	}

	void OnTriggerEnter(Collider other) 
	{
		if(!isMelted)
		{
			if(other.gameObject.name == "WoodenSpoon")
			{
				Debug.Log("Collided");
				hitCount ++;
				if(hitCount > meltThreshold)
				{
					meltedChoclate.SetActive(true);
					isMelted = true;
					_cakeWoodenSpoon.MeltCount();
				}
			}
		}
	}
}

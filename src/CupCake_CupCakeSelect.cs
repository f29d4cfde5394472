/*
 * Shows only the cup at the given index, after first turning all cups off. It tells the manager
 * CupCakeSelected on the first call only, so later calls just swap the visible cup. cupCake must
 * be a valid index into cups.
 */
using UnityEngine;

public class CupCake_CupCakeSelect : MonoBehaviour
{
    public GameObject[] cups;
    public CupCake_Manager _cupCakeManager;
    bool isChangedOnce;
    SoundController soundController;
    // Use this for initialization
    void Start ()
    {
        soundController = FindObjectOfType<SoundController>();
    }

    // Update is called once per frame
    void Update ()
    {
		
	}

    public void EnableCup(int cupCake)
    {
        for (int a = 0; a < cups.Length; a++)
        {
            cups[a].SetActive(false);
        }
        cups[cupCake].SetActive(true);
        if (!isChangedOnce)
        {
            isChangedOnce = true;
            _cupCakeManager.CupCakeSelected();
        }

    }
}

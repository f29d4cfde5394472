/*
 * Shows the decoration at index i and hides all others, with a done sound, but only while the cake
 * manager's state is TopDecoration; in any other state the call does nothing. i must be a valid
 * index into decoration.
 */
using UnityEngine;

public class Cake_Decoration : MonoBehaviour
{
    public GameObject[] decoration;

    public Cake_Manager _cakeManager;

    private SoundController soundController;
    private void Start()
    {
        soundController = FindObjectOfType<SoundController>();
    }

    private void Update()
    {
        
    }
    public void SetDecoration(int i)
    {
        if (_cakeManager._cakeGameState == Cake_Manager.CakeGameState.TopDecoration)
        {
            for (int j = 0;j<decoration.Length; j++)
            {
                decoration[j].SetActive(false);
            }

            decoration[i].SetActive(true);

            soundController.PlayDoneEffectSound();
        }
    }
}

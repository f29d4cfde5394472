/*
 * Sets the shared material's main texture to the entry of tex at index changeTex and plays the
 * done sound; changeTex must be set to a valid index before ChangeUpperToppingTexture is called.
 */
using UnityEngine;

public class Cake_TopTextureChange : MonoBehaviour
{
    public Texture2D[] tex;
    public Material mat;
    public int changeTex; 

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

    public void ChangeUpperToppingTexture()
    {
        mat.SetTexture("_MainTex", tex[changeTex]);
        Debug.Log("upper texture change");
        soundController.PlayDoneEffectSound();
    }
}

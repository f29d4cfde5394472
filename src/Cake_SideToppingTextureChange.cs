/*
 * Puts the side-topping texture at index changeTex on the material and plays a sound, on a sidebar
 * call or the U key. changeTex must index into tex.
 */
using UnityEngine;

public class Cake_SideToppingTextureChange : MonoBehaviour {

	public Texture2D[] tex;
	public Material mat;
	public int changeTex;
	private SoundController soundController;

	void Start () 
	{
		soundController = FindObjectOfType<SoundController>();		
	}

	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.U))
		{
			ChangeSideToppingTexture();
		}
	}

	public void ChangeSideToppingTexture()
	{
		mat.SetTexture("_MainTex", tex[changeTex]);
		soundController.PlayDoneEffectSound();
	}
}

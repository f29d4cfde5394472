/*
 * Sidebar button for one upper topping, locked behind the saved flag under keyToCheck. Unlocked, a
 * press hides its image, shows the draggable brush, stops camera rotation and stores the index in
 * Cake_TopTextureChange and the brush. On release it restores the image and camera and, when
 * RayCastToCake reports canChangeTex, applies the upper texture. Locked, a press asks for a
 * rewarded video.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Cake_SidebarUpperTopping : MonoBehaviour {

	private Image imgOfThis;
	public GameObject moveableMaskBrush;
	public GameObject cakeCameraRotate;
	public Cake_TopTextureChange _cakeTopTextureChange;
	public RayCastToCake _rayCastToCake;
	public GameObject toppingGO;
	public Cake_UpperTextureTopping _cakeUpperTextureTopping;
	private SoundController soundController;
	public string keyToCheck;
	public GameObject videoIcon;
	private AdsController _adsController;
	/// <summary>
	/// True until the first applied texture. That first apply also switches toppingGO on, and later
	/// ones only change the texture.
	/// </summary>
	private bool firstTimeChange = true;

	void Start () 
	{
		_adsController = FindObjectOfType<AdsController>();
		soundController = FindObjectOfType<SoundController>();		
		imgOfThis = GetComponent<Image>();
		if(MyUtils.GetBool(keyToCheck))
		{
			videoIcon.SetActive(false);
		}
		
	}

	void Update () 
	{
		
	}

	public void ObjectPointerDown(int setTex)
	{
		if(MyUtils.GetBool(keyToCheck))
		{	
			imgOfThis.enabled = false;
			moveableMaskBrush.SetActive(true);
			cakeCameraRotate.SetActive(false);
			_cakeTopTextureChange.changeTex = setTex;
			_cakeUpperTextureTopping.brushInt = setTex;
			soundController.PlaySidebarSelectItemSound();
		}
		else
		{
			_adsController.SHOW_REWARDED_UNITY();
			StartCoroutine(VideoShownE());
		}
	}

	IEnumerator VideoShownE()
	{
		yield return new WaitForSeconds(1f);
		// Checked once, 1 s after the request. Any other result keeps the item locked.
		if(AdsController.videoResult == "Shown")
		{
			videoIcon.SetActive(false);
			MyUtils.SetBool(keyToCheck, true);
		}
	}

	public void ObjectPointerUp()
	{
		if(MyUtils.GetBool(keyToCheck))
		{
			imgOfThis.enabled = true;
			cakeCameraRotate.SetActive(true);
			// Read at release time, so nothing changes if the pointer was released off the cake.
			if(_rayCastToCake.canChangeTex)
			{
				if(firstTimeChange)
				{
					firstTimeChange = false;
					toppingGO.SetActive(true);
					_cakeTopTextureChange.ChangeUpperToppingTexture();
				}
				else
					_cakeTopTextureChange.ChangeUpperToppingTexture();
				
			}
		}
	}

	void FirstTimeChangeTexture()
	{
		_cakeTopTextureChange.ChangeUpperToppingTexture();
	}
}

/*
 * Sidebar button for one side topping, locked behind the saved flag under keyToCheck like the
 * other sidebars. Unlocked, a press hides its image, shows the draggable brush, stops camera
 * rotation and stores the chosen index. Release puts the image and camera back, and applies the
 * side texture only if RayCastToCake reports canChangeTex. Locked, a press requests a rewarded
 * video and unlocks on a Shown result.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Cake_SidebarSideTopping : MonoBehaviour {

	private Image imgOfThis;
	public GameObject moveableMaskBrush;
	public GameObject cakeCameraRotate;
	public Cake_SideToppingTextureChange _cakeSideToppingTextureChange;
	public RayCastToCake _rayCastToCake;
	public GameObject toppingGO;
	public Cake_UpperTextureTopping _cakeUpperTextureTopping;
	private SoundController soundController;
	public string keyToCheck;
	public GameObject videoIcon;
	private AdsController _adsController;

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
			// The side texture and the upper topping brush receive the same index.
			_cakeSideToppingTextureChange.changeTex = setTex;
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

	/// <summary>
	/// If canChangeTex is set, it applies the last chosen index.
	/// </summary>
	public void ObjectPointerUp()
	{		
		if(MyUtils.GetBool(keyToCheck))
		{
			imgOfThis.enabled = true;
			cakeCameraRotate.SetActive(true);
			// canChangeTex is read at release time, so the texture is only applied if the pointer
			// is on the cake when released. toppingGO is switched on at every apply.
			if(_rayCastToCake.canChangeTex)
			{
				toppingGO.SetActive(true);
				_cakeSideToppingTextureChange.ChangeSideToppingTexture();
			}
		}
	
	}
}

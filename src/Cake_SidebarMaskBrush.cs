/*
 * Sidebar button for one masking brush, locked until the saved flag under keyToCheck is true.
 * Unlocked, a press hides the button image, shows the draggable brush, stops camera rotation and
 * points MaskCursor at brush i. Release restores the image and camera and ends masking. Locked, a
 * press requests a rewarded video instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Cake_SidebarMaskBrush : MonoBehaviour {

	private Image imgOfThis;
	public GameObject moveableMaskBrush;
	public GameObject cakeCameraRotate;
	public MaskCursor _maskCursor;
	public Cake_MoveableMaskBrush _cakeMoveableMaskBrush;
	private SoundController soundController;
	public string keyToCheck;
	public GameObject videoIcon;
	private AdsController _adsController;

	void Start () 
	{		
		_adsController = FindObjectOfType<AdsController>();
		soundController = FindObjectOfType<SoundController>();
		imgOfThis = GetComponent<Image>();
		// The video icon marks a locked item, so it is hidden when the flag is already saved.
		if(MyUtils.GetBool(keyToCheck))
		{
			videoIcon.SetActive(false);
		}
		
	}

	void Update () 
	{

	}

	public void ObjectPointerDown(int i)
	{
		if(MyUtils.GetBool(keyToCheck))
		{	
			imgOfThis.enabled = false;
			moveableMaskBrush.SetActive(true);
			cakeCameraRotate.SetActive(false);
			_maskCursor.maskNo=i;
			_maskCursor.canMask = true;
			_cakeMoveableMaskBrush.brushInt = i;
			soundController.PlaySidebarSelectItemSound();
		}
		else
		{
			_adsController.SHOW_REWARDED_UNITY();
			StartCoroutine(VideoShownE());
		}
	}	

	/// <summary>
	/// Reads the static result once, 1 s after the request. Any value other than Shown leaves the
	/// item locked until it is pressed again.
	/// </summary>
	IEnumerator VideoShownE()
	{
		yield return new WaitForSeconds(1f);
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
			_maskCursor.canMask = false;
			soundController.PlayToolEndSound();
		}
	}
}

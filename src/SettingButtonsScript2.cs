/*
 * Runs the settings menu. settingBtnClick toggles between fanning the home, music and rate buttons
 * out and folding them back onto the settings button, using TweenPosition components added on each
 * click and removed in settigAnimFinish. The music button swaps between two sprites loaded from
 * Resources and flips the shared KEY_SOUND flag, which SoundController also reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingButtonsScript2 : MonoBehaviour {

	private SoundController _soundController;

	public GameObject settingBtn;
	public GameObject homeBtn;
	public GameObject musicBtn;
	public GameObject rateBtn;
	private Image imgMusicBtn;
	private Sprite musicOnSprite;
	private Sprite musicOffSprite;
	/// <summary>
	/// True while the menu is folded, so the next click fans it out.
	/// </summary>
	private bool settingClick = true;


	public string musicOnLocation;
	public string musicOffLocation;

	// Use this for initialization
	void Start () {
		_soundController = FindObjectOfType<SoundController>();

		musicOnSprite = Resources.Load<Sprite> (musicOnLocation);
		musicOffSprite = Resources.Load<Sprite> (musicOffLocation);

		Debug.Log (musicOnSprite);
		imgMusicBtn = musicBtn.GetComponent<Image> ();
		
		// The off sprite is the fallback; the stored flag then picks the one actually shown.
		imgMusicBtn.sprite = musicOffSprite;
		
		if (MyUtils.GetBool (MyConstants.KEY_SOUND)) {
			imgMusicBtn.sprite = musicOnSprite;
		} else if (!MyUtils.GetBool (MyConstants.KEY_SOUND)) {			
			imgMusicBtn.sprite = musicOffSprite;
		}


	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The settings button stays non-interactable until settigAnimFinish, so a click cannot start a
	/// new set of tweens mid-move. Fanning out moves home 70 units down, music 60 right and 60
	/// down, and rate 70 right, each from where it stands. Folding sends music and rate to the
	/// settings button's position and home to x = -6 at the settings button's height.
	/// </summary>
	public void settingBtnClick(){
		settingBtn.GetComponent<Button> ().interactable = false;

		if (settingClick) {
			settingClick = false;
			
			homeBtn.AddComponent<TweenPosition>();
			homeBtn.GetComponent<TweenPosition>().from = homeBtn.transform.localPosition;
			homeBtn.GetComponent<TweenPosition>().to = new Vector2 (homeBtn.transform.localPosition.x, homeBtn.transform.localPosition.y - 70);
			homeBtn.GetComponent<TweenPosition>().duration = 0.2f;
			homeBtn.GetComponent<TweenPosition>().enabled = true;
			
			musicBtn.AddComponent<TweenPosition>();
			musicBtn.GetComponent<TweenPosition>().from = musicBtn.transform.localPosition;
			musicBtn.GetComponent<TweenPosition>().to = new Vector2 (musicBtn.transform.localPosition.x + 60 , musicBtn.transform.localPosition.y - 60);
			musicBtn.GetComponent<TweenPosition>().duration = 0.2f;
			musicBtn.GetComponent<TweenPosition>().enabled = true;
			
			rateBtn.AddComponent<TweenPosition>();
			rateBtn.GetComponent<TweenPosition>().from = rateBtn.transform.localPosition;
			rateBtn.GetComponent<TweenPosition>().to = new Vector2 (rateBtn.transform.localPosition.x + 70 , rateBtn.transform.localPosition.y);
			rateBtn.GetComponent<TweenPosition>().duration = 0.2f;
			rateBtn.GetComponent<TweenPosition>().enabled = true;
			
			// Only the rate tween gets the callback; all three tweens last 0.2 s, so it fires once
			// the whole set has finished.
			rateBtn.GetComponent<TweenPosition>().AddOnFinished(settigAnimFinish);
		} else {
			
			settingClick = true;
			
			homeBtn.AddComponent<TweenPosition>();
			homeBtn.GetComponent<TweenPosition>().from = homeBtn.transform.localPosition;
			homeBtn.GetComponent<TweenPosition>().to = new Vector2 (-6, settingBtn.transform.localPosition.y );
			homeBtn.GetComponent<TweenPosition>().duration = 0.2f;
			homeBtn.GetComponent<TweenPosition>().enabled = true;
			
			
			
			musicBtn.AddComponent<TweenPosition>();
			musicBtn.GetComponent<TweenPosition>().from = musicBtn.transform.localPosition;
			musicBtn.GetComponent<TweenPosition>().to = settingBtn.transform.localPosition;
			musicBtn.GetComponent<TweenPosition>().duration = 0.2f;
			musicBtn.GetComponent<TweenPosition>().enabled = true;
			
			rateBtn.AddComponent<TweenPosition>();
			rateBtn.GetComponent<TweenPosition>().from = rateBtn.transform.localPosition;
			rateBtn.GetComponent<TweenPosition>().to = settingBtn.transform.localPosition;
			rateBtn.GetComponent<TweenPosition>().duration = 0.2f;
			rateBtn.GetComponent<TweenPosition>().enabled = true;
			
			rateBtn.GetComponent<TweenPosition>().AddOnFinished(settigAnimFinish);
		}
	}
	
	public void settigAnimFinish() {
		
		settingBtn.GetComponent<Button> ().interactable = true;
		
		// Removing the tweens lets the next click's GetComponent find the newly added tween
		// instead of this finished one.
		Destroy (homeBtn.GetComponent <TweenPosition>());
		Destroy (musicBtn.GetComponent <TweenPosition>());
		Destroy (rateBtn.GetComponent <TweenPosition>());

		if (_soundController != null) {
			_soundController.PlayButtonTapSound();
		}
	}

	/// <summary>
	/// Loads the scene by name, right after the tap sound is started.
	/// </summary>
	public void HomeButtonClick(string scene) {
		if (_soundController != null) {
			_soundController.PlayButtonTapSound();	
		}
		Application.LoadLevel (scene);
	}

	/// <summary>
	/// When turning music on, the flag is saved before PlayBgMusic, because PlayBgMusic plays only
	/// while KEY_SOUND reads true. Turning music off stops both tracks.
	/// </summary>
	public void MusicBtnClick() {

		if (MyUtils.GetBool (MyConstants.KEY_SOUND)) {
			imgMusicBtn.sprite = musicOffSprite;
			if (_soundController != null) {
				_soundController.StopBgMusic();	
				_soundController.StopMainmenuMusic();
			}

			MyUtils.SetBool (MyConstants.KEY_SOUND, false);
		} else if (!MyUtils.GetBool (MyConstants.KEY_SOUND)) {			

			imgMusicBtn.sprite = musicOnSprite;
			MyUtils.SetBool (MyConstants.KEY_SOUND, true);
			if (_soundController != null) {
				_soundController.PlayBgMusic();
			}
		
		}
	}

	public void RateButtonClick() {
		if (_soundController != null) {
			_soundController.PlayButtonTapSound();	
		}
		Application.OpenURL(MyConstants.RATE_URL);
	}
}

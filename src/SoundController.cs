/*
 * Holds the game's sound sources and checks the player's settings before playing. Music calls test
 * KEY_SOUND and keep the game and main-menu tracks from playing together, while effect calls test
 * SFX_KEY_SOUND. No Stop method tests a flag. One object is kept across scene loads, and the shown
 * scripts reach it through FindObjectOfType.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	/// <summary>
	/// Two music tracks; PlayBgMusic and PlayMainmenuMusic each stop the other before starting.
	/// </summary>
	public AudioSource _bgMusic;
	public AudioSource _mainmenuMusic;

	/// <summary>
	/// Each effect below is played only while SFX_KEY_SOUND reads true.
	/// </summary>
	public AudioSource _BtnButtonTap;
	public AudioSource _doneEffect;
	public AudioSource _settingsButtonClicked; 
	public AudioSource _goodJob; 
	public AudioSource _finalDoneButton;
	public AudioSource _weldoneButtonTap;
	public AudioSource _toolbeginSound;
	public AudioSource _toolEndSound;
	public AudioSource _sideBarSound;
	public AudioSource _sideBarItemSelectSound;

	public AudioSource _mixtureTransferSound;
	public AudioSource _cakeBakeSound;
	public AudioSource _stoveOn;
	public AudioSource _ovenDoorSound;

	public AudioSource _eggBreakSound;

	public AudioSource _pastryBagFold;

	public AudioSource _eggDropSound;

	public AudioSource _collanderSound;
	public AudioSource _manualMixerSound;
	public AudioSource _bakingSound;
	public AudioSource _sugarDrop;
	public AudioSource _pastrFillToCupSound;


	public AudioSource _liquidTransferSound;

	/// <summary>
	/// Shared by all instances; set by the first one to wake and used to spot later copies.
	/// </summary>
	static SoundController instance;

	void Awake () {
		// A scene loaded again brings another SoundController; only the first one is kept, so
		// FindObjectOfType always finds the one that plays.
		if (instance != null && instance != this) {
			Destroy (gameObject);
			// Returning here keeps the copy being destroyed from replacing instance or being
			// marked to survive scene loads.
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	/// <summary>
	/// Only stores the flag. A sound already playing keeps going, since the flag is checked only
	/// when a Play method is called.
	/// </summary>
	public void DisableSFXsound () {
		MyUtils.SetBool (MyConstants.SFX_KEY_SOUND, false);
	}

	public void EnableSFXsound () {
		MyUtils.SetBool (MyConstants.SFX_KEY_SOUND, true);
	}

	/// <summary>
	/// Nothing happens while KEY_SOUND is false, not even stopping the menu track.
	/// </summary>
	public void PlayBgMusic () {
		if (MyUtils.GetBool(MyConstants.KEY_SOUND)) {
			StopMainmenuMusic();
			_bgMusic.Play ();
		}
	}

	public void StopBgMusic () {
		_bgMusic.Stop ();
	}

	public void PlayMainmenuMusic () {
		if (MyUtils.GetBool(MyConstants.KEY_SOUND)) {
			StopBgMusic();
			_mainmenuMusic.Play ();
		}
	}

	public void StopMainmenuMusic () {
		_mainmenuMusic.Stop ();
	}
	
	/// <summary>
	/// Stops only the game track and clears KEY_SOUND, so later music Play calls do nothing until
	/// the flag is set again.
	/// </summary>
	public void DisableBgMusic () {
		_bgMusic.Stop ();
		MyUtils.SetBool (MyConstants.KEY_SOUND, false);
	}

	/// <summary>
	/// The flag is set first because PlayBgMusic checks it; calling PlayBgMusic before the set
	/// would play nothing while music was off.
	/// </summary>
	public void EnableBgMusic () {
		MyUtils.SetBool (MyConstants.KEY_SOUND, true);
		PlayBgMusic ();
	}

	public void PlayButtonTapSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_BtnButtonTap.Play ();
		}
	}

	public void PlayDoneEffectSound() {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_doneEffect.Play ();
		}
	}

	public void PlaySettingButtonClickedSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_settingsButtonClicked.Play ();
		}
	}

	public void PlayGoodJobSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_goodJob.Play ();
		}
	}

	public void PlayFinalDoneButtonSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_finalDoneButton.Play ();
		}
	}

	public void PlayWeldoneButtonTapSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_weldoneButtonTap.Play ();
		}
	}

	public void PlayToolBeginSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_toolbeginSound.Play ();
		}
	}

	public void PlayToolEndSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_toolEndSound.Play ();
		}
	}

	public void PlaySidebarSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_sideBarSound.Play ();
		}
	}

	public void PlaySidebarSelectItemSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_sideBarItemSelectSound.Play ();
		}
	}

	public void PlayMixtureTransferSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_mixtureTransferSound.Play ();
		}
	}

	/// <summary>
	/// Stops without checking SFX_KEY_SOUND, so a sound started before effects were turned off can
	/// still be ended.
	/// </summary>
	public void StopMixtureTransferSound () {
		_mixtureTransferSound.Stop ();
	}

	public void PlayCakeBakeSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_cakeBakeSound.Play ();
		}
	}

	public void PlayStoveOnSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_stoveOn.Play ();
		}
	}

	public void StopStoveOnSound () {
		_stoveOn.Stop ();
	}

	public void PlayOvenDoorSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_ovenDoorSound.Play ();
		}
	}

	public void PlayEggBreakSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_eggBreakSound.Play ();
		}
	}

	public void PlayPastryBagSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_pastryBagFold.Play ();
		}
	}

	public void PlayEggDropSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_eggDropSound.Play ();
		}
	}

	public void PlayCollanderSound () {
		// The isPlaying check lets this be called repeatedly without restarting the clip from its
		// start, as Play on a source that is already playing would.
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) && !_collanderSound.isPlaying) {
			_collanderSound.Play ();
		}
	}

	public void StopCollanderSound () {
		_collanderSound.Stop ();
	}

	public void PlayManualMixerSound () {
		// Same guard as the colander sound.
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) && !_manualMixerSound.isPlaying) {
			_manualMixerSound.Play ();
		}
	}

	public void StopManualMixerSound () {
		_manualMixerSound.Stop ();
	}

	/// <summary>
	/// Unlike the colander and mixer sounds, this one restarts if it is called while already
	/// playing.
	/// </summary>
	public void PlayBakingSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_bakingSound.Play ();
		}
	}

	public void StopBakingSound () {
		_bakingSound.Stop ();
	}

	public void PlaySugarDropSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_sugarDrop.Play ();
		}
	}

	public void StopSugarDropSound () {
		_sugarDrop.Stop ();
	}

	public void PlayPastryFillToCupSound () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_pastrFillToCupSound.Play ();
		}
	}

	public void StopPastryFillToCupSound () {
		_pastrFillToCupSound.Stop ();
	}

	public void PlayLiquidTransfer () {
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_liquidTransferSound.Play ();
		}
	}

	public void StopLiquidTransferSound () {
		_liquidTransferSound.Stop ();
	}
}

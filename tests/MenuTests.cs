/*
 * Drives the main menu, settings menu, level buttons, sound controller and ads controller through
 * single frames and timed runs of the test engine. It checks scene loads, opened URLs, ad and
 * analytics counters and music state. Most tests call Launch first, so the stored flags and the
 * kept sound and ads controllers exist; Menu, Settings and Level then build wired objects on top
 * of it. Each timing is checked by running the engine just short of the expected moment and then
 * just past it.
 */
using System.Linq;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>The splash scene: flags seeded, the sound and ads controllers kept, level 1 loaded.</summary>
	static SoundController Launch()
	{
		SoundController sound = Sound();
		Add<AdsController>("AdsController");
		Add<SplashManager>("SplashManager");
		// One frame lets the splash manager seed the flags and load level 1.
		Engine.Frame();
		return sound;
	}

	static Cake_MainmenuManager Menu()
	{
		// Wire fills the menu's engine fields, such as the play button object, before the frame
		// that starts its scripts.
		Cake_MainmenuManager menu = Wire(Add<Cake_MainmenuManager>("MainmenuManager"));
		Engine.Frame();
		return menu;
	}

	/// <summary>The settings menu, its four buttons stacked at the setting button.</summary>
	static SettingButtonsScript2 Settings()
	{
		SettingButtonsScript2 settings = Wire(Add<SettingButtonsScript2>("Settings"));
		// The setting button gets a Button so the test can read its interactable flag during the
		// slide. The music button gets an Image whose sprite name shows the music state.
		settings.settingBtn.AddComponent<Button>();
		settings.musicBtn.AddComponent<Image>();
		// These two names are what the icon's sprite name is compared against in the music test.
		settings.musicOnLocation = "MusicOn";
		settings.musicOffLocation = "MusicOff";
		// All four start at (-6, 300, 0), the closed position that the slide-back assertions
		// expect them to return to.
		foreach (GameObject b in new[] { settings.settingBtn, settings.homeBtn, settings.musicBtn, settings.rateBtn })
			b.transform.localPosition = new Vector3(-6, 300, 0);
		Engine.Frame();
		return settings;
	}

	[Fact]
	public void PlayPulsesThenFadesAndLoadsTheSelection()
	{
		SoundController sound = Launch();
		Fade fade = Add<Fade>("Fade");
		Image image = fade.gameObject.AddComponent<Image>();
		Cake_MainmenuManager menu = Menu();
		Transform play = menu.playBtnGO.transform;
		// Launch alone leaves the background music on and the main menu music off.
		Assert.True(sound._bgMusic.isPlaying && !sound._mainmenuMusic.isPlaying);
		// The play button's pulse: the scale is still 1 at 1.9 s and above 1.1 by 2.1 s, so the
		// pulse starts between the two.
		Engine.Run(1.9f);
		Assert.Equal(1f, play.localScale.x);
		Engine.Run(0.2f);
		Assert.True(play.localScale.x > 1.1f);
		Engine.Run(0.9f);

		// After the tap, the fade image is visible by 1.6 s and the pulse has stopped at scale
		// one. The scene loads between 2.4 s and 2.6 s, and the Flurry session ends at the same
		// moment.
		menu.PlayButtonMethod();
		Assert.True(sound._BtnButtonTap.isPlaying);
		Engine.Run(1.6f);
		Assert.True(image.enabled && image.canvasRenderer.GetAlpha() > 0.5f);
		Assert.Equal(Vector3.one, play.localScale);
		Engine.Run(0.8f);
		Assert.Equal(Vector3.one, play.localScale);
		Assert.Equal(0, FlurryAgent.Instance.sessionsEnded);
		Engine.Run(0.2f);
		Assert.Equal("Cake_SelectionScreen", Application.loadedLevelName);
		Assert.Equal(1, FlurryAgent.Instance.sessionsEnded);
		// The background music keeps playing across the load.
		Assert.True(sound._bgMusic.isPlaying);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MenuLinksOpenTheirPages()
	{
		Launch();
		Cake_MainmenuManager menu = Menu();
		menu.RateUsButtonMethod();
		// Rate opens its URL between 0.9 s and 1.1 s after the tap, not at once.
		Engine.Run(0.9f);
		Assert.Empty(Application.openedURLs);
		Engine.Run(0.2f);
		Assert.Equal(new[] { MyConstants.RATE_URL }, Application.openedURLs);
		// More games opens within 1.1 s and privacy policy opens at once, giving three URLs in
		// call order.
		menu.MoreGamesButtonMethod();
		Engine.Run(1.1f);
		menu.PrivacyPolicy();
		Assert.Equal(3, Application.openedURLs.Count);
		Assert.Contains("/developer?id=", Application.openedURLs[1]);
		Assert.EndsWith("/privacy.html", Application.openedURLs[2]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MenuPollsChartboostUntilShownAndTheTestButtonsReachTheAds()
	{
		// One AdMob interstitial load is filled, so the Admob test button has an ad to show.
		InterstitialAd.FillNextLoad();
		Launch();
		Cake_MainmenuManager menu = Menu();
		// While Chartboost has nothing cached, the menu keeps asking for a cache: three requests
		// in 2.5 s.
		Engine.Run(2.5f);
		Assert.Equal(3, Chartboost.caches);
		// Once cached, the ad is shown within a second. The count still at 3 after three more
		// seconds shows that the polling stopped.
		Chartboost.MakeCached();
		Engine.Run(1f);
		Assert.Equal(1, Chartboost.shows);
		Engine.Run(3f);
		Assert.Equal(3, Chartboost.caches);

		// Each Unity button needs a placement made ready first: the default one for the simple
		// button, rewardedVideo for the rewarded one.
		Advertisement.MakeReady(ShowResult.Finished);
		menu.UnitySimple();
		Advertisement.MakeReady(ShowResult.Finished, "rewardedVideo");
		menu.UnityRewarded();
		Assert.Equal(new[] { "", "rewardedVideo" }, Advertisement.shown);
		menu.Admob();
		Assert.Equal(1, InterstitialAd.shows);
		// The Chartboost button adds one more cache request, making four.
		menu.Chartboost();
		Engine.Run(0.5f);
		Assert.Equal(4, Chartboost.caches);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnUnlockedLevelLoadsAndALockedOneDoesNot()
	{
		InterstitialAd.FillNextLoad();
		Launch();
		MainCamera();
		// Launch seeded the cup cake 0, so the cup cake at x -3 is locked; it seeded the simple
		// cake 1, so the simple cake at x 3 is unlocked.
		Cake_LevelManager cup = Level(MyConstants.CUP_CAKE, "CupCake_Scene", -3);
		Cake_LevelManager cake = Level(MyConstants.SIMPLE_CAKE, "Cake_Scene", 3);
		Engine.Frame();
		Assert.True(cup.lockImage.activeSelf && !cup.currentImage.activeSelf);
		Assert.True(cake.currentImage.activeSelf && !cake.lockImage.activeSelf);

		// A press and release on the locked level loads nothing and shows no ad.
		Press(cup.gameObject);
		Release();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, InterstitialAd.shows);
		// On the unlocked level the press alone, with no release, loads its scene and shows the
		// interstitial.
		Press(cake.gameObject);
		Assert.Equal("Cake_Scene", Application.loadedLevelName);
		Assert.Equal(1, InterstitialAd.shows);
		Assert.Empty(Engine.Errors);
	}

	static Cake_LevelManager Level(string pref, string scene, float x)
	{
		// The object is named after the flag key, which strPref also holds. The size 2 box is what
		// the pointer press hits.
		Cake_LevelManager level = Wire(Add<Cake_LevelManager>(pref));
		level.strPref = pref;
		level.levelName = scene;
		Box(level.gameObject, new Vector3(x, 0, 0), 2f);
		return level;
	}

	[Fact]
	public void TheSettingsMenuSlidesOutAndBack()
	{
		SoundController sound = Launch();
		SettingButtonsScript2 settings = Settings();
		Button button = settings.settingBtn.GetComponent<Button>();
		// The first click disables the button and starts the slide. At 0.1 s home sits between y
		// 231 and 299, still moving, and the tap sound has not played yet.
		settings.settingBtnClick();
		Assert.False(button.interactable);
		Engine.Run(0.1f);
		Assert.InRange(settings.homeBtn.transform.localPosition.y, 231f, 299f);
		Assert.False(button.interactable || sound._BtnButtonTap.isPlaying);
		// By 0.3 s home has moved 70 down to (-6, 230), music 60 right and 60 down to (54, 240),
		// and rate 70 right to (64, 300). The button is usable again, the tap plays and the tweens
		// are gone.
		Engine.Run(0.2f);
		Assert.Equal(new Vector3(-6, 230, 0), settings.homeBtn.transform.localPosition);
		Assert.Equal(new Vector3(54, 240, 0), settings.musicBtn.transform.localPosition);
		Assert.Equal(new Vector3(64, 300, 0), settings.rateBtn.transform.localPosition);
		Assert.True(button.interactable && sound._BtnButtonTap.isPlaying);
		Assert.All(new[] { settings.homeBtn, settings.musicBtn, settings.rateBtn }, b => Assert.Null(b.GetComponent<TweenPosition>()));

		// A second click slides all three back to the start within 0.3 s.
		settings.settingBtnClick();
		Engine.Run(0.3f);
		foreach (GameObject b in new[] { settings.homeBtn, settings.musicBtn, settings.rateBtn })
			Assert.Equal(new Vector3(-6, 300, 0), b.transform.localPosition);
		Assert.True(button.interactable);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheMusicButtonTogglesTheStoredFlagAndTheMusic()
	{
		SoundController sound = Launch();
		SettingButtonsScript2 settings = Settings();
		Image icon = settings.musicBtn.GetComponent<Image>();
		// Launch stored music as on, so the icon starts on.
		Assert.Equal("MusicOn", icon.sprite.name);
		sound.PlayMainmenuMusic();

		// Turning music off stops both tracks and stores 0 for the sound flag.
		settings.MusicBtnClick();
		Assert.Equal("MusicOff", icon.sprite.name);
		Assert.False(sound._bgMusic.isPlaying || sound._mainmenuMusic.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt(MyConstants.KEY_SOUND));
		// A settings menu of the next scene starts with the icon off.
		Assert.Equal("MusicOff", Settings().musicBtn.GetComponent<Image>().sprite.name);

		settings.MusicBtnClick();
		Assert.Equal("MusicOn", icon.sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt(MyConstants.KEY_SOUND));
		Assert.True(sound._bgMusic.isPlaying);

		// In a scene with no SoundController the button still turns the music off and on.
		Object.Destroy(sound.gameObject);
		// A frame lets the destroy take effect before the new settings menu is built.
		Engine.Frame();
		settings = Settings();
		settings.MusicBtnClick();
		// With no sound controller, two clicks still go off and back on without errors.
		settings.MusicBtnClick();
		Assert.Equal("MusicOn", settings.musicBtn.GetComponent<Image>().sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt(MyConstants.KEY_SOUND));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HomeLoadsItsSceneAndRateOpensTheStore()
	{
		SoundController sound = Launch();
		SettingButtonsScript2 settings = Settings();
		// Rate here opens the URL at once, unlike the main menu's delayed button.
		settings.RateButtonClick();
		Assert.Equal(new[] { MyConstants.RATE_URL }, Application.openedURLs);
		Assert.True(sound._BtnButtonTap.isPlaying);
		// Home loads the scene named by its argument, seen after a frame.
		settings.HomeButtonClick("Cake_MainMenu");
		Engine.Frame();
		Assert.Equal("Cake_MainMenu", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SoundSwitchesFollowTheStoredFlagsAndOutliveALevelLoad()
	{
		// Built without the splash manager, so no flags are seeded and each of the first three
		// play calls is silent.
		SoundController sound = Sound();
		AdsController ads = Add<AdsController>("AdsController");
		sound.PlayBgMusic();
		sound.PlayMainmenuMusic();
		sound.PlayButtonTapSound();
		Assert.False(sound._bgMusic.isPlaying || sound._mainmenuMusic.isPlaying || sound._BtnButtonTap.isPlaying);

		// EnableBgMusic starts the background track. The main menu track and the background track
		// then replace each other.
		sound.EnableBgMusic();
		Assert.True(sound._bgMusic.isPlaying);
		sound.PlayMainmenuMusic();
		Assert.True(sound._mainmenuMusic.isPlaying && !sound._bgMusic.isPlaying);
		sound.PlayBgMusic();
		Assert.True(sound._bgMusic.isPlaying && !sound._mainmenuMusic.isPlaying);
		// Disabling stores 0, and a later play call stays silent.
		sound.DisableBgMusic();
		sound.PlayBgMusic();
		Assert.False(sound._bgMusic.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt(MyConstants.KEY_SOUND));

		sound.EnableSFXsound();
		sound.PlayButtonTapSound();
		Assert.True(sound._BtnButtonTap.isPlaying);
		// Three calls of each effect give one play apiece, so a repeat call does not play it
		// again.
		for (int i = 0; i < 3; i++)
		{
			sound.PlayCollanderSound();
			sound.PlayManualMixerSound();
		}
		Assert.Equal(1, sound._collanderSound.plays);
		Assert.Equal(1, sound._manualMixerSound.plays);
		sound.DisableSFXsound();
		sound.PlayDoneEffectSound();
		Assert.False(sound._doneEffect.isPlaying);

		sound.EnableBgMusic();
		// A plain object named like the menu manager is gone after the load, while the sound and
		// ads controllers and the background source survive it.
		GameObject menu = new GameObject("MainmenuManager");
		Application.LoadLevel("Cake_SelectionScreen");
		Engine.Frame();
		Assert.True(menu == null && sound && ads && sound._bgMusic);
		Assert.True(sound._bgMusic.isPlaying);

		// A scene loaded again brings its own controllers; only the first ones are kept.
		SoundController copy = Sound();
		AdsController adsCopy = Add<AdsController>("AdsController");
		// After a frame the new copies are destroyed and the first instances remain.
		Engine.Frame();
		Assert.True(copy == null && adsCopy == null && sound && ads);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ARewardedVideoUnlocksALockedBrush()
	{
		// videoResult is static, so it is cleared before this test.
		AdsController.videoResult = "";
		InterstitialAd.FillNextLoad();
		SoundController sound = Launch();
		MainCamera();
		Cake_SidebarMaskBrush item = Wire(Add<Cake_SidebarMaskBrush>("MaskBrush1"));
		Image image = item.gameObject.AddComponent<Image>();
		item.keyToCheck = "CakeMaskBrush1";
		item._maskCursor = Add<MaskCursor>("MaskCursor");
		// The moveable brush stays hidden until the item is selected. Brush1 is the mask that
		// selecting index 1 should show.
		item.moveableMaskBrush.SetActive(false);
		item._cakeMoveableMaskBrush = item.moveableMaskBrush.AddComponent<Cake_MoveableMaskBrush>();
		GameObject brush = new GameObject("Brush1");
		item._cakeMoveableMaskBrush.maskBrush = new[] { new GameObject("Brush0"), brush };
		brush.SetActive(false);
		Engine.Frame();

		// No video ready, then a skipped one: it stays locked.
		Unlock(item, null);
		// With no placement ready, the attempt reports VideoFailed.
		Assert.Equal("VideoFailed", AdsController.videoResult);
		Unlock(item, ShowResult.Skipped);
		Assert.True(item.videoIcon.activeSelf && !item.moveableMaskBrush.activeSelf);
		Assert.False(MyUtils.GetBool(item.keyToCheck));

		// A finished video unlocks the item and stores its flag. The two rewardedVideo entries are
		// the skipped show and this one; the failed attempt showed nothing.
		Unlock(item, ShowResult.Finished);
		Assert.Equal(new[] { "rewardedVideo", "rewardedVideo" }, Advertisement.shown);
		Assert.False(item.videoIcon.activeSelf);
		Assert.True(MyUtils.GetBool(item.keyToCheck));

		// Selecting the unlocked item shows the brush, hides the camera rotation and the item's
		// image, sets the cursor to mask 1 and plays the select sound. The mask itself shows
		// within 0.6 s.
		item.ObjectPointerDown(1);
		Assert.True(item.moveableMaskBrush.activeSelf && !item.cakeCameraRotate.activeSelf && !image.enabled);
		Assert.True(item._maskCursor.canMask && item._maskCursor.maskNo == 1 && sound._sideBarItemSelectSound.isPlaying);
		Engine.Run(0.6f);
		Assert.True(brush.activeSelf);
		item.ObjectPointerUp();
		Assert.True(image.enabled && item.cakeCameraRotate.activeSelf && !item._maskCursor.canMask);

		// ShowAd with no video ready falls back to AdMob.
		Object.FindObjectOfType<AdsController>().ShowAd();
		Assert.Equal("Ad is not available", AdsController.videoResult);
		Assert.Equal(1, InterstitialAd.shows);

		// With only the default video ready, a rewarded ask fails at once and shows nothing.
		Advertisement.MakeReady(ShowResult.Finished);
		Object.FindObjectOfType<AdsController>().SHOW_REWARDED_UNITY();
		Assert.Equal("VideoFailed", AdsController.videoResult);
		// The count stays at the two earlier rewarded shows.
		Assert.Equal(2, Advertisement.shown.Count);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Press and release the locked item with that video ready; 0.98 s later it is still locked.</summary>
	static void Unlock(Cake_SidebarMaskBrush item, ShowResult? video)
	{
		// A null video makes no placement ready.
		if (video.HasValue) Advertisement.MakeReady(video.Value, "rewardedVideo");
		item.ObjectPointerDown(1);
		item.ObjectPointerUp();
		// Any unlock must land between 0.98 s and 1.02 s after the release.
		Engine.Run(0.98f);
		Assert.True(item.videoIcon.activeSelf && !MyUtils.GetBool(item.keyToCheck));
		Engine.Run(0.04f);
	}

	[Fact]
	public void AdMobShowsWhenLoadedElseChartboost()
	{
		InterstitialAd.FillNextLoad();
		AdsController ads = Add<AdsController>("AdsController");
		Engine.Frame();
		// The filled ad shows and a new load is requested, hence two loads.
		ads.SHOW_ADMOB_INTERSTITIAL();
		Assert.Equal((1, 2), (InterstitialAd.shows, InterstitialAd.loads));

		// Nothing is loaded now, so Chartboost is asked to cache instead, and it shows only once
		// MakeCached reports it cached.
		ads.SHOW_ADMOB_INTERSTITIAL();
		Assert.Equal(1, InterstitialAd.shows);
		Assert.Equal((1, 0), (Chartboost.caches, Chartboost.shows));
		Chartboost.MakeCached();
		ads.SHOW_ADMOB_INTERSTITIAL();
		Assert.Equal(1, Chartboost.shows);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FlurryIsSentOnlyOnAndroidAndIOS()
	{
		FlurryAgent flurry = FlurryAgent.Instance;
		// On the engine's starting platform the event and one session are recorded.
		FlurryAnalyticsCheck.StartFlurry("Cake_SelectionScreen");
		Assert.Equal(new[] { "Cake_SelectionScreen" }, flurry.events);
		Assert.True(flurry.sessionsStarted == 1 && !flurry.reportLocation);
		FlurryAnalyticsCheck.EndSessionFlurry();
		// On iPhone a second session starts and ends.
		Engine.SetPlatform(RuntimePlatform.IPhonePlayer);
		FlurryAnalyticsCheck.StartFlurry("GameplayTime");
		FlurryAnalyticsCheck.EndSessionFlurry();
		Assert.Equal((2, 2), (flurry.sessionsStarted, flurry.sessionsEnded));

		// On Windows nothing is sent: sessions and events stay at two.
		Engine.SetPlatform(RuntimePlatform.WindowsPlayer);
		FlurryAnalyticsCheck.StartFlurry("GameplayTime");
		FlurryAnalyticsCheck.EndSessionFlurry();
		Assert.Equal((2, 2), (flurry.sessionsStarted, flurry.sessionsEnded));
		Assert.Equal(2, flurry.events.Count);
	}
}

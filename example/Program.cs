// Does Unity's part of starting the game: the splash scene with the objects that live across
// levels, then the menu (build index 1) when the game loads it. PlayerPrefs are kept in a file
// beside the program, so a second run is a later launch.
using System;
using System.IO;
using System.Reflection;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

static class Program
{
	static void Main()
	{
		Engine.Reset();
		Engine.SetPrefsFile(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));

		new GameObject("SplashManager").AddComponent<SplashManager>();
		SoundController sound = new GameObject("SoundController").AddComponent<SoundController>();
		foreach (FieldInfo field in typeof(SoundController).GetFields())
		{
			GameObject source = new GameObject(field.Name);
			source.transform.parent = sound.transform;
			field.SetValue(sound, source.AddComponent<AudioSource>());
		}
		new GameObject("AdsController").AddComponent<AdsController>();

		while (Application.loadedLevel != 1) Engine.Frame();

		Cake_MainmenuManager menu = new GameObject("MainmenuManager").AddComponent<Cake_MainmenuManager>();
		menu.playBtnGO = new GameObject("PlayButton");
		menu.moreGameBtnGO = new GameObject("MoreGamesButton");
		menu.rateUsBtnGO = new GameObject("RateUsButton");
		GameObject fade = new GameObject("Fade");
		fade.AddComponent<Image>();
		fade.AddComponent<Fade>();
		Engine.Run(3f);

		Console.WriteLine("Level loaded: " + Application.loadedLevel);
		Console.WriteLine("Unlocked: SimpleCake=" + PlayerPrefs.GetInt(MyConstants.SIMPLE_CAKE) + " CupCake=" + PlayerPrefs.GetInt(MyConstants.CUP_CAKE) + " PanCake=" + PlayerPrefs.GetInt(MyConstants.PAN_CAKE));
		Console.WriteLine("Music: background " + (sound._bgMusic.isPlaying ? "playing" : "stopped") + ", menu " + (sound._mainmenuMusic.isPlaying ? "playing" : "stopped"));
		Console.WriteLine("Unity Ads initialized with " + Advertisement.gameId + "; AdMob interstitial loads: " + InterstitialAd.loads + "; Chartboost caches asked: " + Chartboost.caches);
		Console.WriteLine("Flurry sessions: " + FlurryAgent.Instance.sessionsStarted + ", events: " + string.Join(", ", FlurryAgent.Instance.events));
	}
}

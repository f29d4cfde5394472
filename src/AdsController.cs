/*
 * Puts two ad networks behind one object that survives scene loads: Unity Ads videos, with an
 * AdMob interstitial used when no plain video is ready. Start loads the first interstitial and
 * initializes Unity Ads, and Awake keeps only one instance alive. Video outcomes arrive later
 * through HandleShowResult, which writes them into the static videoResult string, so callers that
 * want a result must read it after some delay. The public SHOW_* methods are the entry points that
 * buttons and other scripts call.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class AdsController : MonoBehaviour
{

	/// <summary>
	/// Static, so it belongs to the class and not to one instance; RequestInterstitial replaces it
	/// and ShowInterstitial reads it.
	/// </summary>
	private static InterstitialAd interstitial;

    private string gameID = "YOUR_UNITY_ADS_GAME_ID";

    /// <summary>
    /// Holds "Shown", "Skipped", "VideoFailed" or "Ad is not available". This class never clears
    /// it, so it keeps the last outcome until a new one is written.
    /// </summary>
    public static string videoResult = String.Empty;

    // Use this for initialization
    void Start()
    {
			// The interstitial starts loading before Unity Ads is initialized, so it can already
			// be loaded when ShowAd falls back to it.
			RequestInterstitial ();
			Advertisement.Initialize(gameID, false);
    }

    // Update is called once per frame
    void Update()
    {

    }

	/// <summary>
	/// The first AdsController to wake up; Awake compares against it to drop later copies.
	/// </summary>
	private static AdsController instance;

	void Awake () {
		// As with the SoundController, a scene loaded again keeps only the first AdsController.
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

    public void ShowAd(string zone = "")
    {
        // When no plain video is ready, the AdMob interstitial is shown instead, and its outcome
        // is never written to videoResult.
        if (Advertisement.IsReady())
        {
			FlurryAnalyticsCheck.StartFlurry ("NormalVideo");
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(string.Empty, options);
        }
        else
        {
            videoResult = "Ad is not available";
            SHOW_ADMOB_INTERSTITIAL();
        }
    }

	public void RequestInterstitial()
	{
		print ("ReqAdmob");
		string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

		// Create an interstitial, releasing the native one it replaces.
		if (interstitial != null) {
			interstitial.Destroy ();
		}
		interstitial = new InterstitialAd (adUnitId);

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();

		// Load the interstitial with the request.
		interstitial.LoadAd (request);
	}

	public void ShowInterstitial()
	{
		if (interstitial.IsLoaded()) 
		{
			print ("devtest123");
			interstitial.Show ();
			// A new interstitial starts loading right after Show, so a later call can find one
			// ready.
			RequestInterstitial ();
		} 
		else
		{
			print ("devtest");

			// No interstitial is loaded, so the request goes to AlternateAdCall with "AdFail".
			AlternateAdCall.CallInterstitialAd ("AdFail");
		}
	}


    public void SHOW_UNITY()
    {
        ShowAd();
    }
    public void SHOW_ADMOB_INTERSTITIAL()
    {
        ShowInterstitial();
    }
    public void SHOW_REWARDED_UNITY()
    {
        ShowRewardedAd();
    }

    public void TestUnityInitialize()
    {
        // The second argument is Unity Ads test mode: true here, false in RealUnityInitialize and
        // Start.
        Advertisement.Initialize(gameID, true);
    }

    public void RealUnityInitialize()
    {
        Advertisement.Initialize(gameID, false);
    }

    private void ShowRewardedAd()
    {
        // Rewarded videos use the "rewardedVideo" placement and, unlike ShowAd, have no fallback:
        // if none is ready, the result is simply "VideoFailed".
        if (Advertisement.IsReady("rewardedVideo"))
        {
			FlurryAnalyticsCheck.StartFlurry ("RewardedVideo");
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            videoResult = "VideoFailed";
        }
    }

    /// <summary>
    /// Unity Ads calls this when a shown video ends. It turns the result into the string that
    /// polling callers such as CupCake_ToppingSelection compare against.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {

        switch (result)
        {
            case ShowResult.Finished:                            
                Debug.Log("The ad was successfully shown.");
                videoResult = "Shown";
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                videoResult = "Skipped";
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                videoResult = "VideoFailed";
                break;
        }
    }
}

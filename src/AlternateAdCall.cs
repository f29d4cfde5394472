using UnityEngine;

public class AlternateAdCall : MonoBehaviour {

	/// <summary>
	/// The fallback when AdMob has no interstitial: shows Chartboost's when one is cached, and
	/// otherwise asks Chartboost to cache one for the next call.
	/// </summary>
	public static void CallInterstitialAd (string reason) {
		print ("AlternateAdCall " + reason);
		if (ChartboostSDK.Chartboost.hasInterstitial (ChartboostSDK.CBLocation.Default)) {
			ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
		} else {
			ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
		}
	}
}

/*
 * Shared string keys for PlayerPrefs and the store rating URL that the main menu's RateUs opens.
 * The fields are static readonly, so they are read at run time and not compiled into callers.
 */
using UnityEngine;

public class MyConstants {

	public MyConstants () {}

	public static readonly string KEY_SOUND = "keysound";
	public static readonly string SFX_KEY_SOUND = "SfxKeySound";

	public static readonly string KEY_IS_APP_LAUNCHED_FIRST_TIME = "isapplaunchedfirsttime";

	public static readonly string KEY_NO_ADS = "NoAds";

	public static readonly string SIMPLE_CAKE = "SimpleCake";
	public static readonly string CUP_CAKE = "CupCake";
	public static readonly string PAN_CAKE = "PanCake";

	public static readonly string RATE_CLICKED = "RateClicked";

	public static readonly string RATE_URL = "https://play.google.com/store/apps/details?id=com.example.cake.maker";

}

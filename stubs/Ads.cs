// Stand-ins for the ad SDKs (Unity Ads, AdMob, Chartboost): ad services are not rebuilt. Each
// records what the game asks of it. No ad is ever ready, loaded or cached unless a test's own call
// (MakeReady, FillNextLoad, MakeCached) makes it so; nothing in the game or the example does.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static readonly Dictionary<string, ShowResult> ready = new Dictionary<string, ShowResult>();

		public static string gameId { get; private set; }
		/// <summary>The placements shown, in order.</summary>
		public static readonly List<string> shown = new List<string>();

		public static void Initialize(string gameId, bool testMode)
		{
			Advertisement.gameId = gameId;
		}

		/// <summary>Whether a video of the default placement is ready.</summary>
		public static bool IsReady() { return IsReady(string.Empty); }

		public static bool IsReady(string placementId) { return ready.ContainsKey(placementId); }

		/// <summary>
		/// A test's own call: one video of that placement (the default one when none is named) is
		/// ready, and Show will report this result.
		/// </summary>
		public static void MakeReady(ShowResult result, string placementId = "") { ready[placementId] = result; }

		public static void Show(string placementId, ShowOptions options)
		{
			shown.Add(placementId);
			ShowResult result = ready.TryGetValue(placementId, out ShowResult r) ? r : ShowResult.Failed;
			ready.Remove(placementId);
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}

		internal static void Reset()
		{
			ready.Clear();
			gameId = null;
			shown.Clear();
		}
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd
	{
		static bool fillNext;
		bool loaded;

		/// <summary>How many loads were asked for, and how many interstitials shown.</summary>
		public static int loads, shows;

		public InterstitialAd(string adUnitId) { }

		/// <summary>A test's own call: the next load succeeds.</summary>
		public static void FillNextLoad() { fillNext = true; }

		public void LoadAd(AdRequest request)
		{
			loads++;
			loaded = fillNext;
			fillNext = false;
		}

		public bool IsLoaded() { return loaded; }

		/// <summary>Releases the ad; it can no longer be shown.</summary>
		public void Destroy() { loaded = false; }

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			shows++;
		}

		internal static void Reset() { fillNext = false; loads = shows = 0; }
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		static bool cached;

		/// <summary>How many caches were asked for, and how many interstitials shown.</summary>
		public static int caches, shows;

		/// <summary>A test's own call: an interstitial is cached.</summary>
		public static void MakeCached() { cached = true; }

		public static bool hasInterstitial(CBLocation location) { return cached; }
		public static void cacheInterstitial(CBLocation location) { caches++; }

		public static void showInterstitial(CBLocation location)
		{
			if (!cached) return;
			cached = false;
			shows++;
		}

		internal static void Reset() { cached = false; caches = shows = 0; }
	}
}

// Stand-ins for the ad services the game calls (MoPub interstitials and banner, Heyzap reward videos):
// no network and no ads, only the answers the game's scripts wait for.
using System.Collections.Generic;

public static class MoPubAds
{
	public static string _interstitialOnGP = "interstitialOnGP";
	static HashSet<string> loaded = new HashSet<string>();
	/// <summary>How many interstitials were shown, and whether the banner is hidden.</summary>
	public static int shown;
	public static bool bannerHidden;

	public static void loadAd(string adUnitId) => loaded.Add(adUnitId);

	// Only a loaded ad shows; once shown it must be loaded again.
	public static void showAd(string adUnitId)
	{
		if (loaded.Remove(adUnitId))
			shown++;
	}

	public static void hideBanner() => bannerHidden = true;
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void Start(string publisherId, int options) { }
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);
		static bool fetched;
		static AdDisplayListener listener;

		public static void Fetch() => fetched = true;
		public static bool IsAvailable() => fetched;
		public static void SetDisplayListener(AdDisplayListener l) => listener = l;

		// Plays the fetched video to its end; another must be fetched before the next.
		public static void Show()
		{
			if (!fetched)
				return;
			fetched = false;
			listener?.Invoke("incentivized_result_complete", "");
		}
	}
}

// Stand-in for the AdMob ad service: shows nothing, says what it would show.
using UnityEngine;

public enum AdMobAdPlacement { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

public static class AdMob
{
	/// <summary>Where the banner stands, or null while there is none.</summary>
	public static AdMobAdPlacement? banner;

	public static void createBanner(AdMobAdPlacement placement)
	{
		banner = placement;
		Debug.Log("AdMob: banner at " + placement);
	}

	public static void destroyBanner()
	{
		if (banner != null) Debug.Log("AdMob: banner removed");
		banner = null;
	}

	public static void showInterstitial() { Debug.Log("AdMob: interstitial"); }
}

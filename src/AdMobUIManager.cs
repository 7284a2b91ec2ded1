/// <summary>
/// Places the banner and shows interstitials through the ad service while ads are on.
/// </summary>
public class AdMobUIManager {

	public AdMobAdPlacement placement;

	private static AdMobUIManager instance;

	public static AdMobUIManager sharedInstace () {
		if(instance == null){
			instance = new AdMobUIManager();
		}
		return instance;
	}

	public void createBanner () {
		if(PublishManager.showAds()){
			AdMob.createBanner(placement);
		}
	}

	public void hideBanner () {
		AdMob.destroyBanner();
	}

	public void showInterstital () {
		if(PublishManager.showAds()){
			AdMob.showInterstitial();
		}
	}

	public void onBuyNoAds () {
		hideBanner();
	}
}

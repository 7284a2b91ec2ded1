/// <summary>
/// Ads show until the no-ads item has been bought.
/// </summary>
public class PublishManager {

	public static bool showAds () {
		return Unibiller.GetPurchaseCount(Unibiller.AllPurchasableItems[UnibillController.IAP_NO_ADS]) == 0;
	}
}

/*
 * Store buttons for currency and gas bundles, each starting a Unibiller purchase of one fixed item
 * from UnibillController.
 */
using UnityEngine;

public class MoneyPurchase : MonoBehaviour {

	/// <summary>
	/// Each handler passes the purchasable item itself, looked up by its UnibillController index,
	/// instead of its Id.
	/// </summary>
	public void onButton5000Clicked () {
		Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[UnibillController.IAP_5000]);
	}

	public void onButton12000Clicked () {
		Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[UnibillController.IAP_12000]);
	}

	public void onButton25000Clicked () {
		Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[UnibillController.IAP_25000]);
	}

	public void onButton65000Clicked () {
		Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[UnibillController.IAP_65000]);
	}

	public void onButton140000Clicked () {
		Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[UnibillController.IAP_140000]);
	}

	public void onButtonGasClicked () {
		Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[UnibillController.IAP_GAS]);
	}
}

using UnityEngine;

public class InAppManager : MonoBehaviour
{
    void Awake()
    {
    }

    void Start()
    {
    }

    /// <summary>
    /// These values must match the prefab names that aircraftPurchased expects.
    /// </summary>
    public static string PREFAB_NAME_A320 = "A320";
    public static string PREFAB_NAME_ANTONOV12 = "Antonov-12";
    public static string PREFAB_NAME_ANTONOV24 = "Antonov-24";
    public static string PREFAB_NAME_ANTONOV_MILITAR = "Antonov-Militar";
    public static string PREFAB_NAME_BAE_147 = "BAE 147";
    public static string PREFAB_NAME_BEECH_MUSKETEER = "Beech Musketeer";
    public static string PREFAB_NAME_BOEING_747 = "Boeing 747-400";
    public static string PREFAB_NAME_BOEING_707 = "Boeing707";
    public static string PREFAB_NAME_BOEING_757 = "Boeing757";
    public static string PREFAB_NAME_CESSNA172 = "Cessna172";
    public static string PREFAB_NAME_F18 = "F-18";
    public static string PREFAB_NAME_F22 = "F-22";
    public static string PREFAB_NAME_F86 = "F-86 Saber";

    public static string PREFAB_NAME_LEARJET60XR = "Learjet60xr";
    public static string PREFAB_NAME_MIG29 = "Mig29";
    public static string PREFAB_NAME_SU35 = "SU-35";

    /// <summary>
    /// Maps a purchased store id to its unlock by comparing it with the Id at each fixed inventory
    /// index. Every index used here must exist in the Unibill inventory, or the lookup throws.
    /// </summary>
    public static void finished(string itemId)
    {
		Debug.Log("Item " + itemId + " puchased");
		if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_NO_ADS].Id) {
		
			AdMobUIManager.sharedInstace().onBuyNoAds();
		
			// After a no-ads purchase, shows the owned marker on the remove-ads button.
			UISprite guiTexture = MainMenuController.sharedInstance().buttonButtonRemoveADs.transform.FindChild(MainMenuController.OWN_AIRCRAFT).GetComponent<UISprite>();
			guiTexture.enabled = true;
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_CEZNA].Id) {
            MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_CESSNA172);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_BEACH_B].Id) {
            MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_BEECH_MUSKETEER);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_LEEJET_60].Id) {
            MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_LEARJET60XR);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_BOING_757].Id) {
            MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_BOEING_757);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_BOING707].Id) {
            MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_BOEING_707);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_B747].Id) {
            MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_BOEING_747);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_ARBUS_320].Id) {
            MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_A320);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_AV_24].Id) {
            MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_ANTONOV24);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_AV_12].Id) {
            MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_ANTONOV12);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_AERO_147].Id) {
            MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_BAE_147);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_RS_35].Id) {
            MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_SU35);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_MG_29].Id) {
            MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_MIG29);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_FIGHTER_22].Id) {
            MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_F22);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_FIGHTER_18].Id) {
            MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_F18);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_FIGHTER_86].Id) {
            MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_F86);
		}else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_AV_GUN].Id) {
            MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_ANTONOV_MILITAR);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_PCK_SMALL].Id) {
            MainMenuController.sharedInstance().aircraftPackPurchased("Small");
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_PCK_COMERCIAL].Id) {
            MainMenuController.sharedInstance().aircraftPackPurchased("Comercial");
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_PCK_CARGO].Id) {
            MainMenuController.sharedInstance().aircraftPackPurchased("Cargo");
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_PCK_ARMY].Id) {
            MainMenuController.sharedInstance().aircraftPackPurchased("Jet");
		} else {
            MainMenuController.sharedInstance().updateLabelAvailableMoneyAndGas();
		}
    }

    /// <summary>
    /// Called for both cancellations and failures, and does nothing.
    /// </summary>
    public static void failed(string itemId)
    {
    }


}

/*
 * Routes completed purchases to whichever menu is open. finished compares the item id, in order,
 * against Unibiller.AllPurchasableItems entries at UnibillController's fixed indices, and the
 * first match decides the action. No-ads switches ads off and updates the remove-ads button,
 * single aircraft send a prefab name, packs send a pack label, and anything else refreshes the
 * money and gas display. Menus are reached through openMenu and SendMessage, which with its
 * default options reports an error if the receiving menu lacks the named method.
 */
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
    /// Names passed unchanged by aircraftPurchased to the open menu's purchase handler.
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

    public static void finished(string itemId)
    {
		Debug.Log("Item " + itemId + " puchased");
		// Each branch reads the catalog at an index from UnibillController; the items at indices 0
		// to 5 match no branch and reach the final else.
		if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_NO_ADS].Id) {
		
			// Ads are switched off before either menu path runs, so both the grid and the hangar
			// get this step.
			AdMobUIManager.sharedInstace().onBuyNoAds();
		
			// After a no-ads purchase, shows the owned marker on the remove-ads button; the hangar
			// hides that button, as its Start does once no-ads is owned.
			if (openMenu() is MainMenuController1) {
				MainMenuController1.sharedInstace().buttonButtonRemoveADs.SetActive(false);
				// Returning here keeps the grid menu's marker, reached through MainMenuController,
				// from being touched while the hangar is the open menu.
				return;
			}
			MainMenuController.sharedInstance().buttonButtonRemoveADs.transform.FindChild(MainMenuController.OWN_AIRCRAFT).GetComponent<UISprite>().enabled = true;
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_CEZNA].Id) {
            aircraftPurchased(PREFAB_NAME_CESSNA172);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_BEACH_B].Id) {
            aircraftPurchased(PREFAB_NAME_BEECH_MUSKETEER);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_LEEJET_60].Id) {
            aircraftPurchased(PREFAB_NAME_LEARJET60XR);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_BOING_757].Id) {
            aircraftPurchased(PREFAB_NAME_BOEING_757);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_BOING707].Id) {
            aircraftPurchased(PREFAB_NAME_BOEING_707);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_B747].Id) {
            aircraftPurchased(PREFAB_NAME_BOEING_747);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_ARBUS_320].Id) {
            aircraftPurchased(PREFAB_NAME_A320);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_AV_24].Id) {
            aircraftPurchased(PREFAB_NAME_ANTONOV24);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_AV_12].Id) {
            aircraftPurchased(PREFAB_NAME_ANTONOV12);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_AERO_147].Id) {
            aircraftPurchased(PREFAB_NAME_BAE_147);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_RS_35].Id) {
            aircraftPurchased(PREFAB_NAME_SU35);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_MG_29].Id) {
            aircraftPurchased(PREFAB_NAME_MIG29);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_FIGHTER_22].Id) {
            aircraftPurchased(PREFAB_NAME_F22);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_FIGHTER_18].Id) {
            aircraftPurchased(PREFAB_NAME_F18);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_FIGHTER_86].Id) {
            aircraftPurchased(PREFAB_NAME_F86);
		}else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_AV_GUN].Id) {
            aircraftPurchased(PREFAB_NAME_ANTONOV_MILITAR);
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_PCK_SMALL].Id) {
            // Pack labels are fixed strings, and the army pack is sent as "Jet".
            openMenu().SendMessage("aircraftPackPurchased", "Small");
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_PCK_COMERCIAL].Id) {
            openMenu().SendMessage("aircraftPackPurchased", "Comercial");
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_PCK_CARGO].Id) {
            openMenu().SendMessage("aircraftPackPurchased", "Cargo");
		} else if (itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_PCK_ARMY].Id) {
            openMenu().SendMessage("aircraftPackPurchased", "Jet");
		} else {
            // Ids not matched above only ask the menu to refresh its money and gas labels.
            openMenu().SendMessage("updateLabelAvailableMoneyAndGas");
		}
    }

    /// <summary>
    /// Whichever main menu is open: the grid (MainMenuController) or the hangar
    /// (MainMenuController1). A destroyed menu compares equal to null.
    /// </summary>
    public static MonoBehaviour openMenu()
    {
        // The grid menu is preferred whenever it reports an instance.
        if (MainMenuController.sharedInstance() != null) {
            return MainMenuController.sharedInstance();
        }
        return MainMenuController1.sharedInstace();
    }

    /// <summary>
    /// Tells the open menu that an aircraft was bought; the hangar's handler is aircraftPurchased1.
    /// </summary>
    static void aircraftPurchased(string prefabName)
    {
        // The type test picks the handler name, because the two menus name it differently.
        openMenu().SendMessage(openMenu() is MainMenuController ? "aircraftPurchased" : "aircraftPurchased1", prefabName);
    }

    /// <summary>
    /// Receives both cancelled and failed purchases from UnibillController; its body is empty, so
    /// neither changes any state.
    /// </summary>
    public static void failed(string itemId)
    {
    }


}

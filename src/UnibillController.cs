/*
 * Sets up the Unibill billing service and forwards its events. Start keeps the object across
 * scenes, checks that the inventory resource exists, attaches the handlers and only then calls
 * Unibiller.Initialise. When the biller is ready, the open menu is told to updatePrice; if no menu
 * exists yet, updatePrice is retried every second until one does. Completed purchases go to
 * InAppManager.finished, while cancelled and failed ones go to InAppManager.failed.
 */
using UnityEngine;

public class UnibillController : MonoBehaviour
{
	public static string OWN_SMALL_PACK = "OWN_SMALL_PACK";

	public static string OWN_COMERCIAL_PACK = "OWN_COMERCIAL_PACK";

	public static string OWN_CARGO_PACK = "OWN_CARGO_PACK";

	public static string OWN_ARMY_PACK = "OWN_ARMY_PACK";


	/// <summary>
	/// Positions in Unibiller.AllPurchasableItems; InAppManager.finished matches ids at these
	/// indices, so they must follow the inventory's order.
	/// </summary>
	public static int IAP_5000 = 0;
	public static int IAP_12000 = 1;
	public static int IAP_25000 = 2;
	public static int IAP_65000 = 3;
	public static int IAP_140000 = 4;
	
	public static int IAP_GAS = 5;
	public static int IAP_NO_ADS = 6;
	public static int IAP_CEZNA = 7;
	public static int IAP_BEACH_B = 8;
	public static int IAP_LEEJET_60 = 9;
	public static int IAP_BOING_757 = 10;
	public static int IAP_BOING707 = 11;
	public static int IAP_B747 = 12;
	public static int IAP_ARBUS_320 = 13;
	public static int IAP_AV_24 = 14;
	public static int IAP_AV_12 = 15;
	public static int IAP_AERO_147 = 16;
	public static int IAP_RS_35 = 17;
	public static int IAP_MG_29 = 18;
	public static int IAP_FIGHTER_22 = 19;
	public static int IAP_FIGHTER_18 = 20;
	public static int IAP_FIGHTER_86 = 21;
	public static int IAP_AV_GUN = 22;

	public static int IAP_PCK_SMALL = 23;
	public static int IAP_PCK_COMERCIAL = 24;
	public static int IAP_PCK_ARMY = 25;
	public static int IAP_PCK_CARGO = 26;

	/// <summary>
	/// Set only after a menu has been sent updatePrice, not when the biller itself reports ready.
	/// </summary>
	public static bool isBillerReady = false;
	private static bool isReady;

    void Awake()
    {
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        if (Resources.Load("unibillInventory.json") == null)
        {
            Debug.LogError("You must define your purchasable inventory within the inventory editor!");
            // Without the inventory the object is deactivated and no handlers are attached, so no
            // purchase event is forwarded.
            gameObject.SetActive(false);
        }
        else
        {
			Unibiller.onBillerReady += onBillerReady;
			Unibiller.onTransactionsRestored += onTransactionsRestored;
          	Unibiller.onPurchaseCancelled += onCancelled;
            Unibiller.onPurchaseFailed += onFailed;
            Unibiller.onPurchaseComplete += onPurchased;

            Unibiller.Initialise();
        }
	}

	void onBillerReady(UnibillState state) 
	{
        Debug.Log("onBillerReady:" + state);
		if( InAppManager.openMenu() != null )
		{
			isBillerReady = true;
			InAppManager.openMenu().SendMessage("updatePrice");
		}
		else
		{
			// With no menu open yet, this polls each second; updatePrice cancels the repeat once a
			// menu appears.
			InvokeRepeating( "updatePrice",1.0F, 1.0F );
		}
	}

	void updatePrice()
	{
		if( InAppManager.openMenu() != null )
		{
			isBillerReady = true;
			InAppManager.openMenu().SendMessage("updatePrice");
			CancelInvoke( "updatePrice" );
		}
	}

	void onTransactionsRestored (bool success) 
    {
		Debug.Log("Transactions restored.");
	}

	void onPurchased(PurchasableItem item)
	{
		Debug.Log("Purchase OK: " + item.Id);
		Debug.Log(string.Format("{0} has now been purchased {1} times.", item.name, Unibiller.GetPurchaseCount(item)));

		InAppManager.finished(item.Id);
    }
	
	void onCancelled(PurchasableItem item)
	{
		Debug.Log("Purchase cancelled: " + item.Id);

		InAppManager.failed(item.Id);
    }
	
	void onFailed(PurchasableItem item)
	{
		Debug.Log("Purchase failed: " + item.Id);

		InAppManager.failed(item.Id);
    }

}

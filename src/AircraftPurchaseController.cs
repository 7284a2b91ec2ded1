/*
 * Tracks which aircraft the player owns and sells aircraft or packs for in-game currency through
 * Unibiller. An aircraft counts as owned if it is in the inspector's free list or has a
 * PlayerPrefs flag "OWN"+name set to 1. Purchases debit the first currency; on a shortfall,
 * openIPA starts a real-money purchase. The static instance is set in Awake and returned by
 * sharedInstace.
 */
using UnityEngine;
using System.Collections;


public class AircraftPurchaseController : MonoBehaviour {

	public string[] listOfFreeAircrafts;
	
	private static AircraftPurchaseController instance;
	void Awake(){
		instance = this;
	}
	void Start () {
		
	}
	
	public static AircraftPurchaseController sharedInstace(){
		return instance;
	}
	
	public bool isFree(string airgraftType){
		for(int i=0;i<listOfFreeAircrafts.Length;i++){
			string listItem= listOfFreeAircrafts[i];
			if(airgraftType == listItem){
				return true;
			}
		}
		return false;
	}

	public bool ownAircraft(MissionPlane missionPlane){
		for(int i=0;i<listOfFreeAircrafts.Length;i++){
			string listItem= listOfFreeAircrafts[i];
			if(missionPlane.prefabName == listItem){
				return true;
			}
		}

		// After the free-list check on prefabName, the flag is tried under the plane's name, then
		// under its prefabName.
		bool isOwnByName= PlayerPrefs.GetInt ("OWN"+missionPlane.name) == 1;
		if(isOwnByName){
			return true;
		}
		return PlayerPrefs.GetInt ("OWN"+missionPlane.prefabName) == 1;
		
	}

	void openIPA(decimal missingMoney){
		for (int i=0;i<Unibiller.AllPurchasableItems.Length;i++)
		{	
			var item= Unibiller.AllPurchasableItems[i];
			// Descriptions must be integer strings, or int.Parse throws. With 30 missing and
			// descriptions 20, 50, 100, the 50 item is bought. If no item exceeds the gap, no
			// purchase starts.
			int value = int.Parse(item.description);
			if(missingMoney < value){
				Unibiller.initiatePurchase(item);
				break;
			}
		}
	}

	void savePurchasedPack(ArrayList aircraftPack){
		foreach(MissionPlane plane in aircraftPack){
			PlayerPrefs.SetInt ("OWN"+plane.prefabName,1);
		}
	}

	public void aircraftPackPurchased(ArrayList aircraftPack){
		savePurchasedPack(aircraftPack);
	}

	public bool buyAircraftPack(ArrayList aircraftPack, int price){
		if (Unibiller.DebitBalance (Unibiller.AllCurrencies [0], (decimal)price)) {
			savePurchasedPack(aircraftPack);
			return true;
		} else {			
			// Price 100 with balance 70 asks openIPA to cover 30.
			openIPA((decimal)price - Unibiller.GetCurrencyBalance(Unibiller.AllCurrencies[0]));
			return false;
		}

	}

	public void aircraftPurchased(string airgraftName){
		PlayerPrefs.SetInt ("OWN"+airgraftName,1);
	}
	/// <summary>
	/// Buies the aircraft.
	/// </summary>
	/// <returns><c>true</c>, if aircraft was bought, <c>false</c> otherwise.</returns>
	/// <param name="airgraftName">Airgraft name.</param>
	/// <param name="price">Price.</param>
	public bool buyAircraft(string airgraftName, int price){
		if (Unibiller.DebitBalance (Unibiller.AllCurrencies [0], (decimal)price)) {
			PlayerPrefs.SetInt ("OWN"+airgraftName,1);
			return true;
		} else {			
			openIPA((decimal)price - Unibiller.GetCurrencyBalance(Unibiller.AllCurrencies[0]));
			return false;
		}
		
	}
}

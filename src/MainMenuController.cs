/*
 * Drives the main menu of a flight game: a grid of aircraft packs and aircraft, the chosen
 * aircraft and one of its missions, and the ownership, price, weather, fuel and money shown for
 * them, plus the store purchases and the flight start. Awake registers the shared instance. Start
 * loads the mission planes, fills the grid and selects the saved aircraft through
 * processScrollButtonClick, which sets the plane and its mission index and then rebuilds the
 * spinning preview model in changeAircraft. Progress, ownership flags, weather choices and the
 * selection live in PlayerPrefs, while money and fuel are Unibiller currency balances. Finished
 * purchases arrive through aircraftPurchased and aircraftPackPurchased, which refresh the grid and
 * labels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenuController : MonoBehaviour
{		
	/// <summary>
	/// PlayerPrefs key for the mission index saved when a flight starts; Start reads it back.
	/// </summary>
	public static string CURRENT_MISSION = "CURRENT_MISSION";
	/// <summary>
	/// Number of grid children placed before the aircraft buttons; aircraft index i sits at grid
	/// child i + NUMBER_OF_PACKS, so aircraft 0 is child 6.
	/// </summary>
	private static int NUMBER_OF_PACKS = 6;
	
	/// <summary>
	/// Runs the menu animation; its airplane field holds the model built in changeAircraft.
	/// </summary>
	public PlaneTween planeTween;
	
	// UI
	public UISprite spriteFuelIndicator;
	public UILabel labelAvailableMoney;
	public UILabel labelMissionCount;
	public UILabel labelMissionDescription;
	public UILabel labelPlaneName;
	public UISprite spriteMissionCompleted;
	public UISprite spritePreview;
	public UISprite spriteLockedMission;
	public UIButton buttonChangeWeather;
	public UIButton buttonPreviousMission;
	public UIButton buttonNextMission;
	public UIButton buttonFlyNow;
	public UIButton buttonBuyNow;
	public UIButton buttonButtonRemoveADs;
	public UIGrid grid;
	
	/// <summary>
	/// Names of child objects found with FindChild on grid and shop buttons: the owned badge, the
	/// price label and the selection highlight.
	/// </summary>
	public static string OWN_AIRCRAFT = "SpriteOwnAircraft";
	public static string LABEL_PRICE = "LabelPrice";
	public static string SELECTION = "SpriteSelected";
	/// <summary>
	/// PlayerPrefs key for the selected aircraft index, written when a flight starts and read in
	/// Start.
	/// </summary>
	public static string SELECTED_AIRCRAFT = "SELECTED_AIRCRAFT";
	
	// Upgrades
	private static int MAX_GAS = 10;
	private static int MAX_MISSIONS_COUNT = 10;
	
	private static int MAX_MISSIONS_PER_AIRCRAFT = 6;
	private static float PACK_SALE = 0.8f;
	/// <summary>
	/// Money cost of one fuel unit in onButtonMoreGasClicked; also the amount credited when money
	/// is negative.
	/// </summary>
	private static int FUEL_PRICE = 100;
	
	/// <summary>
	/// Index into arrayListOfMissionPlane of the selected aircraft.
	/// </summary>
	private int currentAircraftIndex;
	private MissionPlane currentMissionPlane;
	
	/// <summary>
	/// Index into currentMissionPlane.missions; changeMission keeps currentMission in step with it.
	/// </summary>
	private int currentMissionIndex;
	private Mission currentMission;
	
	/// <summary>
	/// Filled by MissionGenerator.loadMissionFile in Start; until then it is null, which
	/// loadAircrafts checks.
	/// </summary>
	private ArrayList arrayListOfMissionPlane;
	private ArrayList arrayListOfMissions = new ArrayList();
	/// <summary>
	/// Last weather choice read or set, 0 to 3; onButtonChangeWeatherClicked advances it from here.
	/// </summary>
	private int weatherIndex;
	
	// prefab to be instantiated
	private GameObject planeToSpawn;
	/// <summary>
	/// Set in Awake and returned by sharedInstance; the most recently awakened menu replaces any
	/// earlier one.
	/// </summary>
	private static MainMenuController instance;
	
	// Single item selecton
	private UISprite lastSelected;
	/// <summary>
	/// Frame counter for animatePreview, in 1 to 4 after its first step.
	/// </summary>
	private int indexPreview;
	/// <summary>
	/// Busy flags that make each purchase coroutine run one at a time: a waiting coroutine yields a
	/// frame at a time while its flag is set.
	/// </summary>
	private bool lockedPack;
	private bool lockedAircraft;
	
	/// <summary>
	/// Shows the owned badge on a grid button when AircraftPurchaseController reports the aircraft
	/// as owned, and hides it otherwise.
	/// </summary>
	void showOwnLabel(Transform transformButton, MissionPlane aircraft)
	{
		UISprite spriteOwn = transformButton.FindChild(OWN_AIRCRAFT).GetComponent<UISprite>();
		
		if(AircraftPurchaseController.sharedInstace().ownAircraft(aircraft))
			spriteOwn.enabled=true;
		else
			spriteOwn.enabled=false;
	}
	
	/// <summary>
	/// Walks every grid child. Children from NUMBER_OF_PACKS on get the "&lt;prefabName&gt;_icon"
	/// sprite and owned badge of the matching plane. Children before that, or past the end of the
	/// plane list, take the else branch, where only children 2 to 5 change their badge. Does
	/// nothing until the plane list is loaded.
	/// </summary>
	void loadAircrafts()
	{		
		if(arrayListOfMissionPlane != null)
		for(int i=0; i<grid.transform.childCount; i++)
		{
			Transform button = grid.transform.GetChild(i);
			// Example: with 17 planes, child 6 shows plane 0 and child 22 shows plane 16.
			if(i >= NUMBER_OF_PACKS && i-NUMBER_OF_PACKS < arrayListOfMissionPlane.Count)
			{
				UISprite sprite = button.GetComponent<UISprite>();
				
				MissionPlane mplane = (MissionPlane)arrayListOfMissionPlane[i-NUMBER_OF_PACKS];
				sprite.spriteName = mplane.prefabName+"_icon";
				
				showOwnLabel(button, mplane);
			}
			else
			{
				UISprite spriteAircraftPack = button.FindChild(OWN_AIRCRAFT).GetComponent<UISprite>();
				
				// Children 2, 3, 4 and 5 reflect the small, commercial, cargo and army pack flags;
				// a flag counts as owned only at 1, and a missing key reads as 0.
				if(i == 2)
				{
					if(PlayerPrefs.GetInt(UnibillController.OWN_SMALL_PACK) == 1)
						spriteAircraftPack.enabled=true;
					else
						spriteAircraftPack.enabled=false;
				}
				else if(i == 3)
				{
					if(PlayerPrefs.GetInt(UnibillController.OWN_COMERCIAL_PACK) == 1)
						spriteAircraftPack.enabled=true;
					else
						spriteAircraftPack.enabled=false;
				}
				else if(i == 4)
				{
					if(PlayerPrefs.GetInt(UnibillController.OWN_CARGO_PACK) == 1)
						spriteAircraftPack.enabled=true;
					else
						spriteAircraftPack.enabled=false;
				}
				else if(i == 5)
				{
					if(PlayerPrefs.GetInt(UnibillController.OWN_ARMY_PACK) == 1)
						spriteAircraftPack.enabled=true;
					else
						spriteAircraftPack.enabled=false;
				}
			}
		}
	}
	
	/// <summary>
	/// Puts one comma before the last three characters and a dollar sign in front: "12500" gives
	/// "$12,500", "750" gives "$750". Only one comma is ever added.
	/// </summary>
	public static string formatPrice(string price)
	{
		if(price.Length > 3)
		{
			price = price.Insert(price.Length-3, ",");
		}
		
		return "$" + price;
	}
	
	public void updateLabelAvailableMoneyAndGas()
	{		
		// The first currency is money and the second is fuel, as the fuel sprite and
		// onButtonMoreGasClicked use them.
		decimal availableMoney = Unibiller.GetCurrencyBalance(Unibiller.AllCurrencies[0].ToString());

		// A negative money balance is credited FUEL_PRICE once per call.
		if(availableMoney < 0)
			Unibiller.CreditBalance(Unibiller.AllCurrencies[0].ToString(), FUEL_PRICE);
		
		// Below 10 the fuel sprite is "Fuel_0" followed by the balance, so 3 gives "Fuel_03"; 10
		// or more shows "Fuel_10".
		spriteFuelIndicator.spriteName = ( Unibiller.GetCurrencyBalance(Unibiller.AllCurrencies[1].ToString()) < 10 ? "Fuel_0" + Unibiller.GetCurrencyBalance(Unibiller.AllCurrencies[1].ToString()) : "Fuel_10");
		labelAvailableMoney.text = formatPrice(Unibiller.GetCurrencyBalance(Unibiller.AllCurrencies[0]).ToString());
	}
	
	/// <summary>
	/// Sends OnClick to the selected aircraft's grid button; Start schedules this 0.1 s later with
	/// Invoke.
	/// </summary>
	private void setScrollViewPosition()
	{
		grid.transform.GetChild(currentAircraftIndex+NUMBER_OF_PACKS).SendMessage("OnClick");
	}
	
	/// <summary>
	/// Mission 0 is always unlocked. Otherwise a positive value under the key built from the
	/// plane's name is copied to the key built from its prefab name, and the mission counts as
	/// unlocked only when the prefab-name key holds 1.
	/// </summary>
	private bool isMissionUnlocked()
	{
		if(currentMissionIndex == 0)
			return true;
		
		// For old versions
		string key = MissionCreator.MISSION_UNLOCKED + currentMissionPlane.name + currentMissionIndex;
		string key2 = MissionCreator.MISSION_UNLOCKED + currentMissionPlane.prefabName + currentMissionIndex;
		
		int complete = PlayerPrefs.GetInt(key);
		
		if(complete > 0)
			PlayerPrefs.SetInt(key2, complete);
		
		return PlayerPrefs.GetInt(key2) == 1;
	}
	
	/// <summary>
	/// Restores the mission index stored for this plane under MISSION_TO_PLAY and clamps it to the
	/// last mission: a stored 7 with 6 missions becomes 5. currentMissionPlane must be set first.
	/// </summary>
	private void setMissionToPlay()
	{
		string current =  MissionCreator.MISSION_TO_PLAY + currentMissionPlane.prefabName;

		int mission = PlayerPrefs.GetInt(current);
		
		if(mission >= currentMissionPlane.missions.Count)
		{
			mission = currentMissionPlane.missions.Count - 1;
		}
		
		
		currentMissionIndex = mission;
	}
	
	/// <summary>
	/// Completed only when the per-plane, per-mission flag equals 1.
	/// </summary>
	private bool isMissionCompleted()
	{
		string key = MissionCreator.MISSION_COMPLETED + currentMissionPlane.prefabName + currentMissionIndex;
		
		return PlayerPrefs.GetInt(key) == 1;
	}
	
	/// <summary>
	/// Steps indexPreview 1, 2, 3, 4, then back to 1, and shows "&lt;destination in lower
	/// case&gt;_&lt;n&gt;".
	/// </summary>
	private void animatePreview()
	{
		if(currentMission != null)
		{
			indexPreview++;
			if(indexPreview > 4) indexPreview = 1;
			
			spritePreview.spriteName = currentMission.aeroportoFinal.ToLower()+"_"+indexPreview;
		}
	}
	
	/// <summary>
	/// Refreshes everything that depends on currentMissionIndex: counter, preview, plane name,
	/// description with reward, the lock and completed overlays, and the weather icon. It also
	/// copies this mission's stored weather into the global WEATHER key. Callers must keep the
	/// index inside the missions list.
	/// </summary>
	private void changeMission()
	{
		// The label is 1-based: index 0 shows "1 of 20".
		labelMissionCount.text = (currentMissionIndex+1)+" of 20";
		
		// Prepar to fly - update some properties
		PlayerPrefs.SetInt(MissionCreator.WEATHER, PlayerPrefs.GetInt(MissionCreator.WEATHER+currentMissionPlane.prefabName + currentMissionIndex));
		
		currentMission = (Mission)currentMissionPlane.missions[currentMissionIndex];
	
		spritePreview.spriteName = currentMission.aeroportoFinal.ToLower();
		labelPlaneName.text = currentMissionPlane.name.ToUpper();
		labelMissionDescription.text = "Fly your "+currentMissionPlane.name+" aircraft. Take off from "+currentMission.aeroportoInicial+" (Runway "+currentMission.direction+") and land at "+currentMission.aeroportoFinal;
		labelMissionDescription.text += "\nReward: " + formatPrice(currentMission.reward);
		
		// The lock overlay also gates onButtonChangeWeatherClicked, which checks whether it is
		// active.
		if(isMissionUnlocked())
			spriteLockedMission.gameObject.SetActive(false);
		else
			spriteLockedMission.gameObject.SetActive(true);
		
		if(isMissionCompleted())
			spriteMissionCompleted.gameObject.SetActive(true);
		else
			spriteMissionCompleted.gameObject.SetActive(false);
		// The weather button shows the choice kept for this aircraft and mission.
		updateWeatherIcon();
	}
	
	/// <summary>
	/// Rebuilds the preview for currentMissionPlane: fly and buy buttons swap on ownership, the
	/// mission labels refresh, and the old model is destroyed before a new one is cut out of a
	/// fresh prefab instance.
	/// </summary>
	private void changeAircraft()
	{
		if(AircraftPurchaseController.sharedInstace().ownAircraft(currentMissionPlane))
		{
			buttonFlyNow.gameObject.SetActive(true);
			buttonBuyNow.gameObject.SetActive(false);
		}
		else
		{
			buttonFlyNow.gameObject.SetActive(false);
			buttonBuyNow.gameObject.SetActive(true);
		}
		
		changeMission();
		
		// destroy old plane
		if(planeTween.airplane != null)
		{
			planeTween.StopAllAnimations();
			Destroy(planeTween.airplane);
		}
		
		// create new plane
		planeToSpawn = (GameObject)Resources.Load("Aircraft/"+currentMissionPlane.prefabName);
		// Spawned at 9999 on every axis so the whole instance stays out of view; only its "Model"
		// child is kept.
		GameObject planeClone = (GameObject)Instantiate(planeToSpawn, new Vector3(9999, 9999, 9999), Quaternion.identity);
		
		// Remove engine sounds
		Engine[] engines = planeClone.GetComponentsInChildren<Engine>();
		
		planeTween.airplane = planeClone.transform.FindChild("Model").gameObject;
		
		// The first Engine found supplies the looping run clip and idle pitch, played at half
		// volume; the prefab needs at least one Engine, or engines[0] throws.
		AudioSource aux = planeTween.airplane.AddComponent<AudioSource>();
		
		aux.clip = engines[0].EngineRunClip;
		aux.loop = true;
		aux.playOnAwake = true;
		
		aux.volume = aux.volume * 0.5f;
		
		aux.pitch = engines[0].PitchAtIdleRPM;
		aux.Play();
		
		foreach(Engine engine in engines)
		{
			// Engines are moved under the model so they survive when the clone root is destroyed;
			// disabling them stops their per-frame callbacks.
			engine.gameObject.transform.parent = planeTween.airplane.transform;
			engine.enabled = false;
		}
		
		PropelerController[] propelerControllers = planeTween.airplane.GetComponentsInChildren<PropelerController>();
		
		foreach(PropelerController propelerController in propelerControllers)
		{
			// Propellers are frozen in their slow look: the normal blade is fully opaque and the
			// fast blade fully transparent.
			propelerController.enabled = false;
			Color auxNormal =  propelerController.propeler.color; Color auxFast =  propelerController.propelerFast.color;
			auxNormal.a = 1; auxFast.a = 0;
			propelerController.propeler.color = auxNormal; propelerController.propelerFast.color = auxFast;
		}
		
		RotateSimple[] rotateSimples = planeTween.airplane.GetComponentsInChildren<RotateSimple>();
		
		foreach(RotateSimple rotateSimple in rotateSimples)
		{
			rotateSimple.enabled = true;
			rotateSimple.gameObject.SetActive(true);
		}
		// The model is detached before the clone is destroyed; otherwise Destroy would remove the
		// model with its parent.
		planeTween.airplane.transform.parent = null;
		
		Destroy(planeClone);
		
		// Starts the menu tween on the new model.
		planeTween.Animate();
	}
	
	
	private enum PackType{Small, Comercial, Cargo, Jet}
		   
	public static MainMenuController sharedInstance()
	{
		return instance;
	}
		
	/// <summary>
	/// Fills the LabelPrice child of the buy button.
	/// </summary>
	public void updatePrice()
	{
		updatePrice(buttonBuyNow.transform.FindChild(LABEL_PRICE).GetComponent<UILabel>());
	}
	
	/// <summary>
	/// Shows the localized price of the store item whose Id equals the plane's bundleId. With no
	/// match the label keeps its text, and until the biller is ready it shows a wait message.
	/// </summary>
	public void updatePrice(UILabel labelPrice)
	{
		if(UnibillController.isBillerReady)
		{
			for(int i=0; i<Unibiller.AllPurchasableItems.Length; i++)
			{
				if(currentMissionPlane.bundleId == Unibiller.AllPurchasableItems[i].Id)
				{
					Debug.Log("Product price: "+Unibiller.AllPurchasableItems[i].localizedPriceString);
					labelPrice.text = Unibiller.AllPurchasableItems[i].localizedPriceString;
				}
			}
		}
		else
		{
			labelPrice.text = "Wait please...";
		}
	}
	
	/// <summary>
	/// Hides the previous highlight and shows the one on the current aircraft's button, so only one
	/// is on at a time. Example: aircraft 3 lights grid child 9.
	/// </summary>
	private void selectButton()
	{
		if(lastSelected != null)
		{
			lastSelected.enabled=false;
		}
		
		Transform button = grid.transform.GetChild(currentAircraftIndex+NUMBER_OF_PACKS);
		lastSelected = button.FindChild(SELECTION).GetComponent<UISprite>();
		lastSelected.enabled=true;
	}
	
	/// <summary>
	/// The step behind every aircraft pick. Order matters: the plane must be set before
	/// setMissionToPlay reads its prefab name, and the mission index before changeAircraft runs
	/// changeMission. The index must lie within arrayListOfMissionPlane.
	/// </summary>
	private void processScrollButtonClick(int index)
	{
		currentAircraftIndex = index;
		
		selectButton();
		
		currentMissionPlane = (MissionPlane)arrayListOfMissionPlane[currentAircraftIndex];
		
		setMissionToPlay();
		
		showOwnLabel(grid.transform.GetChild(currentAircraftIndex+NUMBER_OF_PACKS), 
				     currentMissionPlane);
		
		changeAircraft();
		updatePrice();
	}
	
	
	/// <summary>
	/// Collects the loaded planes whose group equals the pack name exactly; the list is empty when
	/// none match.
	/// </summary>
	public ArrayList getPackAircraftList(string pack)
	{
		ArrayList list = new ArrayList();
		
		foreach(MissionPlane mp in arrayListOfMissionPlane)
		{
			if(mp.group == pack)
			{
				list.Add(mp);
			}
		}
		
		return list;
	}
	
	/// <summary>
	/// Called when a pack purchase finishes; the coroutine queues overlapping calls on lockedPack.
	/// </summary>
	public void aircraftPackPurchased(string group)
	{
		StartCoroutine(coroutinePackPurchased(group));
	}
	
	/// <summary>
	/// Hands the pack's planes to AircraftPurchaseController, sets the pack's owned flag and
	/// redraws the grid badges. "Jet" sets the army pack flag; any other name outside the four sets
	/// no flag.
	/// </summary>
	public IEnumerator coroutinePackPurchased(string group)
	{
		while(lockedPack) yield return null;
		lockedPack = true;
		ArrayList aircraftPack = getPackAircraftList(group);
		AircraftPurchaseController.sharedInstace().aircraftPackPurchased(aircraftPack);

		updateLabelAvailableMoneyAndGas();
	
		if(group == "Small")
			PlayerPrefs.SetInt(UnibillController.OWN_SMALL_PACK, 1);
		else if(group == "Comercial")
			PlayerPrefs.SetInt(UnibillController.OWN_COMERCIAL_PACK, 1);
		else if(group == "Cargo")
			PlayerPrefs.SetInt(UnibillController.OWN_CARGO_PACK, 1);
		else if(group == "Jet")
			PlayerPrefs.SetInt(UnibillController.OWN_ARMY_PACK, 1);
		
		loadAircrafts ();
		
		lockedPack = false;
	}
	
	
	/// <summary>
	/// Called when an aircraft purchase finishes; the coroutine queues overlapping calls on
	/// lockedAircraft.
	/// </summary>
	public void aircraftPurchased(string aircraftName)
	{
		StartCoroutine(coroutineAircraftPurchased(aircraftName));
	}
	
	/// <summary>
	/// After the purchase is recorded, changeAircraft rebuilds the preview for the current plane so
	/// the fly and buy buttons match ownership, then the grid and balances refresh.
	/// </summary>
	public IEnumerator coroutineAircraftPurchased(string aircraftName)
	{
		while(lockedAircraft) yield return null;
		lockedAircraft = true;
		AircraftPurchaseController.sharedInstace().aircraftPurchased(aircraftName);
		changeAircraft();
		
		loadAircrafts ();
		
		updateLabelAvailableMoneyAndGas();
		
		lockedAircraft = false;
	}
	
	/// <summary>
	/// Values 0 to 3 pick the clear, cloud, rain and tempest icons; a missing key reads as 0, and
	/// any other value leaves the icon as it was.
	/// </summary>
	private void updateWeatherIcon()
	{
		string key = MissionCreator.WEATHER+currentMissionPlane.prefabName + currentMissionIndex;
		weatherIndex = PlayerPrefs.GetInt(key);
		
		UISprite spriteWeather = buttonChangeWeather.gameObject.GetComponent<UISprite>();
		
		switch(weatherIndex) 
		{
			case 0:// Clear
				spriteWeather.spriteName = "weatherClear";
				break;
			
			case 1:// Cloud
				spriteWeather.spriteName = "weatherCloud";
				break;
			
			case 2://Rain
				spriteWeather.spriteName = "weatherRain";
				break;
			
			case 3:// Tempest
				spriteWeather.spriteName = "weatherTempest";
				break;
		}
	}
	
	/// <summary>
	/// Removes the spent fuel plus any balance above MAX_GAS (10) in one debit: with 13 fuel and 1
	/// spent, the debit is 1 + 3 = 4, leaving 9.
	/// </summary>
	private void debitGas(int expendedFuel)
	{
		decimal gasBalance = Unibiller.GetCurrencyBalance("Gas");
		decimal debit = expendedFuel;
		
		if(gasBalance > MAX_GAS)
		{
			debit += (gasBalance - MAX_GAS);
		}
		
		Unibiller.DebitBalance("Gas", debit);
	}
	
	void Awake()
	{
		// Registers the shared instance and sets timeScale to 1, so the menu runs at normal speed
		// whatever scale was set before.
		instance = this;
		Time.timeScale = 1;
	}
	
	// Called before frame rendering
	void Start ()
	{
		// Missing keys read as 0. processScrollButtonClick below uses the saved aircraft index.
		currentAircraftIndex = PlayerPrefs.GetInt(SELECTED_AIRCRAFT);
		currentMissionIndex = PlayerPrefs.GetInt(CURRENT_MISSION);
		
		// Must come before loadAircrafts and processScrollButtonClick, which index this list.
		arrayListOfMissionPlane = MissionGenerator.loadMissionFile();
		
		loadAircrafts();
		processScrollButtonClick(currentAircraftIndex);
		updateWeatherIcon();
		changeMission();
		
		// Update scroll view only in the next frame
		Invoke ("setScrollViewPosition", 0.1f);	
		updateLabelAvailableMoneyAndGas();
		
		// With ads off and the button present, its owned badge is shown. Otherwise the banner is
		// recreated at top right if it was placed elsewhere, and an interstitial is shown.
		if(!PublishManager.showAds() && buttonButtonRemoveADs != null)
		{
			UISprite spriteOwnAircraft = buttonButtonRemoveADs.transform.FindChild(OWN_AIRCRAFT).GetComponent<UISprite>();
			
			spriteOwnAircraft.enabled=true;
		}
		else
		{
			if(AdMobUIManager.sharedInstace().placement != AdMobAdPlacement.TopRight)
			{
				AdMobUIManager.sharedInstace().hideBanner();
				AdMobUIManager.sharedInstace().placement = AdMobAdPlacement.TopRight;
				AdMobUIManager.sharedInstace().createBanner();
			}
			AdMobUIManager.sharedInstace().showInterstital();	
		}		
	}
	///////////////////////////////////////////////////////////////////////////////////////////////////////////////
	// Button Click

	public void onButtonRestoreClicked()
	{
		Debug.Log("Starting restore...");
		
		// Asks Unibiller to restore earlier purchases.
		Unibiller.restoreTransactions();
	}
	
	/// <summary>
	/// Below MAX_GAS fuel, trades FUEL_PRICE money for one fuel unit: 250 money and 4 fuel become
	/// 150 and 5. With too little money it starts the IAP_GAS store purchase; at 10 or more fuel it
	/// does nothing.
	/// </summary>
	public void onButtonMoreGasClicked()
	{
		if(Unibiller.GetCurrencyBalance(Unibiller.AllCurrencies[1].ToString()) < MAX_GAS)
		{
			if(Unibiller.GetCurrencyBalance(Unibiller.AllCurrencies[0].ToString()) >= FUEL_PRICE)
			{
				Unibiller.DebitBalance(Unibiller.AllCurrencies[0].ToString(), FUEL_PRICE);
				Unibiller.CreditBalance(Unibiller.AllCurrencies[1].ToString(), 1);
				updateLabelAvailableMoneyAndGas();
			}
			else
			{
				Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[UnibillController.IAP_GAS]);
			}
		}
	}
	
	/// <summary>
	/// Starts the no-ads purchase only while ads are shown.
	/// </summary>
	public void onButtonRemoveAdsClicked()
	{	
		if(PublishManager.showAds())
		{
			string noAdsId = Unibiller.AllPurchasableItems[UnibillController.IAP_NO_ADS].Id;
			Unibiller.initiatePurchase(noAdsId);			
		}
	}
	
	/// <summary>
	/// Ignored while the lock overlay is up. Cycles 0 to 3, so 3 wraps to 0, and stores the choice
	/// per plane and mission and in the global WEATHER key.
	/// </summary>
	public void onButtonChangeWeatherClicked()
	{
		if(spriteLockedMission.gameObject.activeSelf)
			return;
		
		weatherIndex++;
		if(weatherIndex >= 4)
			weatherIndex = 0;
		
		string key = MissionCreator.WEATHER+currentMissionPlane.prefabName + currentMissionIndex;
		PlayerPrefs.SetInt(key, weatherIndex);
		PlayerPrefs.SetInt(MissionCreator.WEATHER, weatherIndex);
		
		updateWeatherIcon();
	}
	
	/// <summary>
	/// Maps the current prefab name to the store item at the matching UnibillController index and
	/// starts a purchase of its Id.
	/// </summary>
	public void onButtonBuyNowClicked()
	{
		string product = string.Empty;
		
		if(currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_CESSNA172)
			product = Unibiller.AllPurchasableItems[UnibillController.IAP_CEZNA].Id;
		else if(currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_BEECH_MUSKETEER)
			product = Unibiller.AllPurchasableItems[UnibillController.IAP_BEACH_B].Id;
		else if(currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_LEARJET60XR)
			product = Unibiller.AllPurchasableItems[UnibillController.IAP_LEEJET_60].Id;
		else if(currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_BOEING_757)
			product = Unibiller.AllPurchasableItems[UnibillController.IAP_BOING_757].Id;
		else if(currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_BOEING_707)
			product = Unibiller.AllPurchasableItems[UnibillController.IAP_BOING707].Id;
		else if(currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_BOEING_747)
			product = Unibiller.AllPurchasableItems[UnibillController.IAP_B747].Id;
		else if(currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_A320)
			product = Unibiller.AllPurchasableItems[UnibillController.IAP_ARBUS_320].Id;
		else if(currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_ANTONOV24)
			product = Unibiller.AllPurchasableItems[UnibillController.IAP_AV_24].Id;
		else if(currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_ANTONOV12)
			product = Unibiller.AllPurchasableItems[UnibillController.IAP_AV_12].Id;
		else if(currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_BAE_147)
			product = Unibiller.AllPurchasableItems[UnibillController.IAP_AERO_147].Id;
		else if(currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_SU35)
			product = Unibiller.AllPurchasableItems[UnibillController.IAP_RS_35].Id;
		else if(currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_MIG29)
			product = Unibiller.AllPurchasableItems[UnibillController.IAP_MG_29].Id;
		else if(currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_F22)
			product = Unibiller.AllPurchasableItems[UnibillController.IAP_FIGHTER_22].Id;
		else if(currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_F18)
			product = Unibiller.AllPurchasableItems[UnibillController.IAP_FIGHTER_18].Id;
		else if(currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_F86)
			product = Unibiller.AllPurchasableItems[UnibillController.IAP_FIGHTER_86].Id;
		else if(currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_ANTONOV_MILITAR)
			product = Unibiller.AllPurchasableItems[UnibillController.IAP_AV_GUN].Id;
			
		Unibiller.initiatePurchase(product);
	}
	
	/// <summary>
	/// Flies only unlocked missions. With a "Unibill" object in the scene, it needs fuel above 0,
	/// spends one unit through debitGas and otherwise opens the fuel purchase; without that object
	/// there is no fuel check. Both paths store the mission, the selection and TO_LOAD, save
	/// PlayerPrefs and load the "Loading" scene.
	/// </summary>
	public void onButtonFlyNowClicked()
	{
		if(isMissionUnlocked())
		{
			if(GameObject.Find("Unibill")!=null)
			{
				if(Unibiller.GetCurrencyBalance(Unibiller.AllCurrencies[1].ToString()) > 0)
				{										
					MissionGenerator.setCurrentMission((Mission)currentMissionPlane.missions[currentMissionIndex]);
					debitGas(1);
					PlayerPrefs.SetInt(SELECTED_AIRCRAFT, currentAircraftIndex);
					PlayerPrefs.SetInt(CURRENT_MISSION, currentMissionIndex);
					PlayerPrefs.SetString("TO_LOAD", "CenaBoeing");
					PlayerPrefs.Save();
					Application.LoadLevel("Loading");
				}
				else
				{
					Unibiller.initiatePurchase(Unibiller.AllConsumablePurchasableItems[UnibillController.IAP_GAS]);
				}
			}
			else
			{
				MissionGenerator.setCurrentMission((Mission)currentMissionPlane.missions[currentMissionIndex]);
				PlayerPrefs.SetInt(SELECTED_AIRCRAFT, currentAircraftIndex);
				PlayerPrefs.SetInt(CURRENT_MISSION, currentMissionIndex);
				PlayerPrefs.SetString("TO_LOAD", "CenaBoeing");
				PlayerPrefs.Save();
				Application.LoadLevel("Loading");
			}
		}
		
	}
	
	/// <summary>
	/// Wraps forward: with 6 missions, index 5 goes to 0.
	/// </summary>
	public void onButtonNextClicked()
	{	
		currentMissionIndex ++;
		if(currentMissionIndex >= currentMissionPlane.missions.Count) 
			currentMissionIndex = 0;
		
		changeMission();	
	}
	
	/// <summary>
	/// Wraps backward: index 0 goes to the last mission, 5 with 6 missions.
	/// </summary>
	public void onButtonPreviousClicked()
	{
		currentMissionIndex --;
		if(currentMissionIndex < 0)
			currentMissionIndex = currentMissionPlane.missions.Count-1;
		
		changeMission();
	}

	/// <summary>
	/// Each pack button starts its store purchase only while its owned flag is 0, so owned packs
	/// can't be bought again.
	/// </summary>
	public void onBuyPack01Clicked()
	{
		
		if(PlayerPrefs.GetInt(UnibillController.OWN_SMALL_PACK) == 0)
		{
			string auxSmallPack = Unibiller.AllPurchasableItems[UnibillController.IAP_PCK_SMALL].Id;
			Unibiller.initiatePurchase(auxSmallPack);
		}
	}
	
	public void onBuyPack02Clicked()
	{
		if(PlayerPrefs.GetInt(UnibillController.OWN_COMERCIAL_PACK) == 0)
		{		
			string auxComercialPack = Unibiller.AllPurchasableItems[UnibillController.IAP_PCK_COMERCIAL].Id;
			Unibiller.initiatePurchase(auxComercialPack);
		}
	}
	
	public void onBuyPack03Clicked()
	{
		if(PlayerPrefs.GetInt(UnibillController.OWN_CARGO_PACK) == 0)
		{		
			string auxCargoPack = Unibiller.AllPurchasableItems[UnibillController.IAP_PCK_CARGO].Id;
			Unibiller.initiatePurchase(auxCargoPack);
		}
	}
	
	public void onBuyPack04Clicked()
	{
		if(PlayerPrefs.GetInt(UnibillController.OWN_ARMY_PACK) == 0)
		{
			string auxArmyPack = Unibiller.AllPurchasableItems[UnibillController.IAP_PCK_ARMY].Id;
			Unibiller.initiatePurchase(auxArmyPack);
		}
	}
	 
	/// <summary>
	/// Each scroll button passes a zero-based aircraft index: button 01 picks aircraft 0 and button
	/// 17 picks aircraft 16.
	/// </summary>
	public void onScrollButton01Clicked()
	{
		processScrollButtonClick(0);
	}
	
	public void onScrollButton02Clicked()
	{
		processScrollButtonClick(1);
	}
	
	public void onScrollButton03Clicked()
	{
		processScrollButtonClick(2);
	}
	
	public void onScrollButton04Clicked()
	{
		processScrollButtonClick(3);
	}
	
	public void onScrollButton05Clicked()
	{
		processScrollButtonClick(4);
	}
	
	public void onScrollButton06Clicked()
	{
		processScrollButtonClick(5);
	}
	
	public void onScrollButton07Clicked()
	{
		processScrollButtonClick(6);
	}
	
	public void onScrollButton08Clicked()
	{
		processScrollButtonClick(7);
	}
	
	public void onScrollButton09Clicked()
	{
		processScrollButtonClick(8);
	}
	
	public void onScrollButton10Clicked()
	{
		processScrollButtonClick(9);
	}
	
	public void onScrollButton11Clicked()
	{
		processScrollButtonClick(10);
	}
	
	public void onScrollButton12Clicked()
	{
		processScrollButtonClick(11);
	}
	
	public void onScrollButton13Clicked()
	{
		processScrollButtonClick(12);
	}
	
	public void onScrollButton14Clicked()
	{
		processScrollButtonClick(13);
	}
	
	public void onScrollButton15Clicked()
	{
		processScrollButtonClick(14);
	}
	
	public void onScrollButton16Clicked()
	{
		processScrollButtonClick(15);
	}
	
	public void onScrollButton17Clicked()
	{
		processScrollButtonClick(16);
	}
}

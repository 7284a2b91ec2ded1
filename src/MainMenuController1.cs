/*
 * Runs the hangar menu. A row of aircraft buttons picks which 3D model is shown, and a column of
 * ten mission slots lists that aircraft's own missions followed by missions borrowed at random
 * from other aircraft. Aircraft data comes from MissionGenerator, ownership from
 * AircraftPurchaseController, and balances and store purchases from Unibiller. A mission slot
 * needs two clicks: the first selects it or opens a purchase popup, and the second debits gas and
 * loads the flight scene. Clicking a locked borrowed mission previews its aircraft until
 * restoreLastHangarAircraft puts the saved selection back.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class MainMenuController1 : MonoBehaviour {
	/// <summary>
	/// Gas cap: debitGas also removes any balance above this value, so after a flight the balance
	/// is at most MAX_GAS minus the fuel spent.
	/// </summary>
	private static int MAX_GAS = 10;
	/// <summary>
	/// Number of mission slots, which is the size of listOfMissionIndex and the number of
	/// onButtonMissionNNClicked handlers.
	/// </summary>
	private static int MAX_MISSIONS_COUNT = 10;
	/// <summary>
	/// A locked mission slot at this index or higher is treated as borrowed from another aircraft,
	/// and clicking it previews that aircraft.
	/// </summary>
	private static int MAX_MISSIONS_PER_AIRCRAFT = 6;
	/// <summary>
	/// Multiplier applied by getPackPrice when more than one aircraft in a pack is still locked.
	/// </summary>
	private static float PACK_SALE = 0.8f;
	/// <summary>
	/// PlayerPrefs key prefix; the aircraft prefab name is appended to it.
	/// </summary>
	public static string SHOW_FREE_COUNT = "SHOW_FREE_COUNT";
	public static string SELECTED_AIRCRAFT = "SELECTED_AIRCRAFT";
	/// <summary>
	/// The BUTTON_ and LABEL_ names are child object names that are looked up with FindChild on
	/// each button.
	/// </summary>
	private static string BUTTON_BACKGROUND = "Background";
	private static string LABEL_FREE = "FreeLabel";
	private static string BUTTON_LABEL_AIRCRAFT = "LabelAircraft";
	private static string BUTTON_LABEL_DESCRIPTION = "LabelDescription";
	private static string BUTTON_LABEL_REWARD = "LabelReward";
	private static string BUTTON_LABEL_PRICE = "LabelPrice";

	private enum PackType {Small, Comercial, Cargo, Jet};
	
	public ActiveRotationArea activeRotationArea;
	/// <summary>
	/// Indexed in the same order as arrayListOfMissionPlane and the children of
	/// horizontalButtonsParent.
	/// </summary>
	public HangarAircraft[] listOfHangarAircraft;
	public UILabel labelAircraftName;
	public UILabel labelAvailableMoney;
	public Camera backgroundCamera;
	public GameObject horizontalBorder;
	public GameObject verticalBorder;
	public UIScrollView scrollViewHorizontal;
	public Transform horizontalButtonsParent;
	public Transform verticalButtonsParent;
	public Transform buyPackParent;
	public GameObject mainPanel;
	public string[] listOfBuyPackBanners;
	public GameObject buttonToFullScreen;
	public GameObject buttonToWindowMode;
	public GameObject buttonBuyAircraft;
	public Transform pivotPositionButtonBuyAircraft;
	public GameObject buttonButtonRemoveADs;
	public Transform pivotPositionButtonRemoveADs;
	public UISprite fuelIndicator;

	/// <summary>
	/// The aircraft model that is currently active, so it can be hidden when another one is shown.
	/// </summary>
	private HangarAircraft lastHangarAircraft;
	private int hangarAircraftIndex;
	/// <summary>
	/// Slot of the highlighted mission, or -1 when none.
	/// </summary>
	private int missionIndex = -1;
	/// <summary>
	/// Slot clicked last; a click on the same slot is treated as the second click that launches the
	/// mission, and -1 forces the next click to count as a first click.
	/// </summary>
	private int lastMissionIndex = -1;
	/// <summary>
	/// Every aircraft in file order; it is filled in Start and read by index everywhere else.
	/// </summary>
	private ArrayList arrayListOfMissionPlane;
	/// <summary>
	/// Missions shown in the vertical slots, in slot order.
	/// </summary>
	private ArrayList arrayListOfMissions = new ArrayList();
	private string panelPackTextTemplate;

	private PopUpBuyPackController popUpBuyPackController;
	private PopUpBuyMoreMoneyController popUpBuyMoreMoneyController;

	/// <summary>
	/// Index of the real selection while a borrowed mission's aircraft is being previewed, and -1
	/// otherwise.
	/// </summary>
	private int currentHangarAircraftIndex = -1;
	/// <summary>
	/// For each slot, the mission's index within its own aircraft's mission list, used for sprite
	/// names and the CURRENT_MISSION preference.
	/// </summary>
	private int[] listOfMissionIndex = new int[MAX_MISSIONS_COUNT];
	private static MainMenuController1 instance;

	void Awake () {
		instance = this;
		// Time.timeScale carries over between scenes, so it is reset here so that the menu runs at
		// normal speed.
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Returns the instance stored by the most recent Awake.
	/// </summary>
	public static MainMenuController1 sharedInstace () {
		return instance;
	}
	
	// Use this for initialization
	void Start () {
		popUpBuyPackController = gameObject.GetComponent<PopUpBuyPackController>();
		popUpBuyMoreMoneyController = gameObject.GetComponent<PopUpBuyMoreMoneyController>();

		// The mission file has to be loaded before loadAircrafts and before any lookup by
		// hangarAircraftIndex.
		arrayListOfMissionPlane = MissionGenerator.loadMissionFile();
		loadAircrafts();
		// PlayerPrefs.GetInt returns 0 for a key that was never saved, so the first aircraft is
		// used by default.
		hangarAircraftIndex = PlayerPrefs.GetInt(SELECTED_AIRCRAFT);

		enableHangarAircraft(true);
		// After 0.1 seconds, sends OnClick to the saved aircraft's button, so the selection goes
		// through the normal button path.
		Invoke("setScrollViewPosition",0.1f);

		if(PublishManager.showAds()){
			// The banner is only recreated when it sits somewhere other than the bottom left, then
			// an interstitial is shown.
			if(AdMobUIManager.sharedInstace().placement != AdMobAdPlacement.BottomLeft){
				AdMobUIManager.sharedInstace().hideBanner();
				AdMobUIManager.sharedInstace().placement = AdMobAdPlacement.BottomLeft;
				AdMobUIManager.sharedInstace().createBanner();
			}
			AdMobUIManager.sharedInstace().showInterstital();
		}else{
			// Without ads there is nothing to remove, so the remove-ads button is hidden.
			buttonButtonRemoveADs.SetActive(false);
		}
		updateLabelAvailableMoneyAndGas();
	}

	public void updatePrice(){
		updatePrice(buttonBuyAircraft.transform.FindChild(BUTTON_LABEL_PRICE).GetComponent<UILabel>());

	}

	/// <summary>
	/// Looks for the store item whose name matches the shown aircraft's prefab name and writes its
	/// localized price; until billing is ready, the label says Buy.
	/// </summary>
	public void updatePrice(UILabel labelPrice){
		if(UnibillController.isBillerReady){
			MissionPlane currentMissionPlane = (MissionPlane) arrayListOfMissionPlane[hangarAircraftIndex];
			foreach(PurchasableItem purchasable in Unibiller.AllPurchasableItems){
	        	if(currentMissionPlane.prefabName == purchasable.name && labelPrice != null){
					labelPrice.text = purchasable.localizedPriceString;
				}
			}
		}else{
			labelPrice.text = "Buy";
		}
	}
	
	public void updateLabelAvailableMoneyAndGas(){
		// Only runs when an object named Unibill exists in the scene.
		if(GameObject.Find("Unibill") != null){
			
			Decimal balance = Unibiller.GetCurrencyBalance(Unibiller.AllCurrencies[0].ToString());
			// A negative balance in the first currency is credited 500.
			if(balance < 0){
				Unibiller.CreditBalance(Unibiller.AllCurrencies[0].ToString(),500);
			}
			// The sprite name is built from the gas balance, so 3 gives Fuel_03 and 10 or more
			// gives Fuel_10.
			fuelIndicator.spriteName = Unibiller.GetCurrencyBalance("Gas")>=10?"Fuel_10":"Fuel_0"+Unibiller.GetCurrencyBalance("Gas");
			labelAvailableMoney.text = formatPrice(Unibiller.GetCurrencyBalance(Unibiller.AllCurrencies[0]).ToString());
		}
	}

	/// <summary>
	/// Sends OnClick to the button of the currently selected aircraft; Start schedules it through
	/// Invoke.
	/// </summary>
	private void setScrollViewPosition () {
		horizontalButtonsParent.GetChild(hangarAircraftIndex).SendMessage("OnClick");
	}

	/// <summary>
	/// The deselect is sent to the button at hangarAircraftIndex, so callers have to call this
	/// before changing that index.
	/// </summary>
	private void disableLastHangarAircraft (bool clearSelection) {
		if(lastHangarAircraft != null){
			lastHangarAircraft.gameObject.SetActive(false);
			if(clearSelection){
				horizontalButtonsParent.GetChild(hangarAircraftIndex).SendMessage("deselected");
			}
		}
	}

	/// <summary>
	/// The FreeLabel sprite is shown only on aircraft the player owns.
	/// </summary>
	private void showFreeLabel(Transform transformButton, MissionPlane aircraft){
		
		UISprite labelFree = transformButton.FindChild(LABEL_FREE).GetComponent<UISprite>();
		int showFreeCount = PlayerPrefs.GetInt(SHOW_FREE_COUNT+aircraft.prefabName);
		if(AircraftPurchaseController.sharedInstace().ownAircraft(aircraft)){
			labelFree.enabled = true;
		}else{
			labelFree.enabled = false;
		}
	}

	/// <summary>
	/// Fills one horizontal button per aircraft with the icon sprite named prefab name plus _icon
	/// and the aircraft name; buttons beyond the aircraft count are left as they are.
	/// </summary>
	private void loadAircrafts () {
		if(arrayListOfMissionPlane != null){
			int count = 0;
			foreach(Transform child in horizontalButtonsParent){
				if(count < arrayListOfMissionPlane.Count){
					UISprite background = child.FindChild(BUTTON_BACKGROUND).GetComponent<UISprite>();
					UILabel aircraftName = child.FindChild(BUTTON_LABEL_AIRCRAFT).GetComponent<UILabel>();
					MissionPlane missionPlane = (MissionPlane) arrayListOfMissionPlane[count];
					background.spriteName = missionPlane.prefabName+"_icon";
					aircraftName.text = missionPlane.name;
					showFreeLabel(child, missionPlane);
					count ++;
				}
			}
		}
	}

	/// <summary>
	/// Picks one other aircraft for each slot that the current aircraft's own missions leave free,
	/// stepping through the list by 1 or 2 (Random.Range with ints excludes the maximum). For
	/// example, index 3 with 6 own missions, 16 aircraft and step 2 gives 5, 7, 9, 11, and index 15
	/// with step 1 wraps around to 0, 1, 2, 3.
	/// </summary>
	private int[] randomizeAircraft(){
		MissionPlane currentMissionPlane = (MissionPlane) arrayListOfMissionPlane[hangarAircraftIndex];
		int missionLeft = MAX_MISSIONS_COUNT-currentMissionPlane.missions.Count;
		int[] result = new int[missionLeft];
		
		int step = UnityEngine.Random.Range(1,3);
		for(int i=0;i<result.Length;i++){
			result[i]=(hangarAircraftIndex + step*(i+1))%arrayListOfMissionPlane.Count;
		}
		
		return result;
	}

	/// <summary>
	/// Has to run after loadSelectedAircraftMissions: it appends one random mission of each picked
	/// aircraft and records that mission's index in the slots after the aircraft's own missions.
	/// </summary>
	private void loadRandomMissions(){
		MissionPlane currentMissionPlane = (MissionPlane) arrayListOfMissionPlane[hangarAircraftIndex];
		int[] listOfAircft = randomizeAircraft();
		for(int i=0;i<listOfAircft.Length;i++){
			MissionPlane newMissionPlane = (MissionPlane) arrayListOfMissionPlane[listOfAircft[i]];
			int position = i+currentMissionPlane.missions.Count;
			listOfMissionIndex[position] = UnityEngine.Random.Range(0,newMissionPlane.missions.Count);
			arrayListOfMissions.Add(newMissionPlane.missions[listOfMissionIndex[position]]);
		}
	}

	/// <summary>
	/// Clears the slot list and puts the aircraft's own missions in the first slots, each with its
	/// own index.
	/// </summary>
	private void loadSelectedAircraftMissions(){
		arrayListOfMissions.Clear();
		MissionPlane currentMissionPlane = (MissionPlane) arrayListOfMissionPlane[hangarAircraftIndex];
		for(int i = 0; i< currentMissionPlane.missions.Count; i++){
			listOfMissionIndex[i] = i;
			arrayListOfMissions.Add(currentMissionPlane.missions[i]);
		}
	}

	/// <summary>
	/// Fills each vertical button from the slot at the same position. A button is unlocked only
	/// when the mission's aircraft is owned, and its background sprite is named prefab name,
	/// underscore, mission index, for example Boeing_3.
	/// </summary>
	private void fillVerticalButtons () {
		unselectMission();
		int count = 0;
		foreach(Transform child in verticalButtonsParent){
			Mission mission= (Mission)arrayListOfMissions[count];
			
			UISprite background = child.FindChild(BUTTON_BACKGROUND).GetComponent<UISprite>();
			UILabel labelDescription = child.FindChild(BUTTON_LABEL_DESCRIPTION).GetComponent<UILabel>();
			UILabel labelReward = child.FindChild(BUTTON_LABEL_REWARD).GetComponent<UILabel>();
			
			if(AircraftPurchaseController.sharedInstace().ownAircraft(mission.missionPlane)){
				child.GetComponent<LockedButton>().unlockButton();
			}else{
				child.GetComponent<LockedButton>().lockButton();
			}
			background.spriteName = mission.missionPlane.prefabName+"_"+listOfMissionIndex[count];
			labelDescription.text = " "+mission.aeroportoInicial+" to "+mission.aeroportoFinal;
			labelReward.text = "Reward: $"+mission.reward+" ";
			
			arrayListOfMissions.Add(mission);
			count++;
		}
	}

	/// <summary>
	/// Adds up the prices of the aircraft in the pack that are not owned yet. When more than one is
	/// locked, the total is scaled by PACK_SALE and truncated, so 1000 plus 1500 gives 2000, while
	/// a single locked 1000 stays 1000.
	/// </summary>
	public string getPackPrice(ArrayList packAircraftList){
		int price = 0;
		int lockedCount = 0;
		foreach(MissionPlane aircraft in packAircraftList){
			if(!AircraftPurchaseController.sharedInstace().ownAircraft(aircraft)){
				lockedCount++;
				price += int.Parse(aircraft.price);
			}
		}
		
		if(lockedCount > 1){
			return ((int)(price*PACK_SALE)).ToString();
		}
		return price.ToString();
	}
	
	/// <summary>
	/// Inserts one comma before the last three characters: 12000 gives $12,000, 140000 gives
	/// $140,000 and 500 gives $500.
	/// </summary>
	public static string formatPrice(string price){
		
		if(price.Length>3){
			price = price.Insert(price.Length-3, ",");
		}
		return "$" + price;
	}

	/// <summary>
	/// Joins the aircraft names as bullet lines, with a newline before every name except the first.
	/// </summary>
	public string packAircraftListToString(ArrayList packAircraftList){
		string result = string.Empty;
		foreach(MissionPlane aircraft in packAircraftList){
			if(result.Length == 0){
				result += "•"+aircraft.name;
			}else{
				result += "\n•"+aircraft.name;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the aircraft whose group string equals pack, in the same order as the loaded list.
	/// </summary>
	public ArrayList getPackAircraftList (string pack) {
		ArrayList result = new ArrayList();
		foreach(MissionPlane aircraft in arrayListOfMissionPlane){
			if(aircraft.group == pack){
				result.Add(aircraft);
			}
		}
		return result;
	}

	/// <summary>
	/// Shows the model at hangarAircraftIndex and resets the rotation area to its camera. With
	/// loadMissions false, only the model and name change, which is how a borrowed mission's
	/// aircraft is previewed. With true, it also rebuilds the mission slots, shows the buy button
	/// only for an unowned aircraft, and saves the selection.
	/// </summary>
	void enableHangarAircraft (bool loadMissions) {
		if(arrayListOfMissionPlane != null){
			listOfHangarAircraft[hangarAircraftIndex].gameObject.SetActive(true);
			lastHangarAircraft = listOfHangarAircraft[hangarAircraftIndex];
			activeRotationArea.reset(lastHangarAircraft.getRotationCamera());
			
			labelAircraftName.text = ((MissionPlane)arrayListOfMissionPlane[hangarAircraftIndex]).name;
			if(loadMissions){
				horizontalButtonsParent.GetChild(hangarAircraftIndex).SendMessage("selected");
				loadSelectedAircraftMissions();
				loadRandomMissions();
				fillVerticalButtons();
				MissionPlane currentMissionPlane = (MissionPlane) arrayListOfMissionPlane[hangarAircraftIndex];
				if(AircraftPurchaseController.sharedInstace().ownAircraft(currentMissionPlane)){
					buttonBuyAircraft.SetActive(false);
				}else{
					updatePrice(buttonBuyAircraft.transform.FindChild(BUTTON_LABEL_PRICE).GetComponent<UILabel>());
					buttonBuyAircraft.SetActive(true);
				}
				PlayerPrefs.SetInt(SELECTED_AIRCRAFT,hangarAircraftIndex);
			}
		}
	}

	private void processHorizontalButtonClick (int buttonIndex) {
		// Resetting this makes the first click on any mission of the new aircraft a selecting
		// click.
		lastMissionIndex = -1;
		disableLastHangarAircraft(true);
		hangarAircraftIndex = buttonIndex;
		enableHangarAircraft(true);

		MissionPlane currentMissionPlane = (MissionPlane) arrayListOfMissionPlane[hangarAircraftIndex];
		showFreeLabel(horizontalButtonsParent.GetChild(hangarAircraftIndex), currentMissionPlane);
	}

	/// <summary>
	/// Each of unselectMission and selectMission does nothing while missionIndex is -1.
	/// </summary>
	private void unselectMission () {
		if(missionIndex >= 0){
			verticalButtonsParent.GetChild(missionIndex).SendMessage("deselected");
		}
	}

	private void selectMission () {
		if(missionIndex >= 0){
			verticalButtonsParent.GetChild(missionIndex).SendMessage("selected");
		}
	}

	/// <summary>
	/// Finds an aircraft by display name with a linear search, and returns -1 when there is no
	/// match.
	/// </summary>
	private int getMissionPlaneIndex (string planeName) {
		for(int i=0; i< arrayListOfMissionPlane.Count;i++){
			if(planeName == ((MissionPlane)arrayListOfMissionPlane[i]).name){
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Debits the fuel spent plus any balance above MAX_GAS. For example, a balance of 13 with 2
	/// spent debits 5 and leaves 8, while a balance of 7 with 2 spent leaves 5.
	/// </summary>
	private void debitGas (int expendedFuel) {
		Decimal availableFuel = Unibiller.GetCurrencyBalance("Gas");
		Decimal gasToDebit = expendedFuel;
		
		if(availableFuel>MAX_GAS){
			gasToDebit += availableFuel - MAX_GAS ;
		}
		
		Unibiller.DebitBalance("Gas",gasToDebit);
	}

	private void loadMission () {
		// Reads the mission that the caller has just set on MissionGenerator, so setCurrentMission
		// has to come first.
		debitGas(int.Parse(MissionGenerator.getCurrentMission().fuel));
		PlayerPrefs.SetInt(MainMenuController.CURRENT_MISSION, listOfMissionIndex[missionIndex]);
		PlayerPrefs.SetString("TO_LOAD","CenaBoeing");
		// Preferences are saved before the Loading scene replaces this one.
		PlayerPrefs.Save();
		Application.LoadLevel("Loading");
	}

	private void processVerticalButtonClick (int buttonIndex) {
		// A second click on the same slot launches only owned missions. With no gas, 500 of the
		// first currency is exchanged for 1 of the second before launching.
		if(lastMissionIndex == buttonIndex){
			if(AircraftPurchaseController.sharedInstace().ownAircraft(((Mission)arrayListOfMissions[missionIndex]).missionPlane)){
				if(Unibiller.GetCurrencyBalance("Gas") > 0){
					MissionGenerator.setCurrentMission((Mission)arrayListOfMissions[missionIndex]);
					loadMission();
				}else{
					Unibiller.DebitBalance(Unibiller.AllCurrencies[0].ToString(),500);
					Unibiller.CreditBalance(Unibiller.AllCurrencies[1].ToString(),1);
					updateLabelAvailableMoneyAndGas();
					MissionGenerator.setCurrentMission((Mission)arrayListOfMissions[missionIndex]);
					loadMission();
				}
			}
		}else{
			// On a first click the slot is recorded. An owned mission is highlighted, and a locked
			// one opens the purchase popup, after previewing the other aircraft when the slot is
			// borrowed.
			unselectMission();
			missionIndex = buttonIndex;
			lastMissionIndex = missionIndex;
			if(AircraftPurchaseController.sharedInstace().ownAircraft(((Mission)arrayListOfMissions[missionIndex]).missionPlane)){
				selectMission();
			}else{
				if(missionIndex >= MAX_MISSIONS_PER_AIRCRAFT){
					// Saves the real selection so restoreLastHangarAircraft can return to it.
					currentHangarAircraftIndex = hangarAircraftIndex;
					disableLastHangarAircraft(false);
					hangarAircraftIndex = getMissionPlaneIndex(((Mission)arrayListOfMissions[missionIndex]).missionPlane.name);
					enableHangarAircraft(false);
				}
				
				mainPanel.SetActive(false);
				popUpBuyPackController.popUpBuyAircraft.SetActive(true);
				popUpBuyMoreMoneyController.popUpBuyMoreMoney.SetActive(false);
				popUpBuyPackController.onLockedLevelClicked(((Mission)arrayListOfMissions[missionIndex]).missionPlane);
			}
		}
	}

	/// <summary>
	/// Ends a preview, if there is one, by showing the saved aircraft again without rebuilding the
	/// missions.
	/// </summary>
	public void restoreLastHangarAircraft () {
		lastMissionIndex = -1;
		if(currentHangarAircraftIndex >= 0){
			disableLastHangarAircraft(false);
			hangarAircraftIndex = currentHangarAircraftIndex;
			currentHangarAircraftIndex = -1;
			enableHangarAircraft(false);
		}
	}

	/// <summary>
	/// Swaps each button with its pivot transform, so running it once for full screen and once for
	/// window mode puts everything back.
	/// </summary>
	private void reorganizeItems () {
		Vector3 position = buttonBuyAircraft.transform.localPosition;
		buttonBuyAircraft.transform.localPosition = pivotPositionButtonBuyAircraft.localPosition;
		pivotPositionButtonBuyAircraft.localPosition = position;

		position = buttonButtonRemoveADs.transform.localPosition;
		buttonButtonRemoveADs.transform.localPosition = pivotPositionButtonRemoveADs.localPosition;
		pivotPositionButtonRemoveADs.localPosition = position;
	}

	public void showMainPanel () {
		mainPanel.SetActive(true);
		labelAircraftName.gameObject.SetActive(true);
		popUpBuyMoreMoneyController.buttonClose.SetActive(false);
		popUpBuyPackController.popUpBuyAircraft.SetActive(false);
		popUpBuyMoreMoneyController.popUpBuyMoreMoney.SetActive(false);
	}
	
	/// <summary>
	/// Checks in order: the main panel quits the application, otherwise whichever popup is open is
	/// closed.
	/// </summary>
	public void onDeviceBackButtonClicked () {
		if(mainPanel.activeSelf){
			Application.Quit();
		}else if(popUpBuyPackController.popUpBuyAircraft.gameObject.activeSelf){
			popUpBuyPackController.onButtonClosePopUpClicked();
		}else if(popUpBuyMoreMoneyController.popUpBuyMoreMoney.gameObject.activeSelf){
			popUpBuyMoreMoneyController.onButtonClosePopUpClicked();
		}
	}

	public void onButtonRemoveAdsClicked () {
		Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[UnibillController.IAP_NO_ADS].Id);
	}

	/// <summary>
	/// Called with a pack group name. The buy button is hidden only when no preview is active,
	/// because during a preview it still refers to the saved aircraft.
	/// </summary>
	public void aircraftPackPurchased (string group) {
		ArrayList packAircraftList = getPackAircraftList(group);
		AircraftPurchaseController.sharedInstace().aircraftPackPurchased(packAircraftList);

		if(currentHangarAircraftIndex < 0){
			buttonBuyAircraft.SetActive(false);
		}
		fillVerticalButtons();
		updateLabelAvailableMoneyAndGas();

		popUpBuyPackController.SendMessage("onButtonClosePopUpClicked");
	}

	public void onPopUpBuyAircraftPackClicked () {
		MissionPlane aircraft = (MissionPlane) arrayListOfMissionPlane[hangarAircraftIndex];
		string packId = string.Empty;
		// The group of the shown aircraft (possibly a previewed one) chooses the store pack, and
		// Jet maps to IAP_PCK_ARMY.
		if(aircraft.group == "Small"){
			packId = Unibiller.AllPurchasableItems[UnibillController.IAP_PCK_SMALL].Id;
		}else if(aircraft.group == "Comercial"){
			packId = Unibiller.AllPurchasableItems[UnibillController.IAP_PCK_COMERCIAL].Id;
		}else if(aircraft.group == "Cargo"){
			packId = Unibiller.AllPurchasableItems[UnibillController.IAP_PCK_CARGO].Id;
		}else if(aircraft.group == "Jet"){
			packId = Unibiller.AllPurchasableItems[UnibillController.IAP_PCK_ARMY].Id;
		}
		Unibiller.initiatePurchase(packId);
	}

	public void onPopUpBuyAircraftClicked () {
		MissionPlane missionPlane = (MissionPlane) arrayListOfMissionPlane[hangarAircraftIndex];
		// Buys with in-game currency; the screen is refreshed only when buyAircraft returns true.
		if(AircraftPurchaseController.sharedInstace().buyAircraft(missionPlane.prefabName,int.Parse(missionPlane.price))){
			if(currentHangarAircraftIndex < 0){
				buttonBuyAircraft.SetActive(false);
			}
			fillVerticalButtons();
			updateLabelAvailableMoneyAndGas();
			popUpBuyPackController.SendMessage("onButtonClosePopUpClicked");
		}
	}

	/// <summary>
	/// Records a store purchase of a single aircraft, then hides the buy button and refreshes the
	/// locks and balances.
	/// </summary>
	public void aircraftPurchased1 (string aircraftName) {
		AircraftPurchaseController.sharedInstace().aircraftPurchased(aircraftName);
		buttonBuyAircraft.SetActive(false);
		fillVerticalButtons();
		updateLabelAvailableMoneyAndGas();
	}

	/// <summary>
	/// Maps the shown aircraft's prefab name to its store item; when no name matches, the empty id
	/// is passed on.
	/// </summary>
	public void onBuyAircraftClicked () {
		MissionPlane missionPlane = (MissionPlane) arrayListOfMissionPlane[hangarAircraftIndex];
		string aircraftId = string.Empty;
		if(missionPlane.prefabName == InAppManager.PREFAB_NAME_CESSNA172){
			aircraftId = Unibiller.AllPurchasableItems[UnibillController.IAP_CEZNA].Id;
		}else if(missionPlane.prefabName == InAppManager.PREFAB_NAME_BEECH_MUSKETEER){
			aircraftId = Unibiller.AllPurchasableItems[UnibillController.IAP_BEACH_B].Id;
		}else if(missionPlane.prefabName == InAppManager.PREFAB_NAME_LEARJET60XR){
			aircraftId = Unibiller.AllPurchasableItems[UnibillController.IAP_LEEJET_60].Id;
		}else if(missionPlane.prefabName == InAppManager.PREFAB_NAME_BOEING_757){
			aircraftId = Unibiller.AllPurchasableItems[UnibillController.IAP_BOING_757].Id;
		}else if(missionPlane.prefabName == InAppManager.PREFAB_NAME_BOEING_707){
			aircraftId = Unibiller.AllPurchasableItems[UnibillController.IAP_BOING707].Id;
		}else if(missionPlane.prefabName == InAppManager.PREFAB_NAME_BOEING_747){
			aircraftId = Unibiller.AllPurchasableItems[UnibillController.IAP_B747].Id;
		}else if(missionPlane.prefabName == InAppManager.PREFAB_NAME_A320){
			aircraftId = Unibiller.AllPurchasableItems[UnibillController.IAP_ARBUS_320].Id;
		}else if(missionPlane.prefabName == InAppManager.PREFAB_NAME_ANTONOV24){
			aircraftId = Unibiller.AllPurchasableItems[UnibillController.IAP_AV_24].Id;
		}else if(missionPlane.prefabName == InAppManager.PREFAB_NAME_ANTONOV12){
			aircraftId = Unibiller.AllPurchasableItems[UnibillController.IAP_AV_12].Id;
		}else if(missionPlane.prefabName == InAppManager.PREFAB_NAME_BAE_147){
			aircraftId = Unibiller.AllPurchasableItems[UnibillController.IAP_AERO_147].Id;
		}else if(missionPlane.prefabName == InAppManager.PREFAB_NAME_SU35){
			aircraftId = Unibiller.AllPurchasableItems[UnibillController.IAP_RS_35].Id;
		}else if(missionPlane.prefabName == InAppManager.PREFAB_NAME_MIG29){
			aircraftId = Unibiller.AllPurchasableItems[UnibillController.IAP_MG_29].Id;
		}else if(missionPlane.prefabName == InAppManager.PREFAB_NAME_F22){
			aircraftId = Unibiller.AllPurchasableItems[UnibillController.IAP_FIGHTER_22].Id;
		}else if(missionPlane.prefabName == InAppManager.PREFAB_NAME_F18){
			aircraftId = Unibiller.AllPurchasableItems[UnibillController.IAP_FIGHTER_18].Id;
		}else if(missionPlane.prefabName == InAppManager.PREFAB_NAME_F86){
			aircraftId = Unibiller.AllPurchasableItems[UnibillController.IAP_FIGHTER_86].Id;
		}else if(missionPlane.prefabName == InAppManager.PREFAB_NAME_ANTONOV_MILITAR){
			aircraftId = Unibiller.AllPurchasableItems[UnibillController.IAP_AV_GUN].Id;
		}
		Unibiller.initiatePurchase(aircraftId);
	}

	public void onButtonToFullScreenClicked () {
		backgroundCamera.gameObject.SetActive(false);
		buttonToFullScreen.SetActive(false);
		buttonToWindowMode.SetActive(true);
		horizontalButtonsParent.gameObject.SetActive(false);
		horizontalBorder.SetActive(false);
		verticalButtonsParent.gameObject.SetActive(false);
		verticalBorder.SetActive(false);
		// The active model's rotation camera is resized together with the layout change.
		lastHangarAircraft.getRotationCamera().gameObject.GetComponent<CameraResize>().toFullScreen();
		reorganizeItems();
	}

	public void onButtonToWindowModeClicked () {
		backgroundCamera.gameObject.SetActive(true);
		buttonToFullScreen.SetActive(true);
		buttonToWindowMode.SetActive(false);
		horizontalButtonsParent.gameObject.SetActive(true);
		horizontalBorder.SetActive(true);
		verticalButtonsParent.gameObject.SetActive(true);
		verticalBorder.SetActive(true);
		lastHangarAircraft.getRotationCamera().gameObject.GetComponent<CameraResize>().toWindowMode();
		reorganizeItems();
	}
	
	public void onButtonMoreMoneyClicked () {
		mainPanel.SetActive(false);
		labelAircraftName.gameObject.SetActive(false);
		popUpBuyMoreMoneyController.buttonClose.SetActive(true);
		popUpBuyPackController.popUpBuyAircraft.SetActive(false);
		popUpBuyMoreMoneyController.popUpBuyMoreMoney.SetActive(true);
	}
	
	/// <summary>
	/// Horizontal handlers 01 to 16 pass zero-based indexes 0 to 15 into the aircraft list.
	/// </summary>
	public void onButtonHorizontal01Clicked () {
		processHorizontalButtonClick(0);
	}

	public void onButtonHorizontal02Clicked () {
		processHorizontalButtonClick(1);
	}

	public void onButtonHorizontal03Clicked () {
		processHorizontalButtonClick(2);
	}

	public void onButtonHorizontal04Clicked () {
		processHorizontalButtonClick(3);
	}

	public void onButtonHorizontal05Clicked () {
		processHorizontalButtonClick(4);
	}

	public void onButtonHorizontal06Clicked () {
		processHorizontalButtonClick(5);
	}

	public void onButtonHorizontal07Clicked () {
		processHorizontalButtonClick(6);
	}

	public void onButtonHorizontal08Clicked () {
		processHorizontalButtonClick(7);
	}

	public void onButtonHorizontal09Clicked () {
		processHorizontalButtonClick(8);
	}

	public void onButtonHorizontal10Clicked () {
		processHorizontalButtonClick(9);
	}
	
	public void onButtonHorizontal11Clicked () {
		processHorizontalButtonClick(10);
	}
	
	public void onButtonHorizontal12Clicked () {
		processHorizontalButtonClick(11);
	}
	
	public void onButtonHorizontal13Clicked () {
		processHorizontalButtonClick(12);
	}
	
	public void onButtonHorizontal14Clicked () {
		processHorizontalButtonClick(13);
	}
	
	public void onButtonHorizontal15Clicked () {
		processHorizontalButtonClick(14);
	}
	
	public void onButtonHorizontal16Clicked () {
		processHorizontalButtonClick(15);
	}

	/// <summary>
	/// Mission handlers 01 to 10 pass slots 0 to 9, one for each MAX_MISSIONS_COUNT entry.
	/// </summary>
	public void onButtonMission01Clicked () {
		processVerticalButtonClick(0);
	}

	public void onButtonMission02Clicked () {
		processVerticalButtonClick(1);
	}

	public void onButtonMission03Clicked () {
		processVerticalButtonClick(2);
	}

	public void onButtonMission04Clicked () {
		processVerticalButtonClick(3);
	}

	public void onButtonMission05Clicked () {
		processVerticalButtonClick(4);
	}

	public void onButtonMission06Clicked () {
		processVerticalButtonClick(5);
	}

	public void onButtonMission07Clicked () {
		processVerticalButtonClick(6);
	}

	public void onButtonMission08Clicked () {
		processVerticalButtonClick(7);
	}

	public void onButtonMission09Clicked () {
		processVerticalButtonClick(8);
	}

	public void onButtonMission10Clicked () {
		processVerticalButtonClick(9);
	}
}

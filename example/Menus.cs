// MainMenu: the hangar (MainMenuController1 with its pop-ups), or with --grid-menu the grid layout
// (MainMenuController). Buttons carry a UIButtonMessage that forwards the tap (OnClick) to the
// menu's handler; each has a unique name for the start's `click NAME`.
using System;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Builds the main-menu scene in one of two layouts, both starting from Root. Every button
	/// forwards to a handler named by a string, so those strings must match method names on the
	/// target object.
	/// </summary>
	public static class Menus
	{
		/// <summary>
		/// Makes an object at the origin with one component of type T and returns that component.
		/// </summary>
		static T Widget<T>(string name, Transform parent) where T : Component
		{
			return Scenes.Make(name, parent, Vector3.zero, typeof(T)).GetComponent<T>();
		}

		/// <summary>A hidden marker sprite that SelectButton or LockedButton shows.</summary>
		static GameObject Marker(string name, Transform parent)
		{
			// The sprite's object name doubles as its spriteName, so the Selected and Locked
			// markers show sprites of those names.
			UISprite sprite = Widget<UISprite>(name, parent);
			sprite.spriteName = name;
			sprite.gameObject.SetActive(false);
			return sprite.gameObject;
		}

		/// <summary>
		/// Both layouts get a main camera at the origin and a separate MissionGenerator reading the
		/// same missions asset as the flight. They also get the MainMenu object carrying the given
		/// scripts.
		/// </summary>
		static GameObject Root(params Type[] scripts)
		{
			Scenes.MainCamera(null, Vector3.zero);
			Scenes.Make("MissionGenerator", null, Vector3.zero, typeof(MissionGenerator)).GetComponent<MissionGenerator>().missionJSON = (TextAsset)Resources.Load("missions");
			return Scenes.Make("MainMenu", null, Vector3.zero, scripts);
		}

		/// <summary>The hangar: aircraft row, mission list, hangar models and the two pop-ups.</summary>
		public static void BuildHangar()
		{
			// The menu object holds all three controllers. A message sent to it by name reaches
			// every component on it that has that method.
			GameObject menu = Root(typeof(MainMenuController1), typeof(PopUpBuyPackController), typeof(PopUpBuyMoreMoneyController));
			MainMenuController1 c = menu.GetComponent<MainMenuController1>();
			c.backgroundCamera = Scenes.Make("BackgroundCamera", null, Vector3.zero, typeof(Camera)).GetComponent<Camera>();

			// The hangar models: each one's "Aircraft Camera" orbits its pivot; only the chosen one is active.
			Transform hangar = Scenes.Make("Hangar", null, new Vector3(0, 0, 100)).transform;
			// Makes one slot per World.Aircraft entry. Slot i holds aircraft i, while the matching
			// row button below is numbered i + 1, since the buttons count from 1.
			c.listOfHangarAircraft = new HangarAircraft[World.Aircraft.Length];
			for (int i = 0; i < World.Aircraft.Length; i++)
			{
				GameObject go = Scenes.Make("Hangar " + World.Aircraft[i].prefab, hangar, Vector3.zero, typeof(HangarAircraft));
				Scenes.Make("Model", go.transform, Vector3.zero, typeof(MeshRenderer)).GetComponent<MeshRenderer>().sharedMaterial = Scenes.Blank(World.Aircraft[i].prefab);
				Transform pivot = Scenes.Make("Pivot", go.transform, Vector3.zero).transform;
				// The orbit camera starts 3 up and 15 back from its pivot. RotationCamera is given
				// minY 1 and maxY 8.
				RotationCamera rotation = Scenes.Make("Aircraft Camera", pivot, new Vector3(0, 3, -15), typeof(Camera), typeof(CameraResize), typeof(RotationCamera)).GetComponent<RotationCamera>();
				rotation.pivot = pivot;
				rotation.minY = 1;
				rotation.maxY = 8;
				c.listOfHangarAircraft[i] = go.GetComponent<HangarAircraft>();
				go.SetActive(false);
			}
			// The drag area: a collider in front of the main camera, where the drag's ray lands.
			GameObject area = Scenes.Make("RotationArea", null, new Vector3(0, 0, 10), typeof(BoxCollider), typeof(ActiveRotationArea));
			// The drag area is 40 by 24 and 1 deep, at z 10 from the origin where Root put the
			// main camera.
			area.GetComponent<BoxCollider>().size = new Vector3(40, 24, 1);
			c.activeRotationArea = area.GetComponent<ActiveRotationArea>();
			// This is read after Root made the main camera. Camera.main gives the first enabled
			// camera tagged MainCamera, or null if there is none.
			c.activeRotationArea.referenceCamera = Camera.main;
			// Both axes of activeAxis are switched on.
			c.activeRotationArea.activeAxis = new Vector2(1, 1);
			c.activeRotationArea.rotationSpeed = 10;
			c.activeRotationArea.maxRotationSpeed = 100;
			c.activeRotationArea.decelerationSpeed = 4;

			c.labelAircraftName = Widget<UILabel>("AircraftName", null);
			c.labelAvailableMoney = Widget<UILabel>("Money", null);
			c.fuelIndicator = Widget<UISprite>("Fuel", null);
			DeviceBackButton back = Scenes.Make("BackButton", null, Vector3.zero, typeof(DeviceBackButton)).GetComponent<DeviceBackButton>();
			back.action = DeviceBackButton.Action.custom;
			back.targetObject = menu;
			// The device back key calls onDeviceBackButtonClicked on the menu object.
			back.functionTarget = "onDeviceBackButtonClicked";

			c.mainPanel = Scenes.Make("MainPanel", null, Vector3.zero);
			Transform panel = c.mainPanel.transform;
			c.horizontalBorder = Scenes.Make("HorizontalBorder", panel, Vector3.zero);
			c.verticalBorder = Scenes.Make("VerticalBorder", panel, Vector3.zero);
			c.scrollViewHorizontal = Widget<UIScrollView>("AircraftRow", panel);
			c.horizontalButtonsParent = c.scrollViewHorizontal.transform;
			// Buttons are numbered from 01 with two digits, and each names its own handler. For
			// example, i = 3 gives Aircraft 03 and onButtonHorizontal03Clicked, so the controller
			// needs one such method per aircraft.
			for (int i = 1; i <= World.Aircraft.Length; i++)
			{
				Transform b = Scenes.Button("Aircraft " + i.ToString("00"), c.horizontalButtonsParent, menu, "onButtonHorizontal" + i.ToString("00") + "Clicked", typeof(SelectButton)).transform;
				Widget<UISprite>("Background", b);
				Widget<UILabel>("LabelAircraft", b);
				Widget<UISprite>("FreeLabel", b).spriteName = "Free";
				b.GetComponent<SelectButton>().selectionIndicator = Marker("Selected", b);
			}
			c.verticalButtonsParent = Scenes.Make("MissionList", panel, Vector3.zero).transform;
			// Makes a fixed ten mission buttons, Mission 01 to Mission 10, each with its own
			// handler from onButtonMission01Clicked to onButtonMission10Clicked.
			for (int i = 1; i <= 10; i++)
			{
				Transform b = Scenes.Button("Mission " + i.ToString("00"), c.verticalButtonsParent, menu, "onButtonMission" + i.ToString("00") + "Clicked", typeof(SelectButton), typeof(LockedButton)).transform;
				Widget<UISprite>("Background", b);
				Widget<UILabel>("LabelDescription", b);
				Widget<UILabel>("LabelReward", b);
				b.GetComponent<SelectButton>().selectionIndicator = Marker("Selected", b);
				b.GetComponent<LockedButton>().lockedBackground = Marker("Locked", b);
			}
			c.buttonBuyAircraft = Scenes.Button("BuyAircraft", panel, menu, "onBuyAircraftClicked");
			Widget<UILabel>("LabelPrice", c.buttonBuyAircraft.transform);
			// The buy and remove-ads pivots sit at (300, -200) and (300, -260), 60 apart on the
			// panel.
			c.pivotPositionButtonBuyAircraft = Scenes.Make("PivotBuyAircraft", panel, new Vector3(300, -200, 0)).transform;
			c.buttonButtonRemoveADs = Scenes.Button("RemoveAds", panel, menu, "onButtonRemoveAdsClicked");
			Widget<UILabel>("LabelPrice", c.buttonButtonRemoveADs.transform).text = "No Ads";
			c.pivotPositionButtonRemoveADs = Scenes.Make("PivotRemoveAds", panel, new Vector3(300, -260, 0)).transform;
			c.buttonToFullScreen = Scenes.Button("FullScreen", panel, menu, "onButtonToFullScreenClicked");
			// The full-screen button shows at start; the window-mode one starts hidden.
			c.buttonToWindowMode = Scenes.Button("WindowMode", panel, menu, "onButtonToWindowModeClicked");
			c.buttonToWindowMode.SetActive(false);
			Scenes.Button("MoreMoney", panel, menu, "onButtonMoreMoneyClicked");
			// The banner steps through its pages by tapping them; a page's tap only turns the banner.
			BuyPackBanner banner = Scenes.Make("BuyPackBanner", panel, Vector3.zero, typeof(BuyPackBanner)).GetComponent<BuyPackBanner>();
			c.buyPackParent = banner.transform;
			string[] packs = { "Small", "Comercial", "Cargo", "Army" };
			banner.listOfButtons = new GameObject[packs.Length];
			// Makes four banner pages, Banner Small to Banner Army in packs order, with neither
			// receiver nor handler.
			for (int i = 0; i < packs.Length; i++) banner.listOfButtons[i] = Scenes.Button("Banner " + packs[i], banner.transform, null, null);

			// The locked mission's pop-up: the aircraft and its pack, bought in the store or with money.
			PopUpBuyPackController pack = menu.GetComponent<PopUpBuyPackController>();
			pack.popUpBuyAircraft = Scenes.Make("PopUpBuyAircraft", null, Vector3.zero);
			Transform popUp = pack.popUpBuyAircraft.transform;
			// The pop-up's camera starts inactive while the pop-up is built.
			pack.popupCamera = Scenes.Make("PopUpCamera", null, Vector3.zero, typeof(Camera)).GetComponent<Camera>();
			pack.popupCamera.gameObject.SetActive(false);
			pack.labelPackName = Widget<UILabel>("PackName", popUp);
			pack.labelListOfAircraft = Widget<UILabel>("PackAircraft", popUp);
			pack.labelAircraftPrice = Widget<UILabel>("AircraftPrice", popUp);
			pack.labelPackPrice = Widget<UILabel>("PackPrice", popUp);
			pack.packSmall = Marker("PackSmall", popUp);
			pack.packComercial = Marker("PackComercial", popUp);
			pack.packCargo = Marker("PackCargo", popUp);
			pack.packJet = Marker("PackJet", popUp);
			Scenes.Button("BuyPack", popUp, menu, "onPopUpBuyAircraftPackClicked");
			// BuyAircraftInStore sends the same onBuyAircraftClicked as the panel's BuyAircraft
			// button.
			Scenes.Button("BuyAircraftInStore", popUp, menu, "onBuyAircraftClicked");
			Scenes.Button("BuyAircraftWithMoney", popUp, menu, "onPopUpBuyAircraftClicked");
			Scenes.Button("ClosePopUp", popUp, menu, "onButtonClosePopUpClicked");
			// The pop-up is hidden only after its labels, markers and buttons are made.
			pack.popUpBuyAircraft.SetActive(false);

			// More money: the store's money packs and gas.
			PopUpBuyMoreMoneyController money = menu.GetComponent<PopUpBuyMoreMoneyController>();
			money.popUpBuyMoreMoney = Scenes.Make("PopUpBuyMoreMoney", null, Vector3.zero, typeof(MoneyPurchase));
			// Each buy button goes to the pop-up object, where MoneyPurchase sits, not to the
			// menu. So 5000 gives Buy 5000 and onButton5000Clicked, and Gas gives
			// onButtonGasClicked.
			foreach (string item in new[] { "5000", "12000", "25000", "65000", "140000", "Gas" })
				Scenes.Button("Buy " + item, money.popUpBuyMoreMoney.transform, money.popUpBuyMoreMoney, "onButton" + item + "Clicked");
			money.popUpBuyMoreMoney.SetActive(false);
			// The close button sits at the scene root, outside the pop-up. It sends showMainPanel
			// to the menu and starts hidden.
			money.buttonClose = Scenes.Button("CloseMoreMoney", null, menu, "showMainPanel");
			money.buttonClose.SetActive(false);
		}

		/// <summary>The grid: shop and pack buttons, then one button per aircraft; the mission panel and the preview.</summary>
		public static void BuildGrid()
		{
			GameObject menu = Root(typeof(MainMenuController));
			MainMenuController c = menu.GetComponent<MainMenuController>();
			c.grid = Widget<UIGrid>("Grid", null);
			Transform grid = c.grid.transform;
			// Each row is a button name and its handler: six rows, with RemoveAds first.
			string[,] shop = { { "RemoveAds", "onButtonRemoveAdsClicked" }, { "Restore", "onButtonRestoreClicked" }, { "Pack Small", "onBuyPack01Clicked" },
				{ "Pack Comercial", "onBuyPack02Clicked" }, { "Pack Cargo", "onBuyPack03Clicked" }, { "Pack Army", "onBuyPack04Clicked" } };
			// Every shop button carries a UISprite and a disabled child sprite named by
			// OWN_AIRCRAFT.
			for (int i = 0; i < shop.GetLength(0); i++)
				Widget<UISprite>(MainMenuController.OWN_AIRCRAFT, Scenes.Button(shop[i, 0], grid, menu, shop[i, 1], typeof(UISprite)).transform).enabled = false;
			// GetChild(0) is RemoveAds only while RemoveAds is shop's first row and Grid has no
			// earlier children.
			c.buttonButtonRemoveADs = grid.GetChild(0).GetComponent<UIButton>();
			// The aircraft buttons follow the six shop buttons in Grid, so Aircraft 01 is its
			// seventh child. Their handlers run onScrollButton01Clicked upward.
			for (int i = 1; i <= World.Aircraft.Length; i++)
			{
				Transform b = Scenes.Button("Aircraft " + i.ToString("00"), grid, menu, "onScrollButton" + i.ToString("00") + "Clicked", typeof(UISprite)).transform;
				Widget<UISprite>(MainMenuController.OWN_AIRCRAFT, b).enabled = false;
				Widget<UISprite>(MainMenuController.SELECTION, b).enabled = false;
			}

			c.planeTween = Scenes.Make("PlaneTween", null, Vector3.zero, typeof(PlaneTween)).GetComponent<PlaneTween>();
			// The preview plane's path runs from (-30, -5, 40) to (0, 0, 25), ending turned 120
			// about y.
			c.planeTween.startPoint = Scenes.Make("StartPoint", c.planeTween.transform, new Vector3(-30, -5, 40)).transform;
			c.planeTween.endPoint = Scenes.Make("EndPoint", c.planeTween.transform, new Vector3(0, 0, 25)).transform;
			c.planeTween.endPoint.eulerAngles = new Vector3(0, 120, 0);

			c.spriteFuelIndicator = Widget<UISprite>("Fuel", null);
			c.labelAvailableMoney = Widget<UILabel>("Money", null);
			Transform mission = Scenes.Make("MissionPanel", null, Vector3.zero).transform;
			c.labelMissionCount = Widget<UILabel>("MissionCount", mission);
			c.labelMissionDescription = Widget<UILabel>("MissionDescription", mission);
			c.labelPlaneName = Widget<UILabel>("PlaneName", mission);
			c.spritePreview = Widget<UISprite>("Preview", mission);
			c.spriteLockedMission = Widget<UISprite>("MissionLocked", mission);
			c.spriteLockedMission.spriteName = "locked";
			c.spriteMissionCompleted = Widget<UISprite>("MissionCompleted", mission);
			c.spriteMissionCompleted.spriteName = "completed";
			// The weather, previous, next, fly and buy buttons all sit in MissionPanel and send to
			// the menu's MainMenuController.
			c.buttonChangeWeather = Scenes.Button("Weather", mission, menu, "onButtonChangeWeatherClicked", typeof(UISprite)).GetComponent<UIButton>();
			c.buttonPreviousMission = Scenes.Button("PreviousMission", mission, menu, "onButtonPreviousClicked").GetComponent<UIButton>();
			c.buttonNextMission = Scenes.Button("NextMission", mission, menu, "onButtonNextClicked").GetComponent<UIButton>();
			c.buttonFlyNow = Scenes.Button("FlyNow", mission, menu, "onButtonFlyNowClicked").GetComponent<UIButton>();
			c.buttonBuyNow = Scenes.Button("BuyNow", mission, menu, "onButtonBuyNowClicked").GetComponent<UIButton>();
			// BuyNow's price label takes its name from LABEL_PRICE.
			Widget<UILabel>(MainMenuController.LABEL_PRICE, c.buttonBuyNow.transform);
			// MoreGas sits at the scene root, outside the mission panel.
			Scenes.Button("MoreGas", null, menu, "onButtonMoreGasClicked");
		}
	}
}

/*
 * Drives the menu scenes through the engine loop the way a player would: each test taps buttons by
 * object name, runs frames or seconds of game time, then reads back labels, sprites, active flags,
 * stored preferences and the biller's two balances. The small helpers wrap those reads, and Bought
 * and Lines read the shared Debug log, which is where store requests, failures and ad calls show.
 * Hangar and grid are two layouts of the one MainMenu scene, picked by which scene set is
 * registered, so GridMenu and Reopen register before the menu loads.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Splash, Loading, the hangar and grid menus, the store and the ads, run from the start.</summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Reads component T from the named object itself, or from its child of that name when child is
	/// given.
	/// </summary>
	static T Of<T>(string name, string child = null) where T : Component
	{
		Transform t = Find(name).transform;
		return (child == null ? t : t.FindChild(child)).GetComponent<T>();
	}

	static string Text(string name, string child = null) { return Of<UILabel>(name, child).text; }
	/// <summary>
	/// Shown tests a child object's own active flag, while Marked tests whether the child's
	/// UISprite is enabled, so the two can differ for the same child.
	/// </summary>
	static bool Shown(string name, string child) { return Find(name).transform.FindChild(child).gameObject.activeSelf; }
	static bool Marked(string name, string child) { return Of<UISprite>(name, child).enabled; }
	/// <summary>
	/// A fresh run reaches the menu with 500 points and 10 gas, as the splash test checks.
	/// </summary>
	static decimal Money { get { return Unibiller.GetCurrencyBalance("F.S. Points"); } }
	static decimal Gas { get { return Unibiller.GetCurrencyBalance("Gas"); } }
	static string[] Lines(string start) { return Debug.lines.Where(l => l.StartsWith(start)).ToArray(); }
	/// <summary>
	/// Each store request logs a line of the form "Store: purchase of &lt;id&gt; ...", and
	/// splitting on spaces puts the item id at index 3. The result lists requested ids in order,
	/// paid or not.
	/// </summary>
	static string[] Bought() { return Lines("Store: purchase of ").Select(l => l.Split(' ')[3]).ToArray(); }
	/// <summary>
	/// Ownership is a preference named OWN plus the prefab name, holding 1 once owned: Owns("Beech
	/// Musketeer") reads OWNBeech Musketeer.
	/// </summary>
	static bool Owns(string prefab) { return PlayerPrefs.GetInt("OWN" + prefab) == 1; }

	static void GridMenu()
	{
		// Registering the grid set before the start makes Splash's way to MainMenu end in the grid
		// rather than the hangar.
		Example.Scenes.Register(true);
		StartToMenu();
	}

	/// <summary>Opens the main menu again (the hangar, or the grid), as a return from a flight does.</summary>
	static void Reopen(bool grid)
	{
		// Going straight to MainMenu skips Splash and Loading, and half a second lets the menu set
		// itself up.
		Example.Scenes.Register(grid);
		EngineLoop.LoadLevel("MainMenu");
		EngineLoop.Run(0.5f);
	}

	// ---- jobs ----

	[Fact]
	public void SplashCreditsThenLoadingClimbsToTheNamedScene()
	{
		// Splash is framed by hand so the test can read TO_LOAD, which Splash leaves for Loading,
		// once Splash is gone.
		EngineLoop.LoadLevel("Splash");
		while (Application.loadedLevelName == "Splash") EngineLoop.Frame();
		Assert.Equal("MainMenu", PlayerPrefs.GetString("TO_LOAD"));
		float bar = -1;
		List<string> texts = new List<string>();
		// The loop's first Frame starts Loading. Each later frame must not shrink the bar and
		// records the percentage text, so the expected list also shows Loading leaves after its 60
		// % step.
		for (EngineLoop.Frame(); Application.loadedLevelName == "Loading"; EngineLoop.Frame())
		{
			Assert.True(Find("Bar").transform.localScale.x >= bar);
			bar = Find("Bar").transform.localScale.x;
			texts.Add(Find("Completion").GetComponent<TextMesh>().text);
		}
		Assert.Equal(new[] { "LOADING ... 0 %", "LOADING ... 30 %", "LOADING ... 60 %" }, texts);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(500, Money);
		Assert.Equal(10, Gas);
		Assert.Empty(Errors());
	}

	[Fact]
	public void HangarShowsTheRowTheMarksAndSixOwnPlusFourLockedMissions()
	{
		StartToMenu();
		// The row runs from Aircraft 01 to Aircraft 16; the first carries the free mark and starts
		// selected, the second does not.
		Assert.Equal("Cessna 172", Text("Aircraft 01", "LabelAircraft"));
		Assert.Equal("Antonov Military", Text("Aircraft 16", "LabelAircraft"));
		Assert.True(Marked("Aircraft 01", "FreeLabel"));
		Assert.False(Marked("Aircraft 02", "FreeLabel"));
		Assert.True(Shown("Aircraft 01", "Selected"));
		Assert.Equal("$500", Text("Money"));
		Assert.Equal("Fuel_10", Of<UISprite>("Fuel").spriteName);
		// Slots 1 to 6 hold the selected aircraft's own missions, with backgrounds Cessna172_0 to
		// Cessna172_5, and slots 7 to 10 show as locked.
		for (int i = 1; i <= 10; i++)
		{
			string mission = "Mission " + i.ToString("00");
			Assert.Equal(i > 6, Shown(mission, "Locked"));
			Assert.Equal(i <= 6, Of<UISprite>(mission, "Background").spriteName == "Cessna172_" + (i - 1));
		}

		// Picking an unowned aircraft swaps the hangar model, locks its missions, shows the buy
		// button and stores its zero-based index, 1 for the second slot.
		Click("Aircraft 02");
		Assert.True(Find("Hangar Beech Musketeer").activeSelf);
		Assert.False(Find("Hangar Cessna172").activeSelf);
		Assert.Equal("Beech Musketeer", Text("AircraftName"));
		Assert.True(Shown("Mission 01", "Locked"));
		Assert.True(Find("BuyAircraft").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt(MainMenuController1.SELECTED_AIRCRAFT));

		// a drag over the rotation area orbits the shown aircraft's camera and lifts it
		Transform camera = GameObject.Find("Aircraft Camera").transform;
		float yaw = camera.parent.eulerAngles.y, height = camera.localPosition.y;
		// A drag from the screen centre 200 pixels left and down. The button is released without a
		// frame, and the next half second plays the orbit out; its yaw change must land between 20
		// and 180 degrees.
		Mouse(true, 960, 540);
		Mouse(true, 760, 340);
		Input.SetMouseButton(false);
		EngineLoop.Run(0.5f);
		Assert.InRange(camera.parent.eulerAngles.y - yaw, 20, 180);
		Assert.True(camera.localPosition.y > height);
		Assert.Empty(Errors());
	}

	[Fact]
	public void HangarMissionFirstTapSelectsSecondLaunchesAndWithoutGasTurnsMoneyIntoGas()
	{
		StartToMenu();
		// The first tap only selects the slot; the second launches and takes one gas, 10 to 9.
		Click("Mission 01");
		Assert.True(Shown("Mission 01", "Selected"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Click("Mission 01");
		EngineLoop.Run(0.2f);
		Assert.Equal("CenaBoeing", Application.loadedLevelName);
		Assert.Equal("XLES", MissionGenerator.getCurrentMission().aeroportoFinal);
		Assert.Equal(9, Gas);

		// With gas emptied, launching mission 02 on 500 points leaves both balances at 0 and
		// stores the zero-based mission index 1.
		Unibiller.DebitBalance("Gas", 9);
		Reopen(false);
		Click("Mission 02");
		Click("Mission 02");
		EngineLoop.Run(0.2f);
		Assert.Equal("CenaBoeing", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt(MainMenuController.CURRENT_MISSION));
		Assert.Equal(0, Money);
		Assert.Equal(0, Gas);
	}

	[Fact]
	public void HangarTogglesFullScreenAndTheBackButtonClosesAPopUpOrQuits()
	{
		StartToMenu();
		Camera camera = GameObject.Find("Aircraft Camera").GetComponent<Camera>();
		Vector3 buy = Find("BuyAircraft").transform.localPosition;
		// Full screen widens the aircraft camera to the whole screen, hides the row and background
		// camera and moves the buy button to PivotBuyAircraft; window mode sets the camera back at
		// y 0.4 and the button at its saved place.
		Click("FullScreen");
		Assert.Equal(new Rect(0, 0, 1, 1), camera.rect);
		Assert.False(Find("AircraftRow").activeSelf);
		Assert.False(Find("BackgroundCamera").activeSelf);
		Assert.Equal(Find("PivotBuyAircraft").transform.localPosition, buy);
		Click("WindowMode");
		Assert.Equal(0.4f, camera.rect.y);
		Assert.True(Find("AircraftRow").activeSelf);
		Assert.Equal(buy, Find("BuyAircraft").transform.localPosition);

		// The back key is tested as on Android. The first escape press closes the open pop-up and
		// brings back the main panel without quitting; after a release frame, a second press with
		// nothing open requests quit.
		Application.platform = RuntimePlatform.Android;
		Click("MoreMoney");
		Assert.True(Find("PopUpBuyMoreMoney").activeSelf);
		Input.SetKey("escape", true);
		EngineLoop.Frame();
		Input.SetKey("escape", false);
		EngineLoop.Frame();
		Assert.True(Find("MainPanel").activeSelf);
		Assert.False(Find("PopUpBuyMoreMoney").activeSelf);
		Assert.False(Application.quitRequested);
		Input.SetKey("escape", true);
		EngineLoop.Frame();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void LockedMissionPopUpBorrowsItsAircraftAndBuysWithMoneyOrOffersMoney()
	{
		StartToMenu();
		// One more second, the wait after which the store test finds the biller ready, so the pack
		// price label can hold the store's localized price.
		EngineLoop.Run(1);
		// slot 8 holds another aircraft's mission: the hangar shows that aircraft until the pop-up closes
		string background = Of<UISprite>("Mission 08", "Background").spriteName;
		// The background sprite is the prefab name, an underscore and an index, so Cessna172_0
		// gives Cessna172; slot 8's sprite yields another aircraft's prefab.
		string prefab = background.Substring(0, background.LastIndexOf('_'));
		Click("Mission 08");
		Assert.True(Find("PopUpBuyAircraft").activeSelf);
		Assert.False(Find("MainPanel").activeSelf);
		Assert.True(Find("Hangar " + prefab).activeSelf);
		Assert.False(Find("Hangar Cessna172").activeSelf);
		// The pop-up's texts must match that aircraft's entry in the mission file: its name, its
		// group's pack title, a bullet line in the pack list and the group pack's store price.
		MissionPlane plane = MissionGenerator.loadMissionFile().Cast<MissionPlane>().Single(p => p.prefabName == prefab);
		Assert.Equal(plane.name, Text("AircraftName"));
		Assert.Equal("Full " + plane.group + " Aircraft pack", Text("PackName"));
		Assert.Contains("•" + plane.name, Text("PackAircraft"));
		Assert.Equal(Unibiller.AllPurchasableItems.Single(i => i.name == plane.group + " Pack").localizedPriceString, Text("PackPrice"));
		Click("ClosePopUp");
		Assert.True(Find("Hangar Cessna172").activeSelf);
		Assert.False(Find("Hangar " + prefab).activeSelf);
		Assert.True(Find("MainPanel").activeSelf);

		// the Beech Musketeer costs 3000: 500 short of it offers the first money pack above 2500
		Click("Aircraft 02");
		Click("Mission 01");
		// Holding 500 of 3000, the first tap requests a money pack and buys nothing. After 2500
		// more, exactly 3000, the second tap pays, leaving 0, unlocks the missions and closes the
		// pop-up.
		Click("BuyAircraftWithMoney");
		Assert.Equal(new[] { "fs.points.5000" }, Bought());
		Assert.False(Owns("Beech Musketeer"));
		Unibiller.CreditBalance("F.S. Points", 2500);
		Click("BuyAircraftWithMoney");
		Assert.True(Owns("Beech Musketeer"));
		Assert.Equal(0, Money);
		Assert.False(Shown("Mission 01", "Locked"));
		Assert.False(Find("PopUpBuyAircraft").activeSelf);
		Assert.False(Find("BuyAircraft").activeSelf);
		Assert.Empty(Errors());
	}

	[Fact]
	public void GridBrowsesMissionsWithWrapShowsMarksAndReplacesThePreview()
	{
		// Completion is stored under MISSION_COMPLETED plus prefab plus zero-based index, here the
		// Cessna's first mission; the cargo pack's ownership is a separate flag.
		PlayerPrefs.SetInt(MissionCreator.MISSION_COMPLETED + "Cessna1720", 1);
		PlayerPrefs.SetInt(UnibillController.OWN_CARGO_PACK, 1);
		GridMenu();
		Assert.True(Marked("Aircraft 01", MainMenuController.OWN_AIRCRAFT));
		Assert.True(Marked("Aircraft 01", MainMenuController.SELECTION));
		Assert.False(Marked("Aircraft 02", MainMenuController.OWN_AIRCRAFT));
		Assert.True(Marked("Pack Cargo", MainMenuController.OWN_AIRCRAFT));
		Assert.False(Marked("Pack Small", MainMenuController.OWN_AIRCRAFT));
		// Browsing wraps: Previous from the first mission shows 6, which is locked, and Next goes
		// back to 1.
		Assert.Equal("1 of 20", Text("MissionCount"));
		Assert.True(Find("MissionCompleted").activeSelf);
		Assert.False(Find("MissionLocked").activeSelf);
		Click("PreviousMission");
		Assert.Equal("6 of 20", Text("MissionCount"));
		Assert.True(Find("MissionLocked").activeSelf);
		Assert.False(Find("MissionCompleted").activeSelf);
		Click("NextMission");
		Assert.Equal("1 of 20", Text("MissionCount"));

		PlaneTween tween = Of<PlaneTween>("PlaneTween");
		GameObject first = tween.airplane;
		// Choosing another aircraft destroys the old preview, which Unity's == then reports as
		// null. The new preview must reach the tween's end point within two seconds, and an
		// unowned pick shows BuyNow instead of FlyNow.
		Click("Aircraft 05");
		Assert.True(first == null);
		Assert.Equal("BAE 147", Text("PlaneName"));
		Assert.True(Find("BuyNow").activeSelf);
		Assert.False(Find("FlyNow").activeSelf);
		EngineLoop.Run(2);
		Vector3 at = tween.airplane.transform.position, end = tween.endPoint.position;
		Assert.Equal(end, at);
		Assert.Empty(Errors());
	}

	[Fact]
	public void GridKeepsWeatherPerMissionBuysGasWithMoneyAndFliesNow()
	{
		// Unlocks the Cessna's second mission, index 1.
		PlayerPrefs.SetInt(MissionCreator.MISSION_UNLOCKED + "Cessna1721", 1);
		GridMenu();
		// Each Weather tap advances the shown mission's value, kept per mission under WEATHER plus
		// prefab plus index. One tap on mission 0 gives 1, weatherCloud; mission 1 starts clear
		// and two taps give 2, while mission 0 keeps its cloud.
		Click("Weather");
		Assert.Equal("weatherCloud", Of<UISprite>("Weather").spriteName);
		Click("NextMission");
		Assert.Equal("weatherClear", Of<UISprite>("Weather").spriteName);
		Click("Weather");
		Click("Weather");
		Assert.Equal(2, PlayerPrefs.GetInt(MissionCreator.WEATHER + "Cessna1721"));
		Click("PreviousMission");
		Assert.Equal("weatherCloud", Of<UISprite>("Weather").spriteName);
		Assert.Equal(1, PlayerPrefs.GetInt(MissionCreator.WEATHER + "Cessna1720"));

		// From 8 gas, MoreGas turns 100 points into one gas: 500 to 400, 8 to 9, shown as Fuel_09.
		// Flying mission 0 then spends one, and its stored cloud weather shows in the flight
		// scene.
		Unibiller.DebitBalance("Gas", 2);
		Click("MoreGas");
		Assert.Equal(9, Gas);
		Assert.Equal(400, Money);
		Assert.Equal("Fuel_09", Of<UISprite>("Fuel").spriteName);
		Click("FlyNow");
		EngineLoop.Run(0.2f);
		Assert.Equal("CenaBoeing", Application.loadedLevelName);
		Assert.Equal(8, Gas);
		Assert.Equal(0, PlayerPrefs.GetInt(MainMenuController.CURRENT_MISSION));
		Assert.True(Find("SomeClouds").activeSelf);
		Assert.False(Find("ClearSky").activeSelf);
	}

	[Fact]
	public void StorePricesShowInTheHangarOnceTheBillerIsReady()
	{
		StartToMenu();
		// Before the biller is ready the price label reads Buy; after a second it shows the
		// store's price.
		Click("Aircraft 03");
		Assert.Equal("Buy", Text("BuyAircraft", "LabelPrice"));
		EngineLoop.Run(1);
		Assert.True(UnibillController.isBillerReady);
		Assert.Equal("$1.99", Text("BuyAircraft", "LabelPrice"));
	}

	[Fact]
	public void EveryBuyButtonStartsItsItemTheStoreAnswersUnpaidAndRestoreAsksIt()
	{
		StartToMenu();
		Click("Aircraft 04");
		// With the unowned Aircraft 04 chosen, taps that only open or close pop-ups request
		// nothing, so the ten expected ids pair in order with the hangar's buy taps.
		foreach (string b in new[] { "BuyAircraft", "RemoveAds", "Mission 01", "BuyPack", "BuyAircraftInStore", "ClosePopUp", "MoreMoney" }) Click(b);
		foreach (string b in new[] { "5000", "12000", "25000", "65000", "140000", "Gas" }) Click("Buy " + b);
		Assert.Equal(new[] { "fs.aircraft.a320", "fs.noads", "fs.pack.comercial", "fs.aircraft.a320", "fs.points.5000", "fs.points.12000", "fs.points.25000", "fs.points.65000", "fs.points.140000", "fs.gas" }, Bought());

		// The log is cleared once the grid is up, so Bought sees only the grid's requests. Both
		// balances are emptied, so MoreGas and FlyNow each end in a gas request.
		Reopen(true);
		Debug.lines.Clear();
		Unibiller.DebitBalance("Gas", 10);
		Unibiller.DebitBalance("F.S. Points", 500);
		Click("Aircraft 11");
		foreach (string b in new[] { "BuyNow", "Pack Small", "Pack Comercial", "Pack Cargo", "Pack Army", "RemoveAds", "MoreGas", "Aircraft 01", "FlyNow", "Restore" }) Click(b);
		Assert.Equal(new[] { "fs.aircraft.f86saber", "fs.pack.small", "fs.pack.comercial", "fs.pack.cargo", "fs.pack.army", "fs.noads", "fs.gas", "fs.gas" }, Bought());
		// The store answers every request unpaid: each request has a failure line, nothing becomes
		// owned, ads stay on and both balances stay at 0.
		Assert.Equal(Bought().Length, Lines("Purchase failed: ").Length);
		Assert.Contains("Store: no purchases to restore", Debug.lines);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(Owns("A320") || Owns("F-86 Saber") || Owns("Beech Musketeer"));
		Assert.True(PublishManager.showAds());
		Assert.Equal(0, Money + Gas);
		Assert.Empty(Errors());
	}

	[Fact]
	public void CompletedPurchasesUnlockAndRefreshTheHangar()
	{
		StartToMenu();
		Click("Aircraft 02");
		// CompletePurchase plays a successful store answer; the open hangar must unlock and
		// refresh at once, with no frame run.
		Unibiller.CompletePurchase("fs.aircraft.beechmusketeer");
		Assert.True(Owns("Beech Musketeer"));
		Assert.False(Shown("Mission 01", "Locked"));
		Assert.False(Find("BuyAircraft").activeSelf);

		Click("Aircraft 03");
		Click("Mission 01");
		Click("BuyPack");
		// The small pack makes the Learjet owned, closes the pop-up and unlocks the shown
		// missions.
		Unibiller.CompletePurchase("fs.pack.small");
		Assert.True(Owns("Learjet60xr"));
		Assert.False(Find("PopUpBuyAircraft").activeSelf);
		Assert.False(Shown("Mission 01", "Locked"));

		// The 5000 points add to 500 and show as $5,500; the no-ads item removes the banner and
		// the RemoveAds button.
		Unibiller.CompletePurchase("fs.points.5000");
		Assert.Equal("$5,500", Text("Money"));
		Unibiller.CompletePurchase("fs.noads");
		Assert.Null(AdMob.banner);
		Assert.False(Find("RemoveAds").activeSelf);
		Assert.False(PublishManager.showAds());
		Assert.Empty(Errors());
	}

	[Fact]
	public void CompletedPurchasesUnlockAndRefreshTheGrid()
	{
		GridMenu();
		// In the grid a frame runs after each aircraft or pack purchase before its mark is read;
		// the army pack also marks Aircraft 16, the Antonov.
		Unibiller.CompletePurchase("fs.aircraft.a320");
		EngineLoop.Frame();
		Assert.True(Marked("Aircraft 04", MainMenuController.OWN_AIRCRAFT));
		Unibiller.CompletePurchase("fs.pack.army");
		EngineLoop.Frame();
		Assert.True(Marked("Pack Army", MainMenuController.OWN_AIRCRAFT));
		Assert.True(Marked("Aircraft 16", MainMenuController.OWN_AIRCRAFT));
		Unibiller.CompletePurchase("fs.noads");
		Assert.True(Marked("RemoveAds", MainMenuController.OWN_AIRCRAFT));
		Assert.Null(AdMob.banner);
		Assert.Empty(Errors());
	}

	[Fact]
	public void EachSceneStandsTheBannerWhereItsScriptSaysUntilNoAdsIsOwned()
	{
		// A stored Unibill purchase flag alone does not stop ads: the banner still stands in the
		// hangar.
		PlayerPrefs.SetInt("Unibill.purchases.fs.noads", 1);
		StartToMenu();
		// Each scene places the banner itself: bottom left in the hangar, top centre in flight and
		// top right in the grid, with two interstitials logged over these loads and none after the
		// no-ads purchase.
		Assert.Equal(AdMobAdPlacement.BottomLeft, AdMob.banner);
		Click("Mission 01");
		Click("Mission 01");
		EngineLoop.Run(0.2f);
		Assert.Equal(AdMobAdPlacement.TopCenter, AdMob.banner);
		Reopen(true);
		Assert.Equal(AdMobAdPlacement.TopRight, AdMob.banner);
		Assert.Equal(2, Lines("AdMob: interstitial").Length);

		Unibiller.CompletePurchase("fs.noads");
		Reopen(false);
		Assert.Null(AdMob.banner);
		Assert.False(Find("RemoveAds").activeSelf);
		Assert.Equal(2, Lines("AdMob: interstitial").Length);
	}

	// ---- rules ----

	[Fact]
	public void LoadingWithNoSceneNamedOpensTheMenu()
	{
		// Loading opened directly, with TO_LOAD never set, must still end in MainMenu.
		EngineLoop.LoadLevel("Loading");
		EngineLoop.Run(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void PackPriceIsTwentyPercentOffOnlyWhileMoreThanOneIsLocked()
	{
		StartToMenu();
		// For example, the locked Beech at 3000 plus the Learjet at 8000 make 11000, and 20 % off
		// gives 8800. With only the Learjet locked it costs its full 8000, and with none locked
		// the price is 0.
		MainMenuController1 menu = MainMenuController1.sharedInstace();
		// Small pack: Cessna free, Beech 3000, Learjet 8000
		Assert.Equal("8800", menu.getPackPrice(menu.getPackAircraftList("Small")));
		PlayerPrefs.SetInt("OWNBeech Musketeer", 1);
		Assert.Equal("8000", menu.getPackPrice(menu.getPackAircraftList("Small")));
		PlayerPrefs.SetInt("OWNLearjet60xr", 1);
		Assert.Equal("0", menu.getPackPrice(menu.getPackAircraftList("Small")));
	}

	[Fact]
	public void FormatPriceInsertsOnlyTheLastThousandsComma()
	{
		// Both menu controllers' formatters must agree. Three digits get only the dollar sign, and
		// for seven digits only the comma before the last three appears.
		foreach (System.Func<string, string> format in new System.Func<string, string>[] { MainMenuController1.formatPrice, MainMenuController.formatPrice })
		{
			Assert.Equal("$999", format("999"));
			Assert.Equal("$12,000", format("12000"));
			Assert.Equal("$1500,000", format("1500000"));
		}
	}

	[Fact]
	public void LaunchDebitsGasAboveTheTankAlongWithTheTrip()
	{
		StartToMenu();
		// 10 plus 4 gives 14, above the tank of 10, and launching mission 04 leaves 8. In the grid
		// 8 plus 6 is again 14, and FlyNow on the first mission leaves 9.
		Unibiller.CreditBalance("Gas", 4);
		Click("Mission 04");
		Click("Mission 04");
		EngineLoop.Run(0.2f);
		Assert.Equal(8, Gas);

		Unibiller.CreditBalance("Gas", 6);
		Reopen(true);
		Click("FlyNow");
		Assert.Equal(9, Gas);
	}

	[Fact]
	public void NegativeMoneyIsToppedUpByEachMenuItsOwnWayAndLowGasShowsItsDigit()
	{
		// The balances change once Splash has gone, before the menu is up. The hangar leaves the
		// points at -100 and shows 7 gas as Fuel_07, with a leading zero; reopening as the grid
		// brings the points to 0.
		EngineLoop.LoadLevel("Splash");
		while (Application.loadedLevelName == "Splash") EngineLoop.Frame();
		Unibiller.CreditBalance("F.S. Points", -1100);
		Unibiller.DebitBalance("Gas", 3);
		EngineLoop.Run(0.5f);
		Assert.Equal(-100, Money);
		Assert.Equal("Fuel_07", Of<UISprite>("Fuel").spriteName);
		Reopen(true);
		Assert.Equal(0, Money);
	}

	[Fact]
	public void MoneyShortOfEveryPackOffersNothing()
	{
		StartToMenu();
		// 141000 less the 500 held is 140500, more than the largest money pack of 140000, so no
		// pack is requested and buyAircraft returns false.
		Assert.False(AircraftPurchaseController.sharedInstace().buyAircraft("F-22", 141000));
		Assert.Empty(Bought());
		Assert.Equal(500, Money);
	}
}

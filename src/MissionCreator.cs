/*
 * Sets up a flight mission when the scene starts and tracks its completion. Start takes the
 * mission held by MissionGenerator, or picks one from the mission file when none is set.
 * loadMissionInfo then resolves the mission's weather, aircraft prefab, departure and arrival
 * airports and departure waypoint into fields and statics. The aircraft is spawned only when that
 * waypoint is found. A runway name matching the arrival airport records progress in PlayerPrefs,
 * then timed Invokes credit the reward and return to the main menu.
 */
using UnityEngine;
using System.Collections;

public class MissionCreator : MonoBehaviour {

	public Methereology MethereologyStatus;

	public static string WEATHER = "WEATHER";
	public static string MISSION_COMPLETED = "MISSION_COMPLETED";
	public static string MISSION_UNLOCKED = "MISSION_UNLOCKED";
	public static string MISSION_TO_PLAY = "MISSION_TO_PLAY";

	public enum Methereology
	{
		notset = -1,
		clear,
		someclouds,
		rain,
		thunderStorm
	}

	public GameObject missionCompletedText;
	private Waypoint point;
	private GameObject planeToSpawn;
	private Airport[] lstAirports;
	private bool missionCompleted;

	/// <summary>
	/// Static, so other scripts can read the current mission and its airports without a reference
	/// to this component; loadMissionInfo sets them.
	/// </summary>
	public static Airport initialAirport;
	public static Airport finalAirport;
	public static Mission mission;

	/// <summary>
	/// Index into the mission file's list of planes, read only by loadRandom.
	/// </summary>
	public int planeOnDevelopment;


	/// <summary>
	/// Start this instance.
	/// </summary>
	void  Start () {
		
		Application.targetFrameRate = 60;
		Resources.UnloadUnusedAssets();

		// Se eu n tenho uma missão definida, faço uma random aqui
		if (MissionGenerator.getCurrentMission() == null) {
			loadRandom();
		} else if (loadMissionInfo(MissionGenerator.getCurrentMission())) { 

			if (PublishManager.showAds()) {
				AdMobUIManager.sharedInstace().hideBanner();
				AdMobUIManager.sharedInstace().placement = AdMobAdPlacement.TopCenter;
				AdMobUIManager.sharedInstace().createBanner();
			}

			LoadingManager loaderManager = gameObject.GetComponent<LoadingManager>();
			loaderManager.firstThingsFirst();
//			instantiate
			Quaternion rot = point.transform.rotation;
			rot.x = 0;
			rot.z = 0;
			Instantiate(planeToSpawn, new Vector3(point.transform.position.x, planeToSpawn.transform.position.y, point.transform.position.z), rot);
			
		}
	}


	/// <summary>
	/// Loads the random.
	/// </summary>
	void loadRandom(){
		ArrayList arrMissions = MissionGenerator.loadMissionFile();

		// Picks the plane at index planeOnDevelopment, then its second mission (index 1), not the
		// first.
		MissionPlane plane = (MissionPlane) arrMissions[planeOnDevelopment];
		
		Mission m = (Mission)plane.missions[1];
		
		if (loadMissionInfo(m)) {
			
			LoadingManager loaderManager = gameObject.GetComponent<LoadingManager>();
			loaderManager.firstThingsFirst();
			//			instantiate
			Quaternion rot = point.transform.rotation;
			rot.x = 0;
			rot.z = 0;
			Instantiate(planeToSpawn, new Vector3(point.transform.position.x, planeToSpawn.transform.position.y, point.transform.position.z), rot);
		}
	}


	/// <summary>
	/// Loads the mission info.
	/// </summary>
	/// <returns><c>true</c>, if mission info was loaded, <c>false</c> otherwise.</returns>
	/// <param name="mission_">Mission_.</param>
	public bool loadMissionInfo(Mission mission_)
	{
		//Set mission globally as current
		mission = mission_;
		MissionGenerator.setCurrentMission(mission);
		
		// Clima
		int currentWheater = (int)MethereologyStatus;
		// A weather chosen in the Inspector is used as is; with notset, the value stored under
		// WEATHER in PlayerPrefs is what reaches TimeOfTheDay, since the last assignment replaces
		// the mission's parsed value.
		if(currentWheater==(int)Methereology.notset){
			currentWheater = int.Parse(mission.wheater);
			currentWheater =  currentWheater>=2?1:currentWheater;
			currentWheater =   PlayerPrefs.GetInt(WEATHER);
		}
		
		TimeOfTheDay.wheater = currentWheater;
		
		// Print Mission Info
		string missionInfoLabel = mission.missionPlane.prefabName;
		missionInfoLabel += " InitAt: " + mission.aeroportoInicial;
		missionInfoLabel += " Direction: " + mission.direction;
		missionInfoLabel += " EndAt: " + mission.aeroportoFinal;
		missionInfoLabel += " Landing Runway: " + mission.landingRunway;
		Debug.Log("Mission: " + missionInfoLabel);
		
		// Load components
		MissionGenerator missionGenerator = gameObject.GetComponent<MissionGenerator>();
		// The prefab path is "Aircraft/" plus the plane's prefab name, looked up under Resources.
		planeToSpawn = (GameObject)Resources.Load("Aircraft/"+mission.missionPlane.prefabName);

		lstAirports = gameObject.GetComponentsInChildren<Airport>();			
		Airport temporaryIniatialAirport = null;
		// Airports are matched by exact, case-sensitive GameObject name among this object's
		// children.
		foreach (Airport a in lstAirports) {
			if (a.gameObject.name == mission.aeroportoInicial) {
				temporaryIniatialAirport = a;
				break;
			}
		}
		initialAirport = temporaryIniatialAirport;


		foreach(Airport a in lstAirports){
			if(a.gameObject.name == mission.aeroportoFinal){
				finalAirport = a;
				break;
			}
		}
		MissionGenerator.posicaoFinal = finalAirport.transform.position;

		// The departure waypoint is the child of the departure airport whose name equals
		// mission.direction; whether it is found alone decides the return value.
		Waypoint[] lstPoints = temporaryIniatialAirport.GetComponentsInChildren<Waypoint>();
		point = null;
	
		foreach(Waypoint p in lstPoints){
			if(p.gameObject.name == mission.direction){
				point = p;
				break;
			}
		}
		
		if(point!=null)
			return true;
		return false;

	}
	public bool checkMissionCompleted(string runway)
	{
		if(runway==null)
			return false;

		// Matching is a case-insensitive substring test, so a runway named "ABC_Runway2" counts
		// for final airport "abc".
		if(runway.ToLower().IndexOf(mission.aeroportoFinal.ToLower()) >= 0){	
			// A later touch on the runway, such as a bounce, pays no second reward.
			if(missionCompleted)
				return true;
			missionCompleted = true;
			// The reward appears 15 seconds after landing and the menu loads 8 seconds later, 23
			// seconds in all.
			Invoke("ativarMissionComplete", 15);
			int missionInPlay = PlayerPrefs.GetInt(MainMenuController.CURRENT_MISSION);
			// Example: prefab "P" on mission 3 sets MISSION_COMPLETEDP3 and MISSION_UNLOCKEDP4 to
			// 1 and MISSION_TO_PLAYP to 4.
			string id = MISSION_COMPLETED + mission.missionPlane.prefabName + missionInPlay ;
			PlayerPrefs.SetInt(id , 1);
			id = MISSION_UNLOCKED +mission.missionPlane.prefabName + (missionInPlay + 1);
			PlayerPrefs.SetInt(id, 1);
			Debug.Log("Mission Complete! Landed on right airport: " + runway);

			id = MISSION_TO_PLAY + mission.missionPlane.prefabName;
			PlayerPrefs.SetInt(id, missionInPlay + 1);
			
			PlayerPrefs.Save();
			return true;
		}
		return false;
	}
	
	public void ativarMissionComplete(){
		missionCompletedText.SetActive(true);
		// The reward is parsed from the current mission's reward string and credited to the "F.S.
		// Points" currency.
		Unibiller.CreditBalance("F.S. Points",int.Parse(MissionGenerator.getCurrentMission().reward));
		Invoke("GoToMainMenu", 8);
	}
	public void GoToMainMenu()
	{
		// The Loading scene is entered with "MainMenu" stored under TO_LOAD; Save writes it out
		// before the scene changes.
		PlayerPrefs.SetString ("TO_LOAD","MainMenu");


		PlayerPrefs.Save();
		Application.LoadLevel("Loading");
	}


	public Airport getAirportInitial()
	{
		// Re-reads the child airports on every call and returns null when no name matches.
		lstAirports = gameObject.GetComponentsInChildren<Airport>();
		
		foreach(Airport a in lstAirports){
			if(a.gameObject.name == mission.aeroportoInicial){
				return a;
			}
		}
		return null;
		
	}

	public Runway getTakeOffRunway()
	{
		Airport a = getAirportInitial();
		// The runway index is the mission's takeoffRunway string parsed as an int into the
		// airport's runways.
		return a.runways[int.Parse(mission.takeoffRunway)];
		
	}
	public Runway getLandingRunway()
	{
		Airport a = getAirportFinal();
		return a.runways[int.Parse(mission.landingRunway)];
		
	}

	public Airport getAirportFinal()
	{
		lstAirports = gameObject.GetComponentsInChildren<Airport>();
		
		foreach(Airport a in lstAirports){
			if(a.gameObject.name == mission.aeroportoFinal){
				return a;
			}
		}
		return null;
		
	}


}

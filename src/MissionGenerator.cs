/*
 * Builds and serves the flight mission list. In normal play it parses a bundled JSON asset into
 * planes, each grouped with its missions; when generateMissionFile is set, it instead generates
 * missions for every aircraft prefab under Resources "Aircraft/" and logs the resulting JSON.
 * Generation sorts prefabs by AircraftInfo.indice, draws airport pairs through getAirport, and
 * derives reward and fuel from the straight-line distance. Each mission is written as an array of
 * single-key objects, and loadMissionFile reads the same keys back through getValue, so the key
 * strings in both places must match. Shared state is static: the instance set in Awake, the cached
 * plane list and the mission chosen with setCurrentMission.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using Boomlagoon.JSON;

public class MissionGenerator : MonoBehaviour {

	/// <summary>
	/// JSON text parsed by loadMissionFile: a top-level array of missions, each an array of
	/// single-key objects like those built in Start.
	/// </summary>
	public TextAsset missionJSON;
	
	/// <summary>
	/// Filled only in generation mode, from child Airport components; getAirport draws from it, so
	/// it is null outside that mode.
	/// </summary>
	private ArrayList aeroportos;
	public bool generateMissionFile;
	
	/// <summary>
	/// Missions generated per aircraft; the engine-failure rule only fires when this is above
	/// three.
	/// </summary>
	private int numeroMissioes = 20;
	
	public static bool isCreated = false;
	public static Vector3 posicaoFinal = new Vector3(1000, 1000, 1000);
	
	/// <summary>
	/// Built on the first loadMissionFile call; later calls return this same list without
	/// reparsing.
	/// </summary>
	private static ArrayList lstMissionPlanes;
	
	/// <summary>
	/// Static, so the selected mission outlives this component and is visible to any caller of
	/// getCurrentMission.
	/// </summary>
	private static Mission currentMission;

	/// <summary>
	/// Set in Awake; the static loadMissionFile reads missionJSON through it, so it must not run
	/// before some instance has woken.
	/// </summary>
	private static MissionGenerator instance;

	void Awake() {
		instance = this; 
	}
	public static MissionGenerator sharedInstance() {
		return instance;
	}

	// Use this for initialization
	void Start () {

		isCreated = true;
		// Clears any global audio pause when this scene starts.
		AudioListener.pause = false;
		
		if(generateMissionFile == false) {
			loadMissionFile();
		} else {
			aeroportos = new ArrayList();
			
			// GetComponentsInChildren also includes an Airport on this GameObject itself.
			Airport[] aeropos = gameObject.GetComponentsInChildren<Airport>();
			foreach(Airport a in aeropos) {
				aeroportos.Add(a);
			}
			
			JSONArray fullArray = new JSONArray();
			// A fixed seed makes generation repeatable: the same airports and prefabs yield the
			// same output.
			int seed = 0;
			Random.seed = seed;
			
			/*
			 * Esse bloco de código, serve para fazer um sort por tipp de plano (receber o objetos
			 * na ordem que o xml foi criado
			 */
			Object[] objs = Resources.LoadAll("Aircraft/");
			
			// Pre-filled in load order, then overwritten below in indice order.
			Aircraft[] objects = new Aircraft[objs.Length];
			for ( int i = 0; i < objects.Length; i++ )
			{
				GameObject go = (GameObject)objs[i];
				objects[i] = go.GetComponent<Aircraft>();
			}
			// Each pass over the prefabs puts the one whose indice equals cont2 into that slot,
			// and several can land in one pass when they appear in ascending order. The loop ends
			// only after indices 0 through objs.Length-1 have each been found, e.g. indices 0, 1
			// and 2 for three prefabs.
			int cont2 = 0;
			while(true)
			{	
				for ( int i = 0; i < objs.Length; i++ )
				{
					GameObject go = (GameObject)objs[i];
					AircraftInfo info = go.GetComponent<AircraftInfo>();
					if(info.indice == cont2)
					{
						objects[cont2] = go.GetComponent<Aircraft>();
						cont2++;
					}
						
				}
				if(cont2 >= objs.Length)
					break;
			}
			foreach ( Aircraft a in objects )
			{
				int cont = 0;
				bool engineFail = false;
				
				JSONArray jarrayA = new JSONArray();
				
				// Airport pairs already used by this aircraft, stored as "takeoff-landing"
				// strings.
				ArrayList randMissions = new ArrayList();
				
				for(int i = 0; i < numeroMissioes; i++) {
					
					JSONArray jarray = new JSONArray();
					
					JSONObject jPlanoObj = new JSONObject();
					jPlanoObj.Add("Plane", new JSONValue(a.name));
					
					AircraftInfo info = a.GetComponent<AircraftInfo>();
					
					JSONObject jPlanoName = new JSONObject();
					jPlanoName.Add("Name", new JSONValue(info.aircraftName));
					
					// The takeoff airport must suit the aircraft group; the landing airport only
					// has to differ from it by name (see getAirport).
					Airport aeroportoTakeOff = getAirport("pega qualquer um", (int) info.aircraftGroup ,true); // Get aeroporto para takeoff
					Airport aeroportoLanding = getAirport(aeroportoTakeOff.name, (int) info.aircraftGroup,false); // Diferente do aeroporto de takeoff
					int retries = 0;
					while(true)
					{
						bool achou = false;
						foreach(string item in randMissions)
						{
							// A pair counts as used when any stored string contains both names, so
							// the reverse pair B-A matches A-B, as does a name that merely
							// contains another. After 100 rejected rounds the last draw is kept
							// even if it repeats.
							if(item.IndexOf(aeroportoTakeOff.name) >=0 && item.IndexOf(aeroportoLanding.name) >= 0)
							{
								aeroportoTakeOff = getAirport("pega qualquer um", (int) info.aircraftGroup ,true); // Get aeroporto para takeoff
								aeroportoLanding = getAirport(aeroportoTakeOff.name, (int) info.aircraftGroup, false);
								achou = true;
							}
						}
						if(achou)
						{
							retries++;
						}
						if(!achou || retries >= 100)
						{
							break;
						}
					}
					randMissions.Add(aeroportoTakeOff.name+"-"+aeroportoLanding.name);
					
					// The two runway indices are drawn independently; only the takeoff runway
					// supplies Direction.
					int landingRunway = Random.Range(0, aeroportoLanding.runways.Length); // Numero aleatório para runway de pouso
					int takeOffRunway = Random.Range(0, aeroportoTakeOff.runways.Length); // Numero aleatório para runway de TakeOff
					
					Runway takeOff = aeroportoTakeOff.runways[takeOffRunway];
					
					// Random.Range(0, 100) yields 0..99, half of them even, so each runway end is
					// picked with even odds.
					string direction = (Random.Range(0, 100)%2 ==0)?(takeOff.top):(takeOff.down);
					

					int info_group = (int) info.aircraftGroup;
					
					string planeGroup = ( info_group == 0) ? "Small" : 
						              ( info_group == 1) ? "Comercial" :
						              ( info_group == 2) ? "Cargo" : "Jet";
					
					
					// engineFail turns true on the first mission past index 2 whatever the coin
					// toss, so only the fourth mission (i == 3) can carry an engine failure, with
					// even odds.
					bool missionEngineFail = false;
					if(engineFail == false && i>2) {
						missionEngineFail = (Random.Range(0,100)%2 == 0);
						engineFail = true;
					}
					
					
					// Straight-line world distance, truncated to int; this one value drives
					// reward, fuel and the sort below.
					int mindistance = (int) Vector3.Distance(aeroportoTakeOff.transform.position, aeroportoLanding.transform.position);
					
					JSONObject jAeroportoStart = new JSONObject();
					jAeroportoStart.Add("Aeroporto-start", new JSONValue(aeroportoTakeOff.gameObject.name));
					
					JSONObject jAeroportoFinish = new JSONObject();
					jAeroportoFinish.Add("Aeroporto-finish", new JSONValue(aeroportoLanding.gameObject.name));
					
					JSONObject jTakeOffRunway = new JSONObject();
					jTakeOffRunway.Add("TakeOffRunway", new JSONValue(takeOffRunway));
					
					JSONObject jDirection = new JSONObject();
					jDirection.Add("Direction", new JSONValue(direction));
					
					JSONObject jLandingRunway = new JSONObject();
					jLandingRunway.Add("LandingRunway", new JSONValue(landingRunway));
					
					JSONObject jEngineStatus = new JSONObject();
					jEngineStatus.Add("EngineStatus", new JSONValue((missionEngineFail)?("fail"):("ok")));
					
					JSONObject jWeather = new JSONObject();
					// The int overload's upper bound is exclusive, so weather is 0..3; the key
					// spelling must match the one loadMissionFile reads.
					jWeather.Add("Wheater", new JSONValue(Random.Range(0,4)));
					
					JSONObject jMinDistance = new JSONObject();
					jMinDistance.Add("Mission-distance", new JSONValue(mindistance));
					
					JSONObject jReward = new JSONObject();
					jReward.Add("Mission-reward", new JSONValue(getReward(info, mindistance)));
					
					JSONObject jFuel = new JSONObject();
					jFuel.Add("Mission-fuel", new JSONValue(getFuel(info, mindistance)));
					
					JSONObject jPrice = new JSONObject();
					jPrice.Add("Price", new JSONValue(info.price));
					
					JSONObject jGroup = new JSONObject();
					jGroup.Add("Plane-Group", new JSONValue(planeGroup));
					
					
					
					// getValue finds entries by key, so array order doesn't matter to the reader.
					JSONValue j_plane = new JSONValue(jPlanoObj);
					JSONValue j_name = new JSONValue(jPlanoName);
					JSONValue j_aeroportoStart = new JSONValue(jAeroportoStart);
					JSONValue j_aeroportoFinish = new JSONValue(jAeroportoFinish);
					JSONValue j_takeOffRunway = new JSONValue(jTakeOffRunway);
					JSONValue j_direction = new JSONValue(jDirection);
					JSONValue j_landingRunway = new JSONValue(jLandingRunway);
					JSONValue j_engineStatus = new JSONValue(jEngineStatus);
					JSONValue j_weather = new JSONValue(jWeather);
					JSONValue j_distance = new JSONValue(jMinDistance);
					JSONValue j_reward = new JSONValue(jReward);
					JSONValue j_fuel = new JSONValue(jFuel);
					JSONValue j_price = new JSONValue(jPrice);
					JSONValue j_group = new JSONValue(jGroup);
					
					
					jarray.Add(j_plane);
					jarray.Add(j_name);
					jarray.Add(j_aeroportoStart);
					jarray.Add(j_aeroportoFinish);
					jarray.Add(j_takeOffRunway);
					jarray.Add(j_direction);
					jarray.Add(j_landingRunway);
					jarray.Add(j_engineStatus);
					jarray.Add(j_weather);
					jarray.Add(j_distance);
					jarray.Add(j_reward);
					jarray.Add(j_fuel);
					jarray.Add(j_price);
					jarray.Add(j_group);
					
					jarrayA.Add(jarray);
				}
				
				// Moves this aircraft's missions into fullArray. The first three picks each take
				// the shortest distance that differs from the previous pick; after that lastCheck
				// is false and missions are taken from the front in generation order. With
				// distances 500, 300, 300, 800 the picks are the first 300, then 500 (the other
				// 300 equals the last pick), then the second 300, then 800.
				bool firstOrderingLoop = false;
	
				float lastMissionSize = 0;
				bool lastCheck = true;
				int orderedCount = 0;
				int orderedLowestMissionSize;
				while(!firstOrderingLoop){
					int orderedLowestMissionIndex = 0;
					orderedLowestMissionSize = 999999;
					int missionSizeToCompare = 0;
					int totalJSONArray = jarrayA.Length;
					// With one entry left it is still added below, and the loop exits afterwards.
					if(totalJSONArray == 1) {
						firstOrderingLoop = true;
					} else if(lastCheck) {						
						for(int i=0; i < totalJSONArray; ++i){
							JSONValue missionJSON = jarrayA[i];
							JSONArray anArray = missionJSON.Array;
							missionSizeToCompare = int.Parse(getValue(anArray, "Mission-distance"));
							if(missionSizeToCompare < orderedLowestMissionSize && missionSizeToCompare != lastMissionSize) {
								orderedLowestMissionSize = missionSizeToCompare;
								orderedLowestMissionIndex = i;
							}
						}
					}
					lastMissionSize = orderedLowestMissionSize;
					lastCheck = (orderedCount >= 2)?(false):(true);
					fullArray.Add(jarrayA[orderedLowestMissionIndex]);
					// Removing by index shifts later entries down, so once scanning stops index 0
					// is always the next remaining mission.
					jarrayA.Remove(orderedLowestMissionIndex);
					orderedCount++;
				}
			}
			// Missions from all aircraft are logged as one flat array, the shape loadMissionFile
			// parses, regrouping entries by their Plane key.
			Debug.Log(fullArray.ToString());
		}
	}
	/// <summary>
	/// Draws random airports until one has a name other than except and passes the group rule, so
	/// it never returns if none qualifies, and aeroportos must already be filled. For takeoff,
	/// groups 0 and 3 accept any airport, group 1 needs porte 2, group 2 needs porte 1 or 2, and
	/// any other group gets none.
	/// </summary>
	public Airport getAirport(string except, int aircraftGroup, bool takeOff)
	{
		while(true)
		{
			int rand = Random.Range(0, aeroportos.Count);
			Airport airport = (Airport) aeroportos[rand];
			int group = (int) airport.porte;
			
			bool isTakeOff = true;
			if(takeOff)
			{
				if((aircraftGroup == 0)||(aircraftGroup == 3)) //Small and Jets
				{
					isTakeOff = true;
				} else if(aircraftGroup == 1 && group == 2) {   // Comercial
					isTakeOff = true;
				} else if(aircraftGroup == 2) { // Carga
					if(group == 1 || group == 2)
					{
						isTakeOff = true;
					} else {
						isTakeOff = false;	
					}
				} else {
					isTakeOff = false;	
				}
			}
			else
			{
				if((aircraftGroup == 0)||(aircraftGroup == 3)) //Small and Jets
				{
					isTakeOff = true;
				} else if(aircraftGroup == 1) { // Comercial
					if(group == 1 || group == 2)
					{
						isTakeOff = true;
					} else {
						isTakeOff = false;	
					}
				} else if(aircraftGroup == 2) { // Carga
					if(group == 1 || group == 2)
					{
						isTakeOff = true;
					} else {
						isTakeOff = false;	
					}
				} else {
					isTakeOff = false;	
				}
			}
			// For landing this replaces the result of the branch above, so only the name check
			// applies.
			if(!takeOff)
				isTakeOff = true;
			
			// Compared by name, so airports sharing a name exclude each other as well.
			if(airport.name != except && isTakeOff) {
				return airport;
			}
		}
		
	}
	
	/// <summary>
	/// Maps a known prefab name to its purchasable item Id; any other name leaves bundleId as it
	/// was.
	/// </summary>
	static void setBundleId(MissionPlane missionPlane)
	{
		if ( missionPlane.prefabName == InAppManager.PREFAB_NAME_CESSNA172 )
		{
			missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_CEZNA].Id;
		}
		else if ( missionPlane.prefabName == InAppManager.PREFAB_NAME_BEECH_MUSKETEER )
		{
			missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_BEACH_B].Id;
		}
		else if ( missionPlane.prefabName == InAppManager.PREFAB_NAME_LEARJET60XR )
		{
			missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_LEEJET_60].Id;
		}
		else if ( missionPlane.prefabName == InAppManager.PREFAB_NAME_BOEING_757 )
		{
			missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_BOING_757].Id;
		}
		else if ( missionPlane.prefabName == InAppManager.PREFAB_NAME_BOEING_707 )
		{
			missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_BOING707].Id;
		}
		else if ( missionPlane.prefabName == InAppManager.PREFAB_NAME_BOEING_747 )
		{
			missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_B747].Id;
		}
		else if ( missionPlane.prefabName == InAppManager.PREFAB_NAME_A320 )
		{
			missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_ARBUS_320].Id;
		}
		else if ( missionPlane.prefabName == InAppManager.PREFAB_NAME_ANTONOV24 )
		{
			missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_AV_24].Id;
		}
		else if ( missionPlane.prefabName == InAppManager.PREFAB_NAME_ANTONOV12 )
		{
			missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_AV_12].Id;
		}
		else if ( missionPlane.prefabName == InAppManager.PREFAB_NAME_BAE_147 )
		{
			missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_AERO_147].Id;
		}
		else if ( missionPlane.prefabName == InAppManager.PREFAB_NAME_SU35 )
		{
			missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_RS_35].Id;
		}
		else if ( missionPlane.prefabName == InAppManager.PREFAB_NAME_MIG29 )
		{
			missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_MG_29].Id;
		}
		else if ( missionPlane.prefabName == InAppManager.PREFAB_NAME_F22 )
		{
			missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_FIGHTER_22].Id;
		}
		else if ( missionPlane.prefabName == InAppManager.PREFAB_NAME_F18 )
		{
			missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_FIGHTER_18].Id;
		}
		else if ( missionPlane.prefabName == InAppManager.PREFAB_NAME_F86 )
		{
			missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_FIGHTER_86].Id;
		}
		else if ( missionPlane.prefabName == InAppManager.PREFAB_NAME_ANTONOV_MILITAR )
		{
			missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_AV_GUN].Id;
		}
	}
	
	/// <summary>
	/// Parses missionJSON once and groups entries into MissionPlane objects keyed by the Plane
	/// value, each holding its Mission list in file order. A plane's name, price and group come
	/// from its first entry, and every field is kept as the string getValue returns, numbers
	/// included.
	/// </summary>
	public static ArrayList loadMissionFile() {

		if(lstMissionPlanes == null)
		{
			JSONArray jaRoot = JSONArray.Parse(instance.missionJSON.text);
			lstMissionPlanes = new ArrayList();
			
			foreach (JSONValue jsonValue in jaRoot)
			{
				JSONArray jsonArray = jsonValue.Array;
				MissionPlane mPlane = null;
				// Linear search per entry; the list holds at most one plane per Plane value, since
				// a plane is added only when none matched.
				foreach(MissionPlane plane in lstMissionPlanes)
				{
					if(plane.prefabName == getValue(jsonArray, "Plane"))
					{
						mPlane = plane;
					}
				}
				
				if(mPlane == null)
				{
					mPlane = new MissionPlane();
					mPlane.prefabName = getValue(jsonArray, "Plane");
					mPlane.name = getValue(jsonArray, "Name");
					mPlane.price = getValue(jsonArray, "Price");
					mPlane.group = getValue(jsonArray, "Plane-Group");
					// GameObject.Find looks up an active object by name; without one, bundle ids
					// stay unset.
					GameObject uniBill = GameObject.Find("Unibill");
					if ( uniBill != null )
					{
						setBundleId(mPlane);
					}
					lstMissionPlanes.Add(mPlane);

				}
				
				Mission m = new Mission();
				m.aeroportoInicial = getValue(jsonArray, "Aeroporto-start");
				m.aeroportoFinal = getValue(jsonArray, "Aeroporto-finish");
				m.takeoffRunway = getValue(jsonArray, "TakeOffRunway");
				m.direction = getValue(jsonArray, "Direction");
				m.landingRunway = getValue(jsonArray, "LandingRunway");
				m.engineFail = getValue(jsonArray, "EngineStatus");
				m.wheater = getValue(jsonArray, "Wheater");
				m.missionDistance = getValue(jsonArray, "Mission-distance");
				m.reward = getValue(jsonArray, "Mission-reward");
				m.fuel = getValue(jsonArray, "Mission-fuel");
				m.missionPlane = mPlane;
				
				mPlane.missions.Add(m);
			}
		}
		return lstMissionPlanes;
	}
	
	/// <summary>
	/// Returns null until setCurrentMission has been called; nothing here checks the stored
	/// mission.
	/// </summary>
	public static Mission getCurrentMission() {
		return currentMission;
	}
	
	public static void setCurrentMission(Mission mission) {
		currentMission = mission;
	}
	
	/// <summary>
	/// Returns the value from the first element whose key is present and non-null. A non-empty
	/// string is returned as is; otherwise the number is appended to an empty string, so runway 2
	/// becomes "2". Returns empty when no element has the key, and an empty string would make the
	/// int.Parse in Start throw.
	/// </summary>
	public static string getValue(JSONArray ar, string key) {
		foreach (JSONValue jsonString in ar) {
			if((jsonString.Obj.GetValue(key) != null) && !jsonString.Obj.GetValue(key).Equals(string.Empty)) {
				string value = jsonString.Obj.GetString(key);
				if(value == null || value.Equals(string.Empty)) {
					value = string.Empty + jsonString.Obj.GetNumber(key);
				}
				return value;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// The weight comes from aircraftType (small or medium 1, jet 2, heavy 3, anything else 0) and
	/// is scaled by distance over 100000, then floored to hundreds and raised to at least 150. A
	/// heavy aircraft at 45000 gives 1000*3*0.45 = 1350, floored to 1300; a small one at 10000
	/// gives 100, raised to 150.
	/// </summary>
	public int getReward(AircraftInfo info, float distance) {
		int groupType = 0;
		
		
		int carga_type = (int) info.aircraftType;
		if( carga_type == AircraftInfo.AIRCRAFT_SMALL || carga_type == AircraftInfo.AIRCRAFT_MEDIUM){
			groupType = 1;
		} else if(carga_type == AircraftInfo.AIRCRAFT_HEAVY) {
			groupType = 3;
		} else if(carga_type == AircraftInfo.AIRCRAFT_JET) {
			groupType = 2;
		}
		int base_reward = 1000;
		int base_distance = 100000; // distancia maxima do aeroporto 
		
		float percentDistance = distance/base_distance;
		int salaryCalc = (int) (base_reward * groupType * percentDistance);
		// Integer division and then multiplication floor the value to a multiple of 100.
		salaryCalc = salaryCalc / 100;
		salaryCalc = salaryCalc * 100;
		salaryCalc = (salaryCalc < 150)?(150):(salaryCalc);
		return salaryCalc;
	}
	/// <summary>
	/// The weight is 1 to 4 for small, medium, heavy and jet (0 otherwise) times distance over
	/// 25000, truncated and then clamped to 1..5. A medium aircraft at 40000 gives 2*1.6 = 3.2, so
	/// 3; a jet at 50000 gives 8, capped at 5.
	/// </summary>
	public int getFuel(AircraftInfo info, float distance) {
		int groupType = 0;
		
		
		int carga_type = (int) info.aircraftType;
		if(carga_type == AircraftInfo.AIRCRAFT_SMALL){
			groupType = 1;
		} else if(carga_type == AircraftInfo.AIRCRAFT_MEDIUM) {
			groupType = 2;
		} else if(carga_type == AircraftInfo.AIRCRAFT_HEAVY) {
			groupType = 3;
		} else if(carga_type == AircraftInfo.AIRCRAFT_JET) {
			groupType = 4;
		}
		int base_reward = 1;
		int base_distance = 25000; // distancia maxima do aeroporto 
		
		float percentDistance = distance/base_distance;
		int salaryCalc = (int) (base_reward * groupType * percentDistance);
		salaryCalc = (salaryCalc <= 1)?(1):((salaryCalc > 5)?(5):(salaryCalc));
		return salaryCalc;
	}
	/// <summary>
	/// Runs every loaded mission through MissionCreator.loadMissionInfo on this GameObject and
	/// stops at the first false, logging that plane and mission; loadMissionFile must have filled
	/// the list first.
	/// </summary>
	public void testAllMissionLoads() {
		MissionCreator mc = gameObject.GetComponent<MissionCreator>();
		foreach(MissionPlane mp in lstMissionPlanes) {
			foreach(Mission m in mp.missions) {
				if(!mc.loadMissionInfo(m)) {
					Debug.Log("EXISTE UM ERRO CRIANDO A MISSAO " + mp + " Mission: " +m );

					return;
				}
			}
		}
		Debug.Log("TESTE DA CRIACAO DE MISSOES FOI UM SUCESSO");

	}
}

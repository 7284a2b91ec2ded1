/*
 * Moves this object along a generated route from the takeoff runway to the landing runway and
 * records its pose as a breadcrumb trail. Start polls searchPoints until an Aircraft exists.
 * searchPoints then sizes the route by aircraft type, builds seven route points into the static
 * lstGPSPoints and starts createWayPoint. FixedUpdate steers toward one route point at a time,
 * moving to the next Stage when close enough, while createWayPoint samples the pose into the
 * static lstPositions. updateWaypointVisible moves a pool of ten markers onto the recorded poses
 * nearest the aircraft, and GPSPointsReady turns true once the trail ends or its array fills.
 */
using UnityEngine;

public class ApproachingVector : MonoBehaviour {
	/// <summary>
	/// Each stage names the leg being flown: FixedUpdate steers toward lstGPSPoints[1] in takeoff,
	/// [2] in travel, [3] to [5] in aproach01 to aproach03, and [6], the landing point, in
	/// final_aproach.
	/// </summary>
	private enum Stage{
		takeoff,
		travel,
		aproach01,
		aproach02,
		aproach03,
		aproach04,
		final_aproach};
		
	private Aircraft aircraft;
	private GameObject endWayInLine;
	private Stage stage = Stage.takeoff;
	private float maxAltitude = 0;
	private float lookAtDamping = 0.05f;
	/// <summary>
	/// Evaluates to 40, because static m is set before any instance field initializer runs, even
	/// though it is declared further down. FixedUpdate moves this many units forward per physics
	/// step.
	/// </summary>
	private float speed = 4 * m;
	
	/// <summary>
	/// Pool of ten marker objects, created in Start and repositioned by updateWaypointVisible;
	/// markers with no pose to show are parked at y = -1000.
	/// </summary>
	private GameObject[] lstWaypoints = new GameObject[10];
	
	private int wayPointCount = 0;
	private GameObject startPoint;
	private GameObject endPoint;
	public static Positioning[] lstGPSPoints = new Positioning[7];
	public static bool GPSPointsReady = false;
	
	private static float feetToMeter = 0.3048f;
	private float maxFeetAltitude = 0;
	public GameObject wayPointPrefab;
	private static float m = 10;
	private bool create = true;
	private bool pointsFound = false;
	
	private float wayCreationInterval = 0.8f;
	private float speedUpDown = 50;//in m/s
	private float inLineDistance = 2000;
	
	/// <summary>
	/// Breadcrumb trail filled in order by createWayPoint. After searchPoints clears it, slots past
	/// indCreation stay null, and updateWaypointVisible relies on this to hide markers.
	/// </summary>
	public static Positioning[] lstPositions = new Positioning[500];
	private int indCreation = 0;
	private int ctdUtil = 0;
	
	private int visibleIndice = 0;

	private LineRenderer lineRenderer;
	
	/// <summary>
	/// Polled from Start every 0.1 s. It does nothing until an Aircraft exists, then cancels its
	/// own polling so the route is built once.
	/// </summary>
	private void searchPoints () {
		aircraft = FindObjectOfType(typeof(Aircraft)) as Aircraft;
		if(aircraft != null){
			MissionCreator missionCreator = FindObjectOfType(typeof(MissionCreator)) as MissionCreator;
			CancelInvoke("searchPoints");

			// Cleared because the static array keeps entries from any earlier run, and
			// updateWaypointVisible treats null as no pose.
			for(int i = 0; i < lstPositions.Length; i ++){
				lstPositions[i] = null;
			}

			AircraftInfo info = aircraft.GetComponentInChildren(typeof(AircraftInfo)) as AircraftInfo;
			// Sets the route scale per type: for example, small gives maxAltitude 5000 × 0.3048 =
			// 1524 m and an in-line distance of 3000. Any other type keeps the field defaults of 0
			// feet and 2000.
			switch(info.aircraftType){
			
			case AircraftInfo.AircraftType.small:
				maxFeetAltitude = 5000;
				inLineDistance = 3000;
				speedUpDown = 50;
				break;

			case AircraftInfo.AircraftType.medium:
				maxFeetAltitude = 8000;
				inLineDistance = 4000;
				speedUpDown = 30;
				break;

			case AircraftInfo.AircraftType.heavy:
				maxFeetAltitude = 10000;
				inLineDistance = 5000;
				speedUpDown = 25;
				break;

			case AircraftInfo.AircraftType.jet:
				maxFeetAltitude = 10000;
				inLineDistance = 5000;
				speedUpDown = 50;
				break;
			}
			
			Runway takeoffRunway = missionCreator.getTakeOffRunway();
			Runway landingRunway = missionCreator.getLandingRunway();

			Mission mission = MissionCreator.mission;

			
			//Cria os pontos iniciais e finais, como filho dos aerodromos	
			startPoint = new GameObject("startPoint");
			endPoint = new GameObject("endPoint");

			//Busca os pontos nas check points
			Waypoint[] wayPoints = missionCreator.getAirportInitial().GetComponentsInChildren<Waypoint>();
			Waypoint runwayInitialWayPoint = null;
			// The takeoff waypoint is the runway end named by top, or by down when top equals the
			// mission direction.
			foreach (Waypoint wayPoint in wayPoints) {
				string runwayName = takeoffRunway.top;
				if(takeoffRunway.top == mission.direction){
					runwayName = takeoffRunway.down;
				}

				if(wayPoint.gameObject.name == runwayName){
					runwayInitialWayPoint = wayPoint;
					break;
				}
			}

			wayPoints = missionCreator.getAirportFinal().GetComponentsInChildren<Waypoint>();

			Waypoint runwayEndWayPoint = null;
			// The landing waypoint is matched only by the landing runway's top name.
			foreach (Waypoint wayPoint in wayPoints) {
				string runwayName = landingRunway.top;

				if(wayPoint.gameObject.name == runwayName){
					runwayEndWayPoint = wayPoint;
					break;
				}
			}

			startPoint.transform.parent = runwayInitialWayPoint.transform;
			endPoint.transform.parent = runwayEndWayPoint.transform;
			
			startPoint.transform.localPosition = Vector3.zero;
			endPoint.transform.localPosition = Vector3.zero;
			startPoint.transform.localRotation = Quaternion.identity;
			endPoint.transform.localRotation = Quaternion.identity;

			startPoint.transform.localEulerAngles = new Vector3(270,270,270);
			endPoint.transform.localEulerAngles = new Vector3(270-360,180,0);

			pointsFound = true;
			maxAltitude = maxFeetAltitude * feetToMeter;

			//posiciona o avião no ponto inicial
			transform.position = startPoint.transform.position;
			transform.rotation = startPoint.transform.rotation;
			
			//cria o ponto para onde o sistema GPS vai virar pra ligar com o waypoint da aproximação
			
			endWayInLine = new GameObject("EndWayInLine");
			endWayInLine.transform.parent = endPoint.transform;
			endWayInLine.transform.localPosition = Vector3.zero;
			endWayInLine.transform.localRotation = Quaternion.identity;
			
			//distancia entre o ponto inicial e o ponto da linha de aproximação
			endWayInLine.transform.position += endWayInLine.transform.forward * inLineDistance;
			
			// Resets the pose to the start point, so the route points below are offsets along the
			// axes of the start point or the end point.
			endWayInLine.transform.position = startPoint.transform.position;
			endWayInLine.transform.rotation = startPoint.transform.rotation;
			
			endWayInLine.transform.position += endWayInLine.transform.forward * inLineDistance;
			endWayInLine.transform.position += endWayInLine.transform.up * ( maxAltitude *0.2f);
			
			//comeca a criar os waypoints do caminho
			InvokeRepeating("createWayPoint",wayCreationInterval,wayCreationInterval);
			
			// Each route point is built by moving endWayInLine along its own axes and copying its
			// pose. Its rotation changes only when it is reset to startPoint or endPoint, so all
			// of the moves use those axes.
			Positioning gpsPos1 = new Positioning();
			gpsPos1.pos = startPoint.transform.position;
			gpsPos1.rot = startPoint.transform.rotation;
			gpsPos1.indice = 0;
			
			// Together with the two moves above, gpsPos2 ends 2 × inLineDistance ahead of the
			// start and 0.4 × maxAltitude up. For a small aircraft that is 6000 ahead and about
			// 610 m up.
			endWayInLine.transform.position += endWayInLine.transform.forward * inLineDistance;
			endWayInLine.transform.position += endWayInLine.transform.up * (maxAltitude * 0.2f);
			
			Positioning gpsPos2 = new Positioning();
			gpsPos2.pos = endWayInLine.transform.position;
			gpsPos2.rot = endWayInLine.transform.rotation;
			gpsPos2.indice = 1;
			
			endWayInLine.transform.position = endPoint.transform.position;
			endWayInLine.transform.rotation = endPoint.transform.rotation;
			
			// gpsPos3 is measured from the landing point: 3 × inLineDistance to its right and half
			// of maxAltitude up.
			endWayInLine.transform.position += endWayInLine.transform.right * (inLineDistance * 3);
			endWayInLine.transform.position += endWayInLine.transform.up * (maxAltitude * 0.5f);

			Positioning gpsPos3 = new Positioning();
			gpsPos3.pos = endWayInLine.transform.position;
			gpsPos3.rot = endWayInLine.transform.rotation;
			gpsPos3.indice = 2;
			
			endWayInLine.transform.position = endPoint.transform.position;
			endWayInLine.transform.rotation = endPoint.transform.rotation;
			
			endWayInLine.transform.position += endWayInLine.transform.right * (inLineDistance);
			endWayInLine.transform.position += endWayInLine.transform.forward * (inLineDistance * 3);
			endWayInLine.transform.position += endWayInLine.transform.up * (maxAltitude * 0.5f);
			
			Positioning gpsPos4 = new Positioning();
			gpsPos4.pos = endWayInLine.transform.position;
			gpsPos4.rot = endWayInLine.transform.rotation;
			gpsPos4.indice = 3;

			// These moves are relative to gpsPos4 (call inLineDistance L), so gpsPos5 sits 0.1 L
			// right, 2.5 L forward and 0.3 maxAltitude up from the landing point. gpsPos6 then
			// ends 1.5 L forward and 0.1 maxAltitude up, which for heavy is 7500 and about 305 m.
			endWayInLine.transform.position -= endWayInLine.transform.forward * (inLineDistance / 2);
			endWayInLine.transform.position -= endWayInLine.transform.right * (inLineDistance * 0.9f);
			endWayInLine.transform.position -= endWayInLine.transform.up * (maxAltitude * 0.2f);

			Positioning gpsPos5 = new Positioning();
			gpsPos5.pos = endWayInLine.transform.position;
			gpsPos5.rot = endWayInLine.transform.rotation;
			gpsPos5.indice = 4;
			
			endWayInLine.transform.position -= endWayInLine.transform.forward * inLineDistance;
			endWayInLine.transform.position -= endWayInLine.transform.right * (inLineDistance * 0.1f);
			endWayInLine.transform.position -= endWayInLine.transform.up * (maxAltitude * 0.2f);
			
			Positioning gpsPos6 = new Positioning();
			gpsPos6.pos = endWayInLine.transform.position;
			gpsPos6.rot = endWayInLine.transform.rotation;
			gpsPos6.indice = 5;
			
			endWayInLine.transform.position = endPoint.transform.position;
			endWayInLine.transform.rotation = endPoint.transform.rotation;
			
			Positioning gpsPos7 = new Positioning();
			gpsPos7.pos = endWayInLine.transform.position;
			gpsPos7.rot = endWayInLine.transform.rotation;
			gpsPos7.indice = 6;
			
			lstGPSPoints[0] = gpsPos1;
			lstGPSPoints[1] = gpsPos2;
			lstGPSPoints[2] = gpsPos3;
			lstGPSPoints[3] = gpsPos4;
			lstGPSPoints[4] = gpsPos5;
			lstGPSPoints[5] = gpsPos6;
			lstGPSPoints[6] = gpsPos7;
			
			// The first target is the climb-out point, which the takeoff stage expects.
			endWayInLine.transform.position = lstGPSPoints[1].pos;
			endWayInLine.transform.rotation = lstGPSPoints[1].rot;
			
			lookAtDamping = 0.02f;
		}
	}
	
	/// <summary>
	/// Each call turns the object by a fixed fraction (lookAtDamping) of the remaining angle toward
	/// the target, so a larger damping gives tighter turns. For example, 0.05 closes 5% of the gap
	/// per physics step.
	/// </summary>
	private void smoothLookAt (Transform target){
		var rotatieDoel = Quaternion.LookRotation(target.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotatieDoel, lookAtDamping);
	}
	/// <summary>
	/// Each stage tests only horizontal (x, z) distance, so altitude is reached through steering
	/// alone. The capture radius is speed × 0.6 = 24 units.
	/// </summary>
	private void FixedUpdate () {
		
		if(!pointsFound){
			return;
		}
		
		float dist = speed * 0.6f;
		
		if(stage == Stage.takeoff){
			
			Vector2 p1 =  new Vector2(transform.position.x,transform.position.z);
			Vector2 p2 =  new Vector2(endWayInLine.transform.position.x,endWayInLine.transform.position.z);
			
			if(Vector2.Distance(p1,p2) < dist){
				
				endWayInLine.transform.position = lstGPSPoints[2].pos;
				endWayInLine.transform.rotation = lstGPSPoints[2].rot;
				
				lookAtDamping = 0.02f;
				
				stage = Stage.travel;
			}
		}else if(stage == Stage.travel){
			
			Vector2 p1 =  new Vector2(transform.position.x,transform.position.z);
			Vector2 p2 =  new Vector2(endWayInLine.transform.position.x,endWayInLine.transform.position.z);
			
			if(Vector2.Distance(p1,p2) < dist){
				endWayInLine.transform.position = lstGPSPoints[3].pos;
				endWayInLine.transform.rotation = lstGPSPoints[3].rot;
				
				lookAtDamping = 0.05f;
				
				stage = Stage.aproach01;
			}
		}else if(stage == Stage.aproach01){
			
			Vector2 p1 =  new Vector2(transform.position.x,transform.position.z);
			Vector2 p2 =  new Vector2(endWayInLine.transform.position.x,endWayInLine.transform.position.z);

			if(Vector2.Distance(p1,p2) < dist){
				endWayInLine.transform.position = lstGPSPoints[4].pos;
				endWayInLine.transform.rotation = lstGPSPoints[4].rot;
				
				lookAtDamping = 0.08f;
				
				stage = Stage.aproach02;
			}
		}else if(stage == Stage.aproach02){
			
			Vector2 p1 =  new Vector2(transform.position.x,transform.position.z);
			Vector2 p2 =  new Vector2(endWayInLine.transform.position.x,endWayInLine.transform.position.z);

			if(Vector2.Distance(p1,p2) < dist){
				endWayInLine.transform.position = lstGPSPoints[5].pos;
				endWayInLine.transform.rotation = lstGPSPoints[5].rot;
				
				stage = Stage.aproach03;
			}
		}else if(stage == Stage.aproach03){
			
			Vector2 p1 =  new Vector2(transform.position.x,transform.position.z);
			Vector2 p2 =  new Vector2(endWayInLine.transform.position.x,endWayInLine.transform.position.z);

			if(Vector2.Distance(p1,p2) < dist){
				endWayInLine.transform.position = lstGPSPoints[6].pos;
				endWayInLine.transform.rotation = lstGPSPoints[6].rot;
				
				stage = Stage.final_aproach;
			}
		}else if(stage == Stage.final_aproach){
			
			Vector2 p1 =  new Vector2(transform.position.x,transform.position.z);
			Vector2 p2 =  new Vector2(endWayInLine.transform.position.x,endWayInLine.transform.position.z);

			// Reaching the landing point ends the trail. The stage stays final_aproach, so this
			// check runs again on every step.
			if(Vector2.Distance(p1,p2) < dist){
				CancelInvoke("createWayPoint");
				GPSPointsReady = true;
			}
		}
		
		smoothLookAt(endWayInLine.transform);
		
		// Motion is always along the current facing, so the path only curves through smoothLookAt.
		transform.position += transform.forward * speed;

	}

	/// <summary>
	/// Called every 0.8 s once the route exists, and stores the current pose at indCreation.
	/// </summary>
	private void createWayPoint () {
		Positioning pGPS = new Positioning();
		pGPS.pos = transform.position;
		pGPS.rot = transform.rotation;
		pGPS.indice = indCreation;
		
		// With 500 slots at 0.8 s each, the array fills after 400 s of flight, which also ends
		// recording.
		lstPositions[indCreation] = pGPS;
		
		//desativa a criacao
		if(indCreation + 1 >= lstPositions.Length){
			CancelInvoke("createWayPoint");
			GPSPointsReady = true;
		}
		
		//garante que nao vai acessa um indice maior que o do array
		indCreation = indCreation + 1 >= lstPositions.Length ? lstPositions.Length - 1 : indCreation + 1;
		
		wayPointCount ++;
	}
	
	/// <summary>
	/// Resets the shared ready flag and creates the ten markers out of sight. It then starts
	/// polling for the aircraft and for marker updates.
	/// </summary>
	private void Start () {
		GPSPointsReady = false;
		for(int i =0; i < lstWaypoints.Length; i ++){
			lstWaypoints[i] = (GameObject)Instantiate(wayPointPrefab,new Vector3(0,-1000,0),Quaternion.identity);
		}
		
		InvokeRepeating("searchPoints",0.1f,0.1f);
		InvokeRepeating("updateWaypointVisible",0.5f,0.5f);
	}
	
	/// <summary>
	/// Runs every 0.5 s. The nearest-point search runs only on every second call, about once a
	/// second, while marker placement runs on every call.
	/// </summary>
	private void updateWaypointVisible () {
		if(aircraft == null){
			return;
		}
		
		ctdUtil ++;
		
		if((ctdUtil%2) == 0){
			float menorDist = 99999;
			
			// Only recorded entries below indCreation are scanned, so none of them are null.
			for(int i = 0; i < indCreation; i ++){
				Positioning p = lstPositions[i];
				float d = Vector3.Distance(aircraft.transform.position,p.pos);
				if(d < menorDist){
					menorDist = d;
					visibleIndice = i;
				}
			}
		}

		// Pulls the window back so all ten markers fall inside the recorded trail, then floors it
		// at 0. For example, with indCreation 30 and nearest 25, 25 + 10 ≥ 30 gives 30 − 11 = 19,
		// showing entries 19 to 28. With indCreation 5 the result is −6, which floors to 0, and
		// slots 5 to 9 are null.
		visibleIndice = visibleIndice + lstWaypoints.Length >= indCreation ? indCreation - lstWaypoints.Length - 1: visibleIndice;
		visibleIndice = visibleIndice <= 0 ? 0 : visibleIndice;
		
		//alterando waypoint
		for(int i = 0; i < lstWaypoints.Length; i ++){
			Positioning p = lstPositions[visibleIndice + i];
			if(p != null){
				lstWaypoints[i].transform.position = p.pos;
				lstWaypoints[i].transform.rotation = p.rot;
			}else{
				lstWaypoints[i].transform.position = new Vector3 (0,-1000,0);
			}
		}
	}
	
}

/// <summary>
/// A pose sample with its sequence number in indice, used both for route points and for the
/// recorded trail.
/// </summary>
public class Positioning {
	public int indice = 0;
	public Vector3 pos;
	public Quaternion rot;
	public int state = 0;
}

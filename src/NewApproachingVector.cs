/*
 * Builds a flight path from a takeoff runway to a landing runway once an Aircraft exists in the
 * scene. It turns that path into evenly spaced stored positions and keeps a fixed pool of marker
 * objects on the stretch nearest the aircraft. Start creates the markers and schedules two methods
 * every 0.1 s: searchPoints retries until an Aircraft is found, then computes seven anchor points
 * and walks this object's own transform along them, recording a position every 300 units via
 * createWayPoint. updateWaypointVisible returns early until the aircraft is found, then
 * repositions the markers from lstPositions. GPSPointsReady is static and becomes true only after
 * the whole path has been generated.
 */
using UnityEngine;

public class NewApproachingVector : MonoBehaviour
{
	private Aircraft aircraft;

	/// <summary>
	/// Seven anchor points, in the order searchPoints fills them: start, after takeoff, first turn,
	/// lateral, prep final, final and the landing point itself.
	/// </summary>
	public static Positioning[] lstGPSPoints = new Positioning[7];
	private GameObject endWayInLine;
	/// <summary>
	/// Path altitude in metres; for example a small aircraft gets 2000 ft * 0.3048 = 609.6.
	/// </summary>
	private float maxAltitude;
	private int wayPointCount = 0;

	public static bool GPSPointsReady = false;

	private GameObject startPoint;
	private GameObject endPoint;
	private float lookAtDamping = 0.05f;

	private float maxFeetAltitude;
	private static float feetToMeter = .3048f; 
	private static float m = 10f;
	private float speed = 4 * m;
	
	public GameObject wayPointPrefab;
	private float wayCreationInterval = 0.8f;
	private float speedUpDown = 50f;

	private float inLineDistance = 2000f;

	/// <summary>
	/// Fixed pool of 15 marker objects that updateWaypointVisible moves along the path instead of
	/// spawning one per position.
	/// </summary>
	private GameObject[] lstWaypoints = new GameObject[15];
	public GameObject helper;

	private int index = 1;

	private bool pointsFound;

	/// <summary>
	/// Dense path positions, filled by createWayPoint; capacity is 500 and the write index stops at
	/// the last slot.
	/// </summary>
	public static Positioning[] lstPositions = new Positioning[500];
	/// <summary>
	/// Next write slot in lstPositions, which is also the count of stored positions that
	/// updateWaypointVisible scans.
	/// </summary>
	private int indCreation = 0;
	private int ctdUtil = 0;
	private int visibleIndice = 0;

	private LineRenderer lineRenderer;

	/// <summary>
	/// Whether the start point lies at lower-or-equal x (and, below, z) than the end point; used to
	/// pick which side the turns are offset to.
	/// </summary>
	private bool aeroportoInicialAEsquerda;
	private bool aeroportoInicialABaixo;
	
	public bool debug;

	private void searchPoints()
	{
		// Runs every 0.1 s from Start and does nothing until an Aircraft can be found.
		aircraft = FindObjectOfType<Aircraft> ();

		if (aircraft != null) { 
			MissionCreator mcCreator = FindObjectOfType<MissionCreator> ();	
			// Stops further repeats so the path is built only once; the rest of this call still
			// runs.
			CancelInvoke("searchPoints");
			
			// The list is static, so positions from a previous instance are cleared before
			// refilling.
			for(int i = 0; i < lstPositions.Length; i++)
			{
				lstPositions[i] = null;
			}
			
			AircraftInfo infoAC = aircraft.GetComponentInChildren<AircraftInfo>();
			// If the type matches none of these cases, the fields keep their initial values, and
			// maxFeetAltitude stays 0 so every altitude offset below is 0.
			switch(infoAC.aircraftType)
			{
			case AircraftInfo.AircraftType.small:
				maxFeetAltitude = 2000f;
				inLineDistance = 3000f;
				speedUpDown = 50f;
				break;
			case AircraftInfo.AircraftType.medium:
				maxFeetAltitude = 2500f;
				inLineDistance = 4000f;
				speedUpDown = 30f;
				break;
			case AircraftInfo.AircraftType.heavy:
				maxFeetAltitude = 3500f;
				inLineDistance = 5000f;
				speedUpDown = 25f;
				break;
			case AircraftInfo.AircraftType.jet:
				maxFeetAltitude = 3500f;
				inLineDistance = 5000f;
				speedUpDown = 50f;
				break;
			}

			Runway runway = mcCreator.getTakeOffRunway();
			Runway runwayLanding = mcCreator.getLandingRunway();
			Mission mission = MissionCreator.mission;
			
			startPoint = new GameObject("startPoint");
			endPoint = new GameObject("endPoint");
			
			Waypoint[] waypoints = mcCreator.getAirportInitial().GetComponentsInChildren<Waypoint>();
			Waypoint startWaypoint = null;
			foreach(Waypoint way in waypoints)
			{
				string runName = runway.top;
				// The departure end uses runway.top unless that equals the mission direction, in
				// which case runway.down is used.
				if(runway.top == mission.direction) runName = runway.down;
				if(way.gameObject.name == runName)
				{
					startWaypoint = way;
					break;
				}
			}
			waypoints = mcCreator.getAirportFinal().GetComponentsInChildren<Waypoint>();
			Waypoint endWaypoint = null;
			foreach(Waypoint way in waypoints)
			{
				string runName = runwayLanding.top;
				if(way.gameObject.name == runName)
				{
					endWaypoint = way;
					break;
				}
			}
			
			// Both waypoint searches must find a match; otherwise the waypoint stays null and
			// reading its transform throws.
			startPoint.transform.parent = startWaypoint.transform;
			endPoint.transform.parent = endWaypoint.transform;
			
			startPoint.transform.localPosition = Vector3.zero;
			endPoint.transform.localPosition = Vector3.zero;
			
			startPoint.transform.localRotation = Quaternion.identity;
			endPoint.transform.localRotation = Quaternion.identity;
			
			startPoint.transform.localEulerAngles = new Vector3(270f, 270f, 270f);
			endPoint.transform.localEulerAngles = new Vector3(-90f, 180f, 0f);
			
			pointsFound = true;
			
			maxAltitude = maxFeetAltitude * feetToMeter;
			
			// This object's transform becomes the cursor that later walks the path, starting at
			// the departure point.
			transform.position = startPoint.transform.position;
			transform.rotation = startPoint.transform.rotation;
			
			// Scratch transform moved around to compute each anchor before its pose is copied into
			// a Positioning.
			endWayInLine = new GameObject("EndWayInLine");
			endWayInLine.transform.parent = endPoint.transform;
			
			endWayInLine.transform.position = startPoint.transform.position;
			endWayInLine.transform.rotation = startPoint.transform.rotation;
			
			aeroportoInicialAEsquerda = startPoint.transform.position.x <= endPoint.transform.position.x;
			aeroportoInicialABaixo = startPoint.transform.position.z <= endPoint.transform.position.z;
			
			Positioning p1 = new Positioning();
			p1.pos = startPoint.transform.position;
			p1.rot = startPoint.transform.rotation;
			p1.indice = 0;
			InstantiateHelper(p1, "start point");
			
			// After takeoff: inLineDistance ahead and half the altitude up; for a small aircraft,
			// 3000 forward and 304.8 up.
			endWayInLine.transform.position += endWayInLine.transform.forward * inLineDistance;
			endWayInLine.transform.position += endWayInLine.transform.up * (maxAltitude * 0.5f);

			Positioning p2 = new Positioning();
			p2.pos = endWayInLine.transform.position;
			p2.rot = endWayInLine.transform.rotation;
			p2.indice = 1;
			InstantiateHelper(p2, "after takeoff");
			
			// First turn: another half distance forward and half altitude up, then shifted
			// sideways by inLineDistance.
			endWayInLine.transform.position += endWayInLine.transform.forward * (inLineDistance/2f);
			endWayInLine.transform.position += endWayInLine.transform.up * (maxAltitude * 0.5f);

			// The z flag does not change the result: a start at lower-or-equal x shifts left,
			// otherwise right.
			if(aeroportoInicialAEsquerda && aeroportoInicialABaixo)
			{
				endWayInLine.transform.position -= endWayInLine.transform.right * inLineDistance;
			}
			else if(aeroportoInicialAEsquerda && !aeroportoInicialABaixo)
			{
				endWayInLine.transform.position -= endWayInLine.transform.right * inLineDistance;
			}
			else if(!aeroportoInicialAEsquerda && aeroportoInicialABaixo)
			{
				endWayInLine.transform.position += endWayInLine.transform.right * inLineDistance;
			}
			else if(!aeroportoInicialAEsquerda && !aeroportoInicialABaixo)
			{
				endWayInLine.transform.position += endWayInLine.transform.right * inLineDistance;
			}
			
			Positioning p3 = new Positioning();
			p3.pos = endWayInLine.transform.position;
			p3.rot = endWayInLine.transform.rotation;
			p3.indice = 2;
			InstantiateHelper(p3, "first turn");
			
			endWayInLine.transform.position = endPoint.transform.position;
			endWayInLine.transform.rotation = endPoint.transform.rotation;
			
			// Lateral point starts one inLineDistance to the side of the landing point; if that
			// lands on the same x side as the start airport's direction, it is recomputed on the
			// opposite side.
			endWayInLine.transform.position += endWayInLine.transform.right * inLineDistance;
			
			if(aeroportoInicialAEsquerda)
			{
				if(endWayInLine.transform.position.x >= endPoint.transform.position.x)
				{
					endWayInLine.transform.position = endPoint.transform.position;
					endWayInLine.transform.rotation = endPoint.transform.rotation;
					endWayInLine.transform.position -= endWayInLine.transform.right * inLineDistance;
				}
			}
			else
			{
				if(endWayInLine.transform.position.x <= endPoint.transform.position.x)
				{
					endWayInLine.transform.position = endPoint.transform.position;
					endWayInLine.transform.rotation = endPoint.transform.rotation;
					endWayInLine.transform.position -= endWayInLine.transform.right * inLineDistance;
				}
			}
			
			// Then raised by half altitude and pushed three inLineDistances out along the landing
			// point's forward.
			endWayInLine.transform.position += endWayInLine.transform.up * (maxAltitude * 0.5f);
			endWayInLine.transform.position += endWayInLine.transform.forward * (inLineDistance*3f);
			
			Positioning p4 = new Positioning();
			p4.pos = endWayInLine.transform.position;
			p4.rot = endWayInLine.transform.rotation;
			p4.indice = 3;
			InstantiateHelper(p4, "lateral");
			
			// Prep final lies 3 * inLineDistance out at 0.3 of the altitude, final 1 *
			// inLineDistance out at 0.2; the landing point itself gets no debug helper.
			endWayInLine.transform.position = endPoint.transform.position;
			endWayInLine.transform.rotation = endPoint.transform.rotation;
			endWayInLine.transform.position += endWayInLine.transform.forward * (inLineDistance*3f);
			endWayInLine.transform.position += endWayInLine.transform.up * (maxAltitude * 0.3f);

			Positioning p5 = new Positioning();
			p5.pos = endWayInLine.transform.position;
			p5.rot = endWayInLine.transform.rotation;
			p5.indice = 4;
			InstantiateHelper(p5, "prep final");
			
			endWayInLine.transform.position = endPoint.transform.position;
			endWayInLine.transform.rotation = endPoint.transform.rotation;
			endWayInLine.transform.position += endWayInLine.transform.forward * inLineDistance;
			endWayInLine.transform.position += endWayInLine.transform.up * (maxAltitude * 0.2f);

			Positioning p6 = new Positioning();
			p6.pos = endWayInLine.transform.position;
			p6.rot = endWayInLine.transform.rotation;
			p6.indice = 5;
			InstantiateHelper(p6, "final");
			
			endWayInLine.transform.position = endPoint.transform.position;
			endWayInLine.transform.rotation = endPoint.transform.rotation;

			Positioning p7 = new Positioning();
			p7.pos = endWayInLine.transform.position;
			p7.rot = endWayInLine.transform.rotation;
			p7.indice = 6;

			lstGPSPoints[0] = p1;
			lstGPSPoints[1] = p2;
			lstGPSPoints[2] = p3;
			lstGPSPoints[3] = p4;
			lstGPSPoints[4] = p5;
			lstGPSPoints[5] = p6;
			lstGPSPoints[6] = p7;

			endWayInLine.transform.position = lstGPSPoints[1].pos;
			endWayInLine.transform.rotation = lstGPSPoints[1].rot;

			if(debug)
			{
				GameObject line = new GameObject("000 WaypointsLine");
				lineRenderer = line.AddComponent<LineRenderer>();
				lineRenderer.material = new Material(Shader.Find("Self-Illumin/Diffuse"));
				lineRenderer.material.color = Color.red;
				lineRenderer.SetWidth(100f, 100f);
				lineRenderer.SetVertexCount(lstGPSPoints.Length);
				lineRenderer.useWorldSpace = false;

				for(int i = 0; i < lstGPSPoints.Length; i++)
				{
					lineRenderer.SetPosition(i, lstGPSPoints[i].pos);
				}
			}

			// Densifies the path: for each anchor from index 1, the cursor steps 300 units at a
			// time toward a target; qtd = distance / 300, truncated, so a leftover under 300
			// carries into the next leg because the next distance is measured from the cursor.
			float segDistance = 300f;
			index = 1;
			float ii = segDistance;
			while(index < lstGPSPoints.Length)
			{
				float segundoDistance = Vector3.Distance(transform.position, lstGPSPoints[index].pos);
				int qtd = (int) (segundoDistance/segDistance);
				// Smoothing steps are 8, or qtd/2 when qtd < 8; from anchor 4 on they are halved,
				// e.g. qtd 10 gives 8 for early legs and 4 for late ones.
				int smooth = 8 > qtd ? qtd/2 : 8;

				smooth = (index + 3) >= lstGPSPoints.Length ? smooth/2 : smooth;

				Vector3 vFirst = lstGPSPoints[index].pos;
				// Next and next-but-one anchor indices are clamped to the last anchor.
				int fSec = index + 1 >= lstGPSPoints.Length ? index : index+1;
				Vector3 vSecond = lstGPSPoints[fSec].pos;
				int fTh = index + 2 >= lstGPSPoints.Length ? fSec : index+2;
				Vector3 vThird = lstGPSPoints[fTh].pos;
				// The target sits on the anchor, aimed at the next anchor, so moving it forward
				// slides it along the next leg.
				endWayInLine.transform.position = vFirst;
				endWayInLine.transform.rotation = lstGPSPoints[index].rot;
				endWayInLine.transform.LookAt(vSecond);
				transform.LookAt(endWayInLine.transform);
				
				
				float angle = Vector3.Angle(lstGPSPoints[index].pos, vSecond);
				for(int fi = 0; fi < qtd; fi++)
				{
					// In the last smooth-1 steps, the target moves ahead cumulatively by 150 *
					// fToCount forward and 30 * fToCount sideways; e.g. qtd 10, smooth 8, fi 3
					// gives fToCount 3, i.e. 450 and 90. The turn then starts before the cursor
					// reaches the anchor.
					if(fi > (qtd - smooth) && (index+1) < lstGPSPoints.Length)
					{
						//Fazer o smooth
						float fToCount = (fi+2) - (qtd - smooth);
						endWayInLine.transform.position += endWayInLine.transform.forward * (segDistance*.5f * fToCount);
						
						// Both z branches are identical; only whether the next-but-one anchor lies
						// at greater x picks right or left.
						if(vFirst.z < vThird.z)
						{
							if(vFirst.x < vThird.x)
							{
								endWayInLine.transform.position += endWayInLine.transform.right * (segDistance * .1f * fToCount);
							}
							else
							{
								endWayInLine.transform.position -= endWayInLine.transform.right * (segDistance * .1f * fToCount);
							}
						}
						else
						{
							if(vFirst.x < vThird.x)
							{
								endWayInLine.transform.position += endWayInLine.transform.right * (segDistance * .1f * fToCount);
							}
							else
							{
								endWayInLine.transform.position -= endWayInLine.transform.right * (segDistance * .1f * fToCount);
							}
						}

						Positioning pw = new Positioning();
						pw.pos = endWayInLine.transform.position;
						pw.rot = endWayInLine.transform.rotation;
						pw.indice = fi;
						InstantiateHelper(pw, " " + fi+ " tolook");
					}
					
					
					// Both branches move the cursor the same way; debug only adds a segment from
					// the old to the new target line.
					if(debug)
					{
						GameObject line = new GameObject("000 line");
						LineRenderer lineR = line.AddComponent<LineRenderer>();
						lineR.material = new Material(Shader.Find("Self-Illumin/Diffuse"));
						lineR.material.color = (index % 2 == 0) ? Color.yellow : Color.blue;
						lineR.SetWidth(20f, 20f);
						lineR.SetVertexCount(2);
						lineR.useWorldSpace = false;
						lineR.SetPosition(0, transform.position);
						
						transform.LookAt(endWayInLine.transform);
						transform.position += transform.forward * segDistance;
						createWayPoint();
						
						lineR.SetPosition(1, endWayInLine.transform.position);
					}
					else
					{
						transform.LookAt(endWayInLine.transform);
						transform.position += transform.forward * segDistance;
						createWayPoint();
					}
				}
				index++;
			}
			// Set only after every leg has been stored.
			GPSPointsReady = true;
					
		}
	}
	private void FixedUpdate()
	{
		
	}
	
	/// <summary>
	/// Records the cursor pose; once indCreation reaches 499 it stays there, so further positions
	/// overwrite the last slot while wayPointCount keeps counting.
	/// </summary>
	private void createWayPoint()
	{
		Positioning p = new Positioning();
		p.pos = transform.position;
		p.rot = transform.rotation;
		p.indice = indCreation;
		p.state = 0;
		lstPositions[indCreation] = p;
		indCreation = (indCreation + 1) >= lstPositions.Length ? lstPositions.Length - 1: indCreation + 1;
		wayPointCount++;
	}
	
	/// <summary>
	/// Resets the static flag and parks every pooled marker at y = -1000 until positions exist.
	/// </summary>
	void Start()
	{
		GPSPointsReady = false;
		for(int i = 0; i < lstWaypoints.Length; i++)
		{
			lstWaypoints[i] = (GameObject)Instantiate(wayPointPrefab, new Vector3(0, -1000, 0), Quaternion.identity);
		}
		
		InvokeRepeating("searchPoints", 0.1f, 0.1f);
		InvokeRepeating("updateWaypointVisible", 0.1f, 0.1f);
	}
	
	/// <summary>
	/// Places the 15 markers on consecutive stored positions, starting from the one nearest the
	/// aircraft.
	/// </summary>
	private void updateWaypointVisible()
	{
		if(aircraft == null) return;		

		ctdUtil++;

		// The nearest search runs on every second call, i.e. every 0.2 s. Each position that
		// becomes the running minimum during the scan is marked state 1, which shows it green;
		// nothing shown resets it.
		if(ctdUtil%2 == 0)
		{
			float lastMin = 99999f;
			for(int i = 0; i < indCreation; i++)
			{
				Positioning p = lstPositions[i];
				float d = Vector3.Distance(aircraft.transform.position, p.pos);
				if(d < lastMin)
				{
					lastMin = d;
					visibleIndice = i;
					p.state = 1;
				}
			}
		}

		
		// Keeps the window inside the filled range: with indCreation 100, the start is capped at
		// 84. Before any positions exist the result is negative and is floored to 0 on the next
		// line.
		visibleIndice = (visibleIndice + lstWaypoints.Length) >= indCreation ? indCreation - lstWaypoints.Length - 1: visibleIndice;
		visibleIndice = visibleIndice <= 0 ? 0 : visibleIndice;
		int lastVisible = (visibleIndice+1) >= indCreation ? indCreation-1 : visibleIndice+1;
		
		for(int j = 0; j < lstWaypoints.Length; j++)
		{
			// Slots never filled are null, and those markers are parked out of view.
			Positioning p = lstPositions[visibleIndice+j];
			if(p != null)
			{
				lstWaypoints[j].transform.position = p.pos;
				lstWaypoints[j].transform.rotation = p.rot;
				lstWaypoints[j].renderer.material.color = (p.state == 0) ? Color.blue : Color.green;
			}
			else
			{
				lstWaypoints[j].transform.position = new Vector3(0, -1000, 0);
			}
			// Markers on odd absolute indices are hidden, so every other position shows and the
			// pattern stays fixed as the window slides.
			if((visibleIndice+j)%2 == 1)
			{
				lstWaypoints[j].renderer.enabled = false;
			}
			else
			{
				lstWaypoints[j].renderer.enabled = true;
			}
		}
	}

	/// <summary>
	/// Debug-only marker at an anchor or smoothing point, named with a "000" prefix, its index and
	/// a label.
	/// </summary>
	private void InstantiateHelper(Positioning p, string name)
	{
		if(!debug) return;

		GameObject go = (GameObject)Instantiate(helper, p.pos, p.rot);
		go.name = "000"+p.indice+" "+name;
	}
}

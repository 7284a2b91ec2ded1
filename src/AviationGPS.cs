/*
 * Drives the GPS display that follows the aircraft. A 0.2-second repeating call moves this object
 * over the aircraft and turns the hero object to the aircraft's heading. It also fills a yellow
 * line with NewApproachingVector's approach points and writes the clock time, ETA and distance to
 * the final airport into a label. Until an Aircraft exists, each call searches for one. Once one
 * is found, it takes the final airport from MissionCreator and collapses every line vertex onto
 * the aircraft.
 */
using UnityEngine;

public class AviationGPS : MonoBehaviour {

	public GameObject hero;

	private LineRenderer lineRenderer;
	private Aircraft aircraft;

	private Airport airportFinal;
	public TextMesh distance;

	private Vector3 aircraftPos;
	private Vector3 airportPos;

	private bool linesCreated;

	public UILabel labelNGUIDistance;

	private GameObject gpsLine;
	private LineRenderer line;
	private float lineWidth = 380f;

	void Start () {
		linesCreated = false;

		gpsLine = new GameObject("GPS-Line");
		gpsLine.layer = gameObject.layer;
		line = gpsLine.AddComponent<LineRenderer>();
		line.material = new Material(Shader.Find("Self-Illumin/Diffuse"));
		line.material.color = Color.yellow;
		line.SetColors(line.material.color, line.material.color);
		line.SetWidth(lineWidth, lineWidth);
		// The vertex count is fixed here from lstPositions' length, so the index loops below rely
		// on that array keeping the same length.
		line.SetVertexCount(NewApproachingVector.lstPositions.Length);
		line.useWorldSpace = false;
		line.castShadows = false;

		InvokeRepeating("updateLabel", 0.2f, 0.2f);
	}

	private void updateLabel() {
		if(aircraft != null) {
			// Only x and z follow the aircraft; this object keeps its own height.
			transform.position = new Vector3(aircraft.transform.position.x, transform.position.y, aircraft.transform.position.z);
			hero.transform.localEulerAngles = new Vector3(hero.transform.localEulerAngles.x, aircraft.transform.localEulerAngles.y, hero.transform.localEulerAngles.z);

			//==== update GPS Points
			if(!linesCreated) {
				Vector3 lastV = aircraft.transform.position;
				for(int i = 0; i < NewApproachingVector.lstPositions.Length; i++) {
					Positioning p = NewApproachingVector.lstPositions[i];

					if(p != null) {
						lastV = p.pos;
						line.SetPosition(i, new Vector3(p.pos.x, 10, p.pos.z));
					} else {
						// A null entry repeats the last point seen, or the aircraft position if no
						// point has been seen yet. The gap then draws as a zero-length segment.
						line.SetPosition(i, lastV);
					}
				}

				// Points are rewritten on every call until the source reports them ready, so
				// points that arrive late still get drawn.
				if(NewApproachingVector.GPSPointsReady) {
					linesCreated = true;
				}
			}

			if(NewApproachingVector.GPSPointsReady && !linesCreated) {
				linesCreated = true;
			}
		} else {
			//==== keep updating aircraft
			aircraft = (Aircraft)GameObject.FindObjectOfType(typeof(Aircraft));
			if(aircraft != null) {
				MissionCreator mc = (MissionCreator)GameObject.FindObjectOfType(typeof(MissionCreator));
				airportFinal = mc.getAirportFinal();

				for(int i = 0; i < NewApproachingVector.lstPositions.Length; i++) {
					line.SetPosition(i, aircraft.transform.position);
				}
			}
		}
		//===== refresh gps label
		if(aircraft != null && airportFinal != null) {
			float distanceToAirport = Vector3.Distance(aircraft.transform.position, airportFinal.transform.position);

			//==== velocidade em ms
			float airspeed = aircraft.GetAirspeedKnots() / Conversions.MetersPerSecondToKnots;
			// A zero speed is treated as 1 m/s so the division below cannot fail; the ETA then
			// equals the distance in seconds.
			airspeed = (airspeed == 0) ? 1 : airspeed;

			float ctd = distanceToAirport / airspeed;
			// ctd is in seconds and the cast happens before the division. For example, 754 s gives
			// min 12 and sec 34, shown as "12:34". Values of 3600 or more show "--:--".
			int min = (int) ctd / 60;
			int sec = (int) ctd % 60;
			string updatedETA = "ETA: " + ((ctd >= 3600) ? "--:--" : "" + min + ":" + ((sec < 10) ? "0"+sec : ""+sec));


			string distance = "" + (int)distanceToAirport + " m";

			int m = System.DateTime.Now.Minute;
			string timeStr = "" + System.DateTime.Now.Hour + ":" + ((m < 10) ? "0"+m : ""+m);

			labelNGUIDistance.text = timeStr + "\n" + updatedETA + "\n" + distance;
		}
	}
}

/*
 * Each late update shifts the minimap terrain opposite to the player's position and rotates the
 * player pin to the player's heading. It places the waypoint pin from
 * MissionGenerator.posicaoFinal and draws a three-point red line to it. Until an object tagged
 * Player is found, it keeps searching and creates the line renderer once.
 */
using UnityEngine;

public class Minimap : MonoBehaviour {

	public GameObject mask;
	public GameObject terrain;
	public GameObject worldMap;
	public GameObject playerPin;
	public GameObject waypointPin;

	public Vector2 offset;
	private GameObject airplane;
	private float px;
	private float py;

	private LineRenderer lineRenderer;

	void Start () {
		mask.SetActive(true);
	}
	
	void LateUpdate () {
		if(airplane != null) {
			playerPin.transform.localRotation = Quaternion.Euler(0, 180, airplane.transform.localEulerAngles.y);
			
			// The first point takes the player pin's x and y but the waypoint's z, so the line
			// lies at the waypoint's depth. The last two points are the same.
			lineRenderer.SetPosition(0, new Vector3(playerPin.transform.position.x, playerPin.transform.position.y, waypointPin.transform.position.z));
			lineRenderer.SetPosition(1, waypointPin.transform.position);
			lineRenderer.SetPosition(2, waypointPin.transform.position);
			
			// The position term and the offset are both multiplied by the terrain's own scale, so
			// zooming changes how far the terrain shifts for the same flight distance.
			terrain.transform.localPosition = new Vector3((-airplane.transform.localPosition.x / 30564f * terrain.transform.localScale.x) + offset.x * terrain.transform.localScale.x, (airplane.transform.localPosition.z / 12762.2f * terrain.transform.localScale.y) + offset.y * terrain.transform.localScale.y, terrain.transform.localPosition.z);
			waypointPin.transform.localPosition = new Vector3((MissionGenerator.posicaoFinal.x / -30563f) + offset.x , (MissionGenerator.posicaoFinal.z / -12761.2f) - offset.y , waypointPin.transform.localPosition.z);
			
			// Nothing in this class shows the pin again after it is hidden.
			if(MissionGenerator.posicaoFinal == Vector3.zero)
				waypointPin.SetActive(false);
		} else {
			airplane = GameObject.FindGameObjectWithTag("Player");	
			
			if(lineRenderer == null) {
				lineRenderer = gameObject.AddComponent<LineRenderer>();
				lineRenderer.material = new Material(Shader.Find("Diffuse"));
				lineRenderer.material.color = Color.red;
				lineRenderer.SetColors(Color.red, Color.red);
				lineRenderer.SetWidth(0.1125f,0.1125f);
				lineRenderer.SetVertexCount(3);
			}
		}
	}
}

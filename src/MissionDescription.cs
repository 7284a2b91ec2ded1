/*
 * On start, fills this object's UILabel with a mission briefing taken from MissionCreator's static
 * fields: plane, start and final airports with aeroportoInicial and aeroportoFinal in brackets,
 * runway direction, reward and a weather line. It does nothing if no UILabel is attached.
 */
using UnityEngine;

public class MissionDescription : MonoBehaviour {
	
	UILabel label;
	
	void Start () {		
		label = gameObject.GetComponent<UILabel>();
		if(label != null) {
			Mission mission = MissionCreator.mission;
			Airport initAirport = MissionCreator.initialAirport;
			Airport finalAirport = MissionCreator.finalAirport;

			string climateText = "Clear sky. No clouds.";
			// wheater must hold a numeric string because int.Parse throws on anything else.
			// Numbers outside 0 to 3 keep the clear-sky text.
			switch(int.Parse(mission.wheater)) {
			case 0:
				climateText = "Clear sky. No clouds.";
				break;
			case 1:
				climateText = "Clear sky, with some clouds.";
				break;
			case 2:
				climateText = "Raining with some turbulence.";
				break;
			case 3:
				climateText = "Thunder storm, a lot of turbulence.";
				break;

			}

			label.text = "Your mission is fly a " + mission.missionPlane.name + " safe to " + finalAirport.name + ".";
			label.text += " Take off from " + initAirport.name + " (" + mission.aeroportoInicial + ")";
			label.text += " at runway " + mission.direction;
			label.text += " and head to " + finalAirport.name + " (" + mission.aeroportoFinal + "). Have a nice flight!";
			label.text += "\nReward for this mission: $" + mission.reward;
			label.text += "\nWheater: " + climateText;
		}
	}
	
	void Update () {
	}
}

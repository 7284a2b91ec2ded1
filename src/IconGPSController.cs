/*
 * At start, puts airportGPSIconTexture on the icon of the mission's final airport, which is found
 * by name as "Icon " plus that airport's name.
 */
using UnityEngine;

public class IconGPSController : MonoBehaviour
{
	public Texture2D airportGPSIconTexture;
	void Start ()
	{
		MissionCreator _mission = GameObject.FindObjectOfType(typeof(MissionCreator)) as MissionCreator;
		string _iconName = "Icon " + _mission.getAirportFinal (). name;
		GameObject _icon = GameObject.Find( _iconName );
		_icon.renderer.material.mainTexture = airportGPSIconTexture;
	}

}

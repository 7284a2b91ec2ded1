/*
 * Holds inspector-set airport data: size category, coordinates, name and runways, each a top and
 * down label.
 */
using System;
using UnityEngine;

public class Airport : MonoBehaviour
{
	public enum airportSize {aeroclube, aeroporto, aeroportoInternacional};

	public airportSize porte;
    public float latitude;
    public float longitude;
    public string name = string.Empty;
    public Runway[] runways = new Runway[1];
	
	
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}
}

/// <summary>
/// Serializable so Unity can show and store each runway inside the array.
/// </summary>
[Serializable]
public class Runway
{
	    public string top = string.Empty;
        public string down = string.Empty;
		
	  void Start ()
	  {
	  }

	  void Update ()
	  {
	  }
}

using System;
using UnityEngine;

// ATTACH THIS CODE TO THE AIRCRAFT PREFAB

public class AircraftInfo : MonoBehaviour
{
    public enum AircraftGroup
    {
        Small,
        Comercial,
        Cargo,
        Jet
    };

    public enum AircraftType
    {
        small,
        medium,
        heavy,
        jet
    };

    /// <summary>
    /// These constants follow the AircraftType order: small 0, medium 1, heavy 2, jet 3.
    /// </summary>
    public static int AIRCRAFT_SMALL = 0;
    public static int AIRCRAFT_MEDIUM = 1;
    public static int AIRCRAFT_HEAVY = 2;
    public static int AIRCRAFT_JET = 3;

    public AircraftType aircraftType;
    public AircraftGroup aircraftGroup;
    public int price;
    public int indice; // indice na list de aeronaves
    public string aircraftName = string.Empty;

    // calibração de Joystick
    public float joystickXMultiplicador = 1f;
    public float joystickYMultiplicador = 1f;

    // Use this for initialization
    void Start()
    {
        // A blank name falls back to the GameObject's name.
        if (aircraftName.Equals(string.Empty))
        {
            aircraftName = gameObject.name;
        }
    }
}

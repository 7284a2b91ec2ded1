/*
 * Jolts the object by a random offset at weather-dependent random intervals, then snaps it back to
 * its starting local position 0.2 seconds later. The jolt size scales with airspeed, altitude and
 * power, read from the first Aircraft found at start.
 */
using System;
using UnityEngine;

public class Turbulence : MonoBehaviour
{
    private Aircraft aircraft;

    public float power = 1f;
    public float initAtKnots = 30f;

    private Vector3 firstPosition;

    // Use this for initialization
    void Start()
    {

        aircraft = (Aircraft)GameObject.FindObjectOfType(typeof(Aircraft));

        firstPosition = gameObject.transform.localPosition;
        turbulence();
    }

    void turbulence()
    {
        float range = 0f;
        float time = 0f;

        if (TimeOfTheDay.wheater == TimeOfTheDay.WHEATER_CLEAR_SKY)
        {
            // Integer Range excludes the upper bound, so range is 0 to 4 and time 3 to 14 seconds.
            range = UnityEngine.Random.Range(0, 5);
            time = UnityEngine.Random.Range(3, 15);
        }
        else if (TimeOfTheDay.wheater == TimeOfTheDay.WHEATER_SOME_CLOUDS)
        {
            range = UnityEngine.Random.Range(0, 10);
            time = UnityEngine.Random.Range(3, 15);
        }
        else if (TimeOfTheDay.wheater == TimeOfTheDay.WHEATER_RAINING)
        {
            range = UnityEngine.Random.Range(0, 20);
            time = UnityEngine.Random.Range(2, 5);
        }
        else if (TimeOfTheDay.wheater == TimeOfTheDay.WHEATER_THUNDER_STORM)
        {
            range = UnityEngine.Random.Range(0, 40);
            time = UnityEngine.Random.Range(1, 3);
        }

        // The airspeed factor reaches 1 at initAtKnots and is capped there.
        float fatorVelocidadeKnots = aircraft.GetAirspeedKnots() / initAtKnots;
        fatorVelocidadeKnots = fatorVelocidadeKnots > 1f ? 1f : fatorVelocidadeKnots;

        // The altitude factor stays 1 below 500, rises to 2 at 1000, and is 0.1 above 4000.
        float fatorAltitude = aircraft.GetAltitude() / 500f;
        fatorAltitude = fatorAltitude < 1f ? 1f : fatorAltitude;
        fatorAltitude = fatorAltitude > 2f ? 2f : fatorAltitude;
        fatorAltitude = aircraft.GetAltitude() > 4000f ? 0.1f : fatorAltitude;

        // E.g. range 8, full speed, power 1 at altitude 1000: 0.8 × 2 = 1.6.
        range = ((range / 10f) * fatorVelocidadeKnots) * power * fatorAltitude;

        bool upOrDown = (UnityEngine.Random.Range(0, 100) % 2) == 0;
        float x = (upOrDown ? -1 : 1) * range;

        gameObject.transform.localPosition = new Vector3(x, gameObject.transform.localPosition.y + x, gameObject.transform.localPosition.z);

        Invoke("turbulence", time);

        Invoke("adjust", 0.2f);
    }

    void adjust()
    {
        gameObject.transform.localPosition = firstPosition;
    }
}

/*
 * Draws a ground shadow for the first Aircraft found, disabling itself if none exists. Start
 * records the starting offset and scale; LateUpdate then places the shadow at height zero, shifts
 * it diagonally, enlarges and fades it as altitude grows.
 */
using UnityEngine;

public class ShadowManager : MonoBehaviour
{
    private Aircraft aircraft;
    private Vector3 firstPosition;
    private Vector3 firstScale;
    private Vector3 scaleRecent;
    private Color color;

    // Use this for initialization
    void Start()
    {

        aircraft = (Aircraft)GameObject.FindObjectOfType(typeof(Aircraft));

        if (aircraft == null)
        {
            gameObject.SetActive(false);
            return;
        }

        firstScale = gameObject.transform.localScale;
        scaleRecent = new Vector3(0, 0, 0);

        // Shares the aircraft's parent so both live in the same space.
        gameObject.transform.parent = aircraft.gameObject.transform.parent;

        color = renderer.material.color;

        firstPosition = gameObject.transform.localPosition - aircraft.transform.position;
    }

    void LateUpdate()
    {
        float altitudeMaxima = 100f;
        float altitudeRecente = aircraft.transform.position.y;
        float visibilidadeMaxima = 50f;

        // At altitude 100 the shadow shifts 50 units along both x and z.
        float sombraAproximacao = (altitudeRecente / altitudeMaxima) * visibilidadeMaxima;

        gameObject.transform.eulerAngles = new Vector3(90f, aircraft.transform.eulerAngles.y, aircraft.transform.eulerAngles.z);
        gameObject.transform.position = new Vector3(aircraft.transform.position.x + sombraAproximacao + firstPosition.x, 0f, aircraft.transform.position.z + sombraAproximacao + firstPosition.z);

        float sizeMax = 2f;

        float rangeScale = firstScale.x * (sizeMax - 1f);
        // Scale rises linearly to double at altitude 100: firstScale.x 1 gives 1.5 at 50.
        float sizeRecent = firstScale.x + ((rangeScale * altitudeRecente) / altitudeMaxima);

        scaleRecent.x = sizeRecent;
        scaleRecent.y = sizeRecent;
        scaleRecent.z = sizeRecent;

        gameObject.transform.localScale = scaleRecent;

        // Alpha drops from 0.6 at ground to 0.35 at altitude 100.
        color.a = 0.6f - ((altitudeRecente / altitudeMaxima) / 4);

        renderer.material.color = color;
    }
}

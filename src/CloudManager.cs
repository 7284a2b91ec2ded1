/*
 * On start, reads the static weather setting from TimeOfTheDay, activates the matching cloud
 * object, shows or hides rain and tints the emission of each listed material. The two rainy
 * settings also thin the fog and poll the aircraft's height twice a second.
 */
using UnityEngine;

public class CloudManager : MonoBehaviour {
	public GameObject wheatherClearSky;
	public GameObject wheatherSomeClouds;
	public GameObject wheatherRaining;
	public GameObject wheatherThunderStorm;
	public GameObject rain;
    private Aircraft aircraft;
	public Material[] materialsToDarken;
	private void SetColor(float r, float g, float b){
		foreach (Material mat in materialsToDarken) {
			// Channels arrive on a 0–255 scale and are divided by 255, so 80 becomes about 0.31.
			mat.SetColor("_Emission", new Color(r / 255.0f, g / 255.0f, b / 255.0f, 1));
		}
	}

	void Start () {
        // Must be set before the repeating altitude check starts reading it.
        aircraft = FindObjectOfType<Aircraft>();
		if (TimeOfTheDay.wheater == TimeOfTheDay.WHEATER_CLEAR_SKY) {
			wheatherClearSky.SetActive (true);
			rain.SetActive (false);
			SetColor (80, 80, 80);
		} else if (TimeOfTheDay.wheater == TimeOfTheDay.WHEATER_SOME_CLOUDS) {
			wheatherSomeClouds.SetActive (true);
			rain.SetActive (false);
			SetColor (64, 64, 64);
		} else if (TimeOfTheDay.wheater == TimeOfTheDay.WHEATER_RAINING) {
			wheatherRaining.SetActive (true);
			rain.SetActive (true);
			InvokeRepeating("checkAltitude", 0.5f, 0.5f);
			SetColor (50, 50, 50);
			// Scales the scene's current density, so 0.02 becomes 0.002.
			RenderSettings.fogDensity /= 10;
			RenderSettings.fogColor = Color.white;
		} else if (TimeOfTheDay.wheater == TimeOfTheDay.WHEATER_THUNDER_STORM) {
			wheatherThunderStorm.SetActive (true);
			rain.SetActive (true);
			InvokeRepeating("checkAltitude", 0.5f, 0.5f);
			SetColor (50, 50, 50);
			RenderSettings.fogDensity /= 10;
			RenderSettings.fogColor = Color.white;
		}
	}

    private void checkAltitude()
    {
        // Above 9000 units rain is hidden; below it, each poll shows it again.
        if (aircraft.transform.position.y > 9000)
        {
            rain.SetActive(false);
        }
        else
        {
            rain.SetActive(true);
        }   
    }
}

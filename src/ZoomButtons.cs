using UnityEngine;

public class ZoomButtons : MonoBehaviour {

	public GameObject terrain;
	public float increment;
	public KeepScale waypoint;
	float multiplier;

	/// <summary>
	/// multiplier keeps the terrain's x:y scale ratio. init must run before onBegan, because
	/// multiplier starts at 0.
	/// </summary>
	public void init() {
		multiplier = terrain.transform.localScale.x/terrain.transform.localScale.y;
		onBegan();
	}

	public void onBegan() {
		// Zooming out stops once x would be 1.0 or less; zooming in stops once x would be 6 or more.
		if(terrain.transform.localScale.x + increment <= 1.0f && increment < 0) {
			return;
		}
		
		if(terrain.transform.localScale.x + increment >= 6.0f && increment > 0) {
			return;
		}
		
		terrain.transform.localScale = new Vector3(terrain.transform.localScale.x + increment, terrain.transform.localScale.y + increment / multiplier, terrain.transform.localScale.z);
		waypoint.updateScale();
	}
}

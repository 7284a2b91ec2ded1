/*
 * When the camera's orthographic size changes, places this object at local x = -size and z = size
 * and keeps its y.
 */
using UnityEngine;

public class GPSDistance : MonoBehaviour {

	public Camera camera;
	private float ortoSize;
	void Start () {}
	
	void Update () {
		if(ortoSize != camera.orthographicSize) {
			ortoSize = camera.orthographicSize;
			gameObject.transform.localPosition = new Vector3(-ortoSize, gameObject.transform.localPosition.y, ortoSize);
		}
	}
}

/*
 * Spawns the lightning prefab here 0.1 s after start, then again every 0.5 to 9.9 s for as long as
 * this object lives.
 */
using UnityEngine;

public class ThunderStormManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("createLighting", 0.1f);
	}
	
	private void createLighting (){
		Instantiate (lighting, this.transform.position, Quaternion.identity);
		float time = Random.Range (5, 100) / 10.0f;
		Invoke ("createLighting", time);
		
	}
	
	public GameObject lighting;
}

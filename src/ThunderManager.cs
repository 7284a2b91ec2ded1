/*
 * Draws one lightning bolt with a LineRenderer. Start picks 5 to 14 vertices and a random yaw.
 * raio then adds one jagged downward segment every 0.02 s, and when all are placed blink toggles
 * visibility a few times before destroying the object.
 */
using UnityEngine;

public class ThunderManager : MonoBehaviour {

	public Color c1 = Color.white;
	public Color c2 = Color.blue;

	private float stepSizeXOriginal = 200.0f;
	private float stepSizeYOriginal = 500.0f;
	private float stepSizeZOriginal = 200.0f;


	private int indice;
	
	private LineRenderer lineRenderer;
	
	private int maxSize;
	
	private Vector3 lastPos;

	private int blinkQtde;

	// Use this for initialization
	void Start () {
		this.maxSize = Random.Range (5, 15);
		lineRenderer = this.gameObject.AddComponent<LineRenderer>();
		
		lineRenderer.material = new Material(Shader.Find("Particles/Additive"));
		lineRenderer.SetColors(c1,c2);
		lineRenderer.SetWidth(80, 80);
		lineRenderer.SetVertexCount(maxSize);
		// Local space, so the random yaw below rotates the whole bolt.
		lineRenderer.useWorldSpace = false;
		lastPos = new Vector3 (0, 2000,0);
		this.transform.localEulerAngles = new Vector3(0, Random.Range (0, 360), 0);
		indice = 1;
		lineRenderer.SetPosition(0, lastPos);
		Invoke ("raio", 0.02f);
	}


	private void raio(){
		if (indice < maxSize) {
			float x = Random.Range (stepSizeXOriginal, stepSizeXOriginal * 2);
			// Reseeds the global Random from each draw and the clock, which also changes later
			// draws in other scripts.
			Random.seed = (int)(x * Time.time);
			float y = Random.Range (0,  stepSizeYOriginal * 2);
			Random.seed = (int)(y * Time.time);
			float z = Random.Range(stepSizeZOriginal, stepSizeZOriginal * 2);
			Random.seed = (int)(z * Time.time);

			// Each step moves 200 to 400 on x and z and drops 0 to 1000 on y.
			Vector3 pos = new Vector3(lastPos.x + x, lastPos.y - y, lastPos.z + z);
			
			lineRenderer.SetPosition(indice, pos);
			
			lastPos = pos;
			
			indice++;
			
			// Unplaced vertices collapse onto the newest point so the line ends there while it
			// grows.
			for (int i = indice; i < maxSize; i++) {
				lineRenderer.SetPosition(i, pos);
			}
			
			Invoke ("raio", 0.02f);
		} else {
			// 5 to 9; blink toggles blinkQtde + 1 times, e.g. 6 times for 5, before destroying.
			this.blinkQtde = Random.Range (5, 10);
			Invoke("blink", 0.05f);
		}
	}

	private void blink (){

		lineRenderer.enabled = !lineRenderer.enabled;
		
		blinkQtde--;
		
		if (blinkQtde < 0) {
			GameObject.Destroy (this.gameObject);
		} else {
			
			Invoke("blink", 0.05f);
		}
		
	}
}

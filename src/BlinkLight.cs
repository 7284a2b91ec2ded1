/*
 * Flashes the attached Light after wait seconds, then loops on for 0.1 s and off for time seconds
 * through two mutually Invoked methods.
 */
using UnityEngine;

public class BlinkLight : MonoBehaviour
{
	Light light;
	bool semaforo;
	public float wait = 2;
	public float time = 2;
	// Use this for initialization
	void Start ()
	{
		light = (Light)gameObject.GetComponent ("Light");
		if(light == null) return;
		Invoke("blink", wait);
	}
	
	void blink(){
		light.enabled = true;
		Invoke("desligar",0.1f);
	}
	
	void desligar(){
		light.enabled = false;
		Invoke("blink", time);
	}
}

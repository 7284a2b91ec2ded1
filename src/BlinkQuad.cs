/*
 * Toggles this object's renderer in a loop: shown 0.1 s, hidden time seconds, first shown after
 * wait seconds.
 */
using UnityEngine;

public class BlinkQuad : MonoBehaviour
{
	bool semaforo;
	public float wait = 2;
	public float time = 2;
	// Use this for initialization
	void Start ()
	{
		Invoke("blink", wait);
	}
	
	void blink(){
		gameObject.renderer.enabled = true;
		Invoke("desligar",0.1f);
	}
	
	void desligar(){
		gameObject.renderer.enabled = false;
		Invoke("blink", time);
	}
}

/*
 * Every speed seconds, rotates this object by a random 0 to 360 degrees around each axis whose
 * flag is set; speed is read only in Start.
 */
using UnityEngine;

public class RotateRain : MonoBehaviour {

	// Use this for initialization
	void Start () {
		InvokeRepeating("rodar", speed, speed);
	}

	private void rodar(){
		this.transform.Rotate (new Vector3(x?Random.Range(0f, 360f):0, y?Random.Range(0f, 360f):0, z?Random.Range(0f, 360f):0));
	}

	public bool x;
	public bool y;
	public bool z;
	public float speed = 0.2f;
	}

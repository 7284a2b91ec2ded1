using UnityEngine;

public class RotateSimple : MonoBehaviour {

    public bool x = true, y,z;

    public float speed = 100; 
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Local-space spin. With only x set, it turns 100 degrees per second.
        transform.Rotate(new Vector3(x ? 1 : 0, y ? 1 : 0, z ? 1 : 0) * Time.deltaTime * speed);
    }

}

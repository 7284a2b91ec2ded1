using UnityEngine;
public class RotationCamera : MonoBehaviour
{

    public Transform pivot;

	
	public float  maxY, minY;


    // Use this for initialization
    void Start()
    {	
    }
    

    // Update is called once per frame
    void Update()
    {
        // Re-aims every frame, so the pivot stays centred as either moves.
        transform.LookAt(pivot);
    }


}

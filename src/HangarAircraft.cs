/*
 * Returns the RotationCamera, searching children only when none is assigned, and caches what it
 * finds.
 */
using UnityEngine;

public class HangarAircraft : MonoBehaviour
{
    public RotationCamera rotationCamera;

    public RotationCamera getRotationCamera()
    {
        if (rotationCamera == null)
        {
            rotationCamera = gameObject.GetComponentInChildren<RotationCamera>();
        }
        return rotationCamera;
    }

}

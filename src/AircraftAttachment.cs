using UnityEngine;

/// <summary>
/// Used as a base class for smaller GameObjects that 
/// are bolted to an Aircraft. Not intended to be used
/// as a "success" counter to the AircraftPhysics.
/// </summary>
[AddComponentMenu("UnityFS/Base/AircraftAttachment")]
public class AircraftAttachment : MonoBehaviour
{
    /// <summary>
    /// Starts false. Only SetControllable changes it, for subclasses to read.
    /// </summary>
    protected bool Controllable = false;

    public void SetControllable(bool enable)
    {
        Controllable = enable;
    }
}

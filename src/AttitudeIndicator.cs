using UnityEngine;

/// <summary>
/// Very simple attitude indicator script intended to be
/// set as a child of the scene and target the Player's
/// aircraft as it moves about.
///
/// This is a very simple dial, and may or may not be useful
/// to you in your project.
/// </summary>
[AddComponentMenu("UnityFS/Cockpit/Attitude Indicator")]
public class AttitudeIndicator : MonoBehaviour
{
    /// <summary>
    /// Standard Unity3D method
    ///
    /// We will project the aircraft's forward vector to horizontal plane,
    /// so we can at least leave the pitch intact. The we LookAt() that
    /// direction, then reverse our signs to keep the dial the same
    /// direction as the aircraft's motion.
    /// </summary>
    public void Update()
    {
        // Heading flattened to horizontal. If the root points straight up or down, this becomes
        // zero after Normalize.
        Vector3 projectedForward = transform.root.forward;
        projectedForward.y = 0;
        projectedForward.Normalize();

        transform.LookAt(transform.position + projectedForward);
        // Only the local x angle is negated. Y and z keep what LookAt produced.
        transform.localEulerAngles = new Vector3(-transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z);
    }
}

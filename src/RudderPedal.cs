using UnityEngine;

/// <summary>
/// Manages the rudder pedals in motion.
/// Can also be used for other control sticks and such.
/// </summary>
[AddComponentMenu("UnityFS/Cockpit/Rudder Pedal")]
public class RudderPedal : MonoBehaviour
{
    public Vector3 TranslateAxis = Vector3.forward;     //< Axis by which we will translate
    public float DeflectionMeters = 0.1f;               //< Maximum allowed deflection.

    [HideInInspector]
    public InputController Controller = new InputController();
    Vector3 InitialPosition = Vector3.zero;

    void Start()
    {
        InitialPosition = transform.localPosition;
        // Normalized so DeflectionMeters is the true distance. An axis of (0,0,2) still moves 0.1
        // m at input 1.
        TranslateAxis.Normalize();
    }

    void Update()
    {
        float amountToTranslate = Controller.GetAxisInput() * DeflectionMeters;

        // Reset to rest each frame so offsets never accumulate. Input 0.5 moves 0.05 m.
        transform.localPosition = InitialPosition;
        transform.localPosition += TranslateAxis * amountToTranslate;
    }
}

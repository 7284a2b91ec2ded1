using UnityEngine;

/// <summary>
/// Fades between the slow and fast propeller materials by RPM above idle.
/// </summary>
public class PropelerController : MonoBehaviour {

    public Material propeler;
    public Material propelerFast;

    private float maxRMP;

    Engine lstEngines;

    float currentRMP = 10;
    // Use this for initialization
    void Start () {
        if (lstEngines == null) {
            lstEngines = GameObject.FindObjectOfType<Engine>();
            if(lstEngines!=null)
                maxRMP = lstEngines.MaxRPM - lstEngines.IdleRPM;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (lstEngines != null)
        {
            // Idle 800 and max 2800 give maxRMP 2000. At 1800 RPM the ratio is 0.5, so fast alpha
            // is 0.5 and normal alpha 0.4. Fast alpha caps at 0.7.
            currentRMP = lstEngines.GetRPM() - lstEngines.IdleRPM;

            if (currentRMP < maxRMP){
                Color c = propelerFast.color;
                float ratio = (currentRMP / maxRMP);
                c.a = ratio > 0.7f ? 0.7f : ratio;
                propelerFast.color = c;
                //Normal
                c = propeler.color;
                c.a = 0.9f - ratio;
                propeler.color = c;
            }
        }
        else
        {
            // The engine may not exist at Start, so keep searching each frame.
            lstEngines = GameObject.FindObjectOfType<Engine>();
            if (lstEngines != null)
                maxRMP = lstEngines.MaxRPM - lstEngines.IdleRPM;
        }
    }
}

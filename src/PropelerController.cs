/*
 * Fades between a normal and a fast propeller material using engine RPM above idle. Start or any
 * later Update finds the Engine and sets maxRMP to the RPM range above idle.
 */
using UnityEngine;

public class PropelerController : MonoBehaviour {

    public Material propeler;
    public Material propelerFast;

    private float maxRMP;

    Engine engine;

    float currentRMP = 10;
    // Use this for initialization
    void Start () {
        if (engine == null) {
            engine = GameObject.FindObjectOfType<Engine>();
            if(engine!=null)
                maxRMP = engine.MaxRPM - engine.IdleRPM;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (engine != null)
        {
            currentRMP = engine.GetRPM() - engine.IdleRPM;

            if (currentRMP < maxRMP){
                Color c = propelerFast.color;
                // For example, idle 800, max 2800 and RPM 1800 give ratio 0.5: fast alpha 0.5,
                // normal alpha 0.4. At or above max, the alphas keep their last values.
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
            engine = GameObject.FindObjectOfType<Engine>();
            if (engine != null)
                maxRMP = engine.MaxRPM - engine.IdleRPM;
        }
    }
}

/*
 * Ties the energy of four particle emitters to the first engine's power. Start keeps each
 * emitter's configured minEnergy divided by maxEffect as a floor. Once a scene-wide search finds
 * engines, Update sets min and max energy to that floor plus power times the configured value. It
 * disables this object when any engine is Off.
 */
using UnityEngine;

public class JetEngineManager : MonoBehaviour
{

	public ParticleEmitter emitterFire;
	public ParticleEmitter emitterCircle;
	public ParticleEmitter emitterFlash;
	public ParticleEmitter emitterSparcle;

	private Engine[] engines;
	private float minFire;
	private float minCircle;
	private float minFlash;
	private float minSparcle;

	public float maxEffect = 3;

	// Use this for initialization
	void Start ()
	{
		minFire = emitterFire.minEnergy / maxEffect;
		minCircle = emitterCircle.minEnergy / maxEffect;
		minFlash = emitterFlash.minEnergy / maxEffect;
		minSparcle = emitterSparcle.minEnergy / maxEffect;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (engines != null && engines.Length > 0) {
			// Example: minEnergy 3 and maxEffect 3 give a floor of 1; power 0.5 yields 1 + 1.5 =
			// 2.5, and power 1 yields 4.
			float newMinFire = engines [0].GetEnginePowerZeroToOne () * (minFire * maxEffect);
			float newMinCircle = engines [0].GetEnginePowerZeroToOne () * (minCircle * maxEffect);
			float newMinFlash = engines [0].GetEnginePowerZeroToOne () * (minFlash * maxEffect);
			float newMinSparcle = engines [0].GetEnginePowerZeroToOne () * (minSparcle * maxEffect);

			emitterFire.minEnergy = minFire + newMinFire;
			emitterFire.maxEnergy = minFire + newMinFire;

			emitterCircle.minEnergy = minCircle + newMinCircle;
			emitterCircle.maxEnergy = minCircle + newMinCircle;

			emitterFlash.minEnergy = minFlash + newMinFlash;
			emitterFlash.maxEnergy = minFlash + newMinFlash;

			emitterSparcle.minEnergy = minSparcle + newMinSparcle;
			emitterSparcle.maxEnergy = minSparcle + newMinSparcle;


			foreach (Engine motor in engines) {
				if (motor.CurrentEngineState == Engine.EngineState.Off) {
					// Deactivation stops Update, so the effects stay off.
					this.gameObject.SetActive (false);
				}
			}

		} else {
			try {
				engines = Object.FindObjectsOfType (typeof(Engine)) as Engine[];
			} catch {
			}
		}
	}
}

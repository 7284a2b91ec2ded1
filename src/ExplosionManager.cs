/*
 * Decides from this object's collisions whether its Aircraft crashed or landed. Two 0.2 s polls
 * run: one finds the Aircraft and derives a landing-speed limit, the other arms crashes once the
 * aircraft rises above y 3. Each collision is judged 0.1 s later by executarColisao, with
 * lockColisao keeping one judgement pending. A crash stops engines, spawns flames and explosions
 * and returns to the menu after 10 s; otherwise MissionCreator is asked about the object under the
 * center of gravity.
 */
using UnityEngine;

public class ExplosionManager : MonoBehaviour
{
	public GameObject explosion;
	private Aircraft aircraft;
	private Engine[] engines;
	public GameObject flame;

	private int indFlame;
	private int indExplosion;
	private bool fireOnPlane;

	private bool crashStarted;
	private bool canExplode;
	private bool lockColisao;
	public Collision collisao;
	private bool endGame;

	private float maxLandingSpeedKNOTs = 9999f;
	public float maxRotationForLanding = 12;
	private float multiplierMaxLandingSpeed = 1.5f;

	/// <summary>
	/// These record spawn positions, at most 20 flames and 50 explosions. Unfilled slots stay
	/// Vector3.zero, so spawns within maxDistance of the origin are also refused.
	/// </summary>
	private Vector3[] poolFlame = new Vector3[20];
	private Vector3[] poolExplosion = new Vector3[50];

	private bool canCreateExplosion = true;
	private float maxDistance = 2;

	private int maskLayerValue = 18432;

	void Start ()
	{
		canExplode = false;

		this.InvokeRepeating ("getAircraft", 0.2f, 0.2f);
		this.InvokeRepeating ("checkIfCanExplode", 0.2f, 0.2f);

		fireOnPlane = true;
	}


	private void checkIfCanExplode ()
	{
		if (aircraft != null) {
			if (aircraft.transform.position.y > 3) {
				canExplode = true;
				CancelInvoke ("checkIfCanExplode");
			}
		}
	}

	/// <summary>
	/// Polls until GetComponent finds an Aircraft here. Errors are swallowed, so
	/// maxLandingSpeedKNOTs can stay 9999. Engines are searched scene-wide.
	/// </summary>
	private void getAircraft ()
	{
		if (aircraft == null) {
			try {
				aircraft = gameObject.GetComponent<Aircraft> ();
				try {
					engines = Object.FindObjectsOfType (typeof(Engine)) as Engine[];
					float ForceAtMaxRPM = 0;
					foreach (Engine engine in engines) {
						ForceAtMaxRPM += engine.ForceAtMaxRPM;
					}

					//get force to kn
					ForceAtMaxRPM = ForceAtMaxRPM * 2 / (gameObject.rigidbody.mass / 10f);

					// Example: summed force 5000 and mass 1000 give 5000*2/100 = 100, times 1.5 =
					// 150 knots.
					maxLandingSpeedKNOTs = ForceAtMaxRPM * multiplierMaxLandingSpeed;
				} catch {
				}
			} catch {
			}
		} else {
			CancelInvoke ("getAircraft");
		}
	}

	private bool checkValidPosition (Vector3 pos, Vector3[] pool)
	{
		for (int i = 0; i < pool.Length; i++) {
			if (Vector3.Distance (pos, pool [i]) <= maxDistance) {
				return false;
			}
		}
		return true;
	}

	private void createFire (GameObject particula, Vector3 pos, bool setarOParent)
	{
		bool created = false;
		if (particula == flame) {
			if (checkValidPosition (pos, poolFlame) && indFlame < poolFlame.Length) {
				created = true;
				poolFlame [indFlame] = pos;
				indFlame++;
			}
		} else if (particula == explosion) {

			// Explosions are also rate-limited: after one spawns, none can until unblockExplosion
			// runs 0.25 s later.
			if (canCreateExplosion && checkValidPosition (pos, poolExplosion) && indExplosion < poolExplosion.Length) {
				canCreateExplosion = false;
				created = true;
				poolExplosion [indExplosion] = pos;
				indExplosion++;
				Invoke ("unblockExplosion", 0.25f);				
			}
		}

		if (created) {
			GameObject novaExp = (GameObject)Instantiate (particula, pos, Quaternion.identity);
			if (setarOParent) {
				novaExp.transform.parent = gameObject.transform;
			}
		}

		
	}

	private void unblockExplosion ()
	{
		canCreateExplosion = true;
	}

	


	void OnCollisionExit (Collision collisionInfo)
	{
		crashStarted = false;
	}

	/// <summary>
	/// Only during a crash does sustained contact re-enter OnCollisionEnter, so scraping keeps
	/// spawning effects.
	/// </summary>
	void OnCollisionStay (Collision collisionInfo)
	{
		if (crashStarted) {
			OnCollisionEnter (collisionInfo);
		}
	}

	void OnCollisionEnter (Collision collision)
	{
		if (!canExplode) {
			return;
		}
		// Later collisions overwrite this, so the delayed judgement sees the last one.
		collisao = collision;
		if (!lockColisao) {
			Invoke ("executarColisao", 0.1f);
			lockColisao = true;
		}
		
	}

	private void executarColisao ()
	{
		Collision collision = this.collisao;
		if (aircraft) {
			bool grounded = false;
			WheelCollider[] wheelColliders = Object.FindObjectsOfType (typeof(WheelCollider)) as WheelCollider[];
			foreach (WheelCollider col in wheelColliders) {
				grounded = col.isGrounded ? true : grounded;
			}

			float zRotation = gameObject.transform.localEulerAngles.z;
			// Folds the roll into 0–180: 350° becomes 10°, under the default limit of 12.
			zRotation = zRotation > 180 ? 360 - zRotation : zRotation;

			bool batendoForte = aircraft.GetAirspeedKnots () >= this.maxLandingSpeedKNOTs;
			bool rotacaoInvalida = zRotation >= maxRotationForLanding;
			bool foraDoChao = !grounded;

			if (batendoForte || rotacaoInvalida || foraDoChao) {
				crashStarted = true;

				gameObject.rigidbody.drag = 0.5f;

				// Integer Random.Range excludes the upper bound: four engines give 1 to 3 burning
				// engines, taken in array order.
				int numEng = Random.Range (1, engines.Length);
				int i = 0;
				foreach (Engine engine in engines) {
					engine.CurrentEngineState = Engine.EngineState.Off;
					if (i < numEng && fireOnPlane) {
						createFire (flame, engine.transform.position, true);
					}
					i++;
				}
				if (fireOnPlane) {
					CenterOfGravity cg = gameObject.GetComponentInChildren<CenterOfGravity> ();
					createFire (flame, cg.transform.position, true);
				}

				// Engine and center-of-gravity flames come only from the first crash judgement;
				// contact-point effects repeat.
				fireOnPlane = false;

				foreach (ContactPoint v in collision.contacts) {
					createFire (explosion, v.point, false);

					// The (2, 0, 2) offset lies about 2.83 units away, beyond maxDistance 2, so
					// the contact-point flame does not block it.
					Vector3 v2 = new Vector3 (v.point.x + maxDistance, v.point.y, v.point.z + maxDistance);
					createFire (flame, v.point, true);
					createFire (flame, v2, false);

				}

				CarDamage carDamage = FindObjectOfType<CarDamage> ();
				if (carDamage != null) {
					carDamage.colidir (collision);
				}

				if (!endGame) {
					endGame = true;
					Invoke ("EndGameToMenu", 10);
				}
				
			} else {
				CenterOfGravity cg = aircraft.GetComponentInChildren<CenterOfGravity> ();
				Vector3 cgPos = cg.transform.position;
				cgPos.y = -100;

				MissionCreator mc = FindObjectOfType<MissionCreator> ();

				RaycastHit hit;
				// Casts straight down to y -100 on maskLayerValue layers only, then climbs the hit
				// object's parents until a name completes a mission.
				if (Physics.Linecast (cg.transform.position, cgPos, out hit, maskLayerValue)) {
					//utilizar o LayerMask para filtrar
					Transform finalTarget = hit.transform;
					while (finalTarget != null) {
						if (mc.checkMissionCompleted (finalTarget.name))
							break;
						finalTarget = finalTarget.transform.parent;
					}
				}

			}
		}
		



		lockColisao = false;
	}

	private void EndGameToMenu ()
	{
		PlayerPrefs.SetString ("TO_LOAD", "MainMenu");
		PlayerPrefs.Save ();
		Application.LoadLevel ("Loading");
	}
}

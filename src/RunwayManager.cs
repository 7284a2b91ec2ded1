/*
 * Handles runway lights. Meshes under this object are shown only while the aircraft is within
 * 10000 units of the parent. Two single blink lights step backwards through recorded position
 * lists every 0.2 s. Execute does nothing until startSearchForMeshes has found the aircraft, and
 * Init must create both lists before the meshes are found, because Execute reads them from then
 * on.
 */
using System.Collections;

using UnityEngine;

/// <summary>
/// Classe responsável por fazer o gerenciamento da pista de pouso.
/// </summary>
public class RunwayManager : MonoBehaviour {

	public ArrayList lstBlinkLights;
	public ArrayList lstBlinkLightsTakeOff;
	public MeshRenderer[] meshs;

	public GameObject blinkLight;
	public GameObject blinkTakeOffLight;

	private int indiceBlink;
	private int indiceBlinkTakeoff;

	private int ctdBlinkLights = 0;

	Aircraft aircraft;

	// Use this for initialization
	void Start () {
		InvokeRepeating ("Execute", 0.2f, 0.2f);
	}

	public void Init(){
		lstBlinkLights = new ArrayList ();
		lstBlinkLightsTakeOff = new ArrayList();

	}

	private void searchForMeshes (){
		this.meshs = this.gameObject.GetComponentsInChildren<MeshRenderer> ();
		this.aircraft = GameObject.FindObjectOfType<Aircraft> ();
	}

	private void Execute () {

		this.ctdBlinkLights++;

		if (this.aircraft == null){
			return;
		}

		// Distance is measured from the parent, not from this object.
		float dist = Vector3.Distance(this.transform.parent.transform.position, this.aircraft.transform.position);
		if (meshs != null && meshs.Length > 0) {
			if (dist < 10000) {
					for (int i = 0; i < meshs.Length; i++) {
							meshs [i].gameObject.SetActive (true);
					}

					// Selects the element at indiceBlink; if the index is out of range the light
					// stays where it is.
					for (int i = 0; i < this.lstBlinkLights.Count; i++) {

							if (i == indiceBlink) {
									blinkLight.transform.position = (Vector3)this.lstBlinkLights [i];
									break;
							}

					}

					// Walks downward and wraps: with 4 positions, 0 becomes 3, then 2, 1, 0. An
					// empty list leaves it at -1, so nothing moves.
					indiceBlink = indiceBlink - 1 < 0 ? lstBlinkLights.Count - 1 : indiceBlink - 1;



					for (int i = 0; i < lstBlinkLightsTakeOff.Count; i++) {

							if (i == indiceBlinkTakeoff) {
									blinkTakeOffLight.transform.position = (Vector3)lstBlinkLightsTakeOff [i];
									break;
							}

					}

					indiceBlinkTakeoff = indiceBlinkTakeoff - 1 < 0 ? lstBlinkLightsTakeOff.Count - 1 : indiceBlinkTakeoff - 1;
			} else {
					for (int i = 0; i < meshs.Length; i++) {
							meshs [i].gameObject.SetActive (false);
					}
			}
		}
	}


	/// <summary>
	/// Stored boxed in the ArrayList; Execute unboxes it with a cast.
	/// </summary>
	public void addBlinkLight(Vector3 pos){
		this.lstBlinkLights.Add (new Vector3 (pos.x, pos.y, pos.z));
	}

	public void addBlinkLightTakeoff(Vector3 pos){
		this.lstBlinkLightsTakeOff.Add(new Vector3 (pos.x, pos.y, pos.z));
	}
	
	/// <summary>
	/// Meshes and aircraft are looked up 0.2 s later, so only children present by then are
	/// switched.
	/// </summary>
	public void startSearchForMeshes(){
		Invoke ("searchForMeshes", 0.2f);

	}

}

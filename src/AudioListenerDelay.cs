/*
 * Enables this object's AudioListener one second after Start, using Invoke.
 */
using UnityEngine;

public class AudioListenerDelay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("EnableAudio",1);

	}
	void EnableAudio(){
		AudioListener mylistener = gameObject.GetComponent<AudioListener> ();
		mylistener.enabled = true;
	}
}

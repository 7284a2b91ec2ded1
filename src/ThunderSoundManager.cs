/*
 * Plays one randomly chosen thunder clip after a random delay, then destroys its object once the
 * clip's length has passed.
 */
using UnityEngine;
using System;

public class ThunderSoundManager : MonoBehaviour {
	 
	// Use this for initialization
	void Start () {
		this.indice = UnityEngine.Random.Range (0, thunder.Length);
		// Range(1, 10) gives 1 to 9, so this is 1.0 down to 0.2; it serves as the delay and sets
		// pitch, not loudness.
		this.volume = 1.1f - UnityEngine.Random.Range (1, 10) / 10.0f;
		Invoke ("sound", volume);
	}
	
	void sound (){
		
		AudioSource audio = this.gameObject.AddComponent<AudioSource>();
		audio.clip = thunder [indice];
		audio.Play ();
		audio.volume = 1f;
		Debug.Log ("TocouThunder!");
		// Pitch 0.85 to 1.25.
		audio.pitch = 0.75f + volume / 2;
		Invoke ("killme", thunder [indice].length);
	}
	
	private void killme (){
		GameObject.Destroy (this.gameObject);
	}
	
	public AudioClip[] thunder;
	
	private float volume;
	
	private int indice;
}

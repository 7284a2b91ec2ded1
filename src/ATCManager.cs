/*
 * Plays a random clip from lstClip on the attached audio source two seconds after start, then
 * keeps rescheduling itself.
 */
using System;
using UnityEngine;

public class ATCManager : MonoBehaviour {

	public AudioClip[]  lstClip;

	public float invokeTime = 10f;
	public float random = 5f;

	// Use this for initialization
	void Start () {
		Invoke ("playAudio", 2f);
	}

	void playAudio()
	{
		if (lstClip == null || lstClip.Length <= 0)
			return;

		int rand = UnityEngine.Random.Range (0, lstClip.Length);

		audio.clip = lstClip [rand];
		audio.Play ();

		// Delay spans invokeTime ± random, e.g. 5 to 15 seconds, never below 1.
		float at = invokeTime + (UnityEngine.Random.Range (0f, random*2)-random);
		
		at = at <= 1f ? 1f : at;

		Invoke ("playAudio", at);
	}
}

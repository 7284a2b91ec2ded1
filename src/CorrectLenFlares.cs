using UnityEngine;

/// <summary>
/// Only exposes a Flare field, and Start does nothing.
/// </summary>
public class CorrectLenFlares : MonoBehaviour
{
	public Flare flare;
	// Use this for initialization
	void Start ()
	{	
	}
}

/*
 * On each click, advances a counter that wraps to 0 past the camera count. It then activates the
 * AircraftCamera whose cameraIndex equals the counter and deactivates all the others.
 */
using UnityEngine;

public class ChangeCameraController : MonoBehaviour {

	private int CurrentCameraIndex = 0;
	private AircraftCamera[] AircraftCameras = null;

	void Start()
	{
	}

	void Update()
	{
	}

	public void clicked()
	{
		if (AircraftCameras == null)
		{
			// The cameras are found on the first click and cached for every later click.
			AircraftCameras = FindObjectsOfType(typeof(AircraftCamera)) as AircraftCamera[];
		}
		if (AircraftCameras != null)
		{
			// The counter starts at 0 and advances before it is used, so the first click selects
			// index 1.
			CurrentCameraIndex++;
			if (CurrentCameraIndex >= AircraftCameras.Length)
			{
				CurrentCameraIndex = 0;
			}
			for(int i = 0; i < AircraftCameras.Length; i++)
			{
				if (AircraftCameras[i].cameraIndex == CurrentCameraIndex)
				{
					AircraftCameras[i].SetCameraActive(true);
				}
				else
				{
					AircraftCameras[i].SetCameraActive(false);
				}
			}
		}
		JoystickController.hitCount  =2;
	}
}

using UnityEngine;

/// <summary>
/// Fits the camera into a window whose left edge and width depend on the screen aspect ratio. Top
/// and height are fixed.
/// </summary>
public class CameraResize : MonoBehaviour
{
	private Camera currentCamera;
	private float viewPortY = .40F;
	private float viewPortH = .48F;
	
	/// <summary>
	/// All three tables must stay the same length and be sorted by ascending ratio.
	/// </summary>
	private float[] listOfAspectRatio = {1.3333334F, 1.5F, 1.6F, 1.6666666F, 1.7066667F, 1.7604166F, 1.775F};
	private float[] listOfX = {.001F, .05F, .08F, .095F, .105F, .12F, .12F};
	private float[] listOfW = {.71F, .64F, .6F, .58F, .56F, .54F, .54F};
	


	/// <summary>
	/// Ratios are compared as truncated hundredths, so 1.3333 becomes 133. The first table entry at
	/// or above the screen picks the index, and anything wider than 1.775 takes the last one.
	/// </summary>
	private int getIndexOfXandW()
	{
		float screenRatio = (float) Screen.width/ (float) Screen.height;
		
		for( int i = 0; i < listOfAspectRatio.Length; i++ )
		{
			int ratio = (int)(screenRatio * 100F);
			int aspectRatio =(int)( listOfAspectRatio[i] * 100F);
			if( ratio <= aspectRatio )
			{
				return i;
			}
		}

		return listOfAspectRatio.Length - 1;
	}

	// Use this for initialization
	void Start ()
	{
		currentCamera = gameObject.GetComponent<Camera>();
		toWindowMode();
	}


	public void toFullScreen()
	{
		currentCamera.rect = new Rect(0F, 0F, 1F, 1F);
	}

	public void toWindowMode()
	{
		int index = getIndexOfXandW();
		currentCamera.rect = new Rect(listOfX[index], viewPortY, listOfW[index], viewPortH);
	}
}

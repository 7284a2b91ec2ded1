/*
 * Every animationInterval seconds, steps cyclically through listOfButtons and sends OnClick to the
 * next one; with three buttons the order is 1, 2, 0, 1.
 */
using UnityEngine;

public class BuyPackBanner : MonoBehaviour
{
	public GameObject[] listOfButtons;
	private int indexOfListOfButtons = 0;
	public int animationInterval = 1;

	// Use this for initialization
	void Start ()
	{
		InvokeRepeating( "animateBanner", animationInterval, animationInterval );

	}

	void animateBanner()
	{
		indexOfListOfButtons++;

		if( indexOfListOfButtons == listOfButtons.Length )
		{
			indexOfListOfButtons = 0;
		}

		listOfButtons[indexOfListOfButtons].SendMessage("OnClick");
	}

}

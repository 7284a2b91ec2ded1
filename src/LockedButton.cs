/*
 * Shows or hides lockedBackground to mark the button as locked or unlocked.
 */
using UnityEngine;

public class LockedButton : MonoBehaviour
{
	public GameObject lockedBackground;

	public void lockButton()
	{
		lockedBackground.SetActive( true );
	}

	public void unlockButton()
	{
		lockedBackground.SetActive( false );
	}
}

/*
 * On mobile platforms, runs the chosen action once per press of Escape: exit quits the
 * application, and custom sends functionTarget as a message to targetObject.
 */
using UnityEngine;

public class DeviceBackButton : MonoBehaviour
{
	public GameObject targetObject;

	public string functionTarget;

	public Action action;

	private void performAcition()
	{
		switch( action )
		{
		case Action.exit:
			Application.Quit();
			break;

		case Action.custom:
			targetObject.SendMessage( functionTarget );
			break;
		}
	}
	
	public enum Action
	{
		exit,
		custom
	};

	bool blocked = false;

	void Update ()
	{
		if( Application.platform == RuntimePlatform.Android ||
		    Application.platform == RuntimePlatform.IPhonePlayer ||
		    Application.platform == RuntimePlatform.WP8Player ||
		    Application.platform == RuntimePlatform.BB10Player )
		{
			// blocked latches after firing and clears only once the key is released, so holding
			// the key does not repeat the action.
			if( Input.GetKey (KeyCode.Escape) && !blocked )
			{
				blocked = true;
				
				
				performAcition();
			}
			else if( !Input.GetKey (KeyCode.Escape) )
			{
				blocked = false;
			}
		}
	}
}

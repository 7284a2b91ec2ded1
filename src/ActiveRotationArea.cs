/*
 * Turns drags on this object's collider into orbiting and vertical movement of a RotationCamera.
 * The input handlers raycast each pointer position and, while the press stays on this object,
 * store the clamped offset from where the press began in deltaX and deltaY. Update then applies
 * them: the pivot spins about Y at a steady speed plus deltaX, the camera slides in height by
 * deltaY, and both deltas decay toward zero each frame. Update does nothing while rotationCamera
 * is null; reset supplies it and records the position used to pin x and z.
 */
using UnityEngine;

public class ActiveRotationArea : MonoBehaviour
{
	public Camera referenceCamera;
	public RotationCamera rotationCamera;
	public Vector2 activeAxis;
	public float rotationSpeed;
	public float maxRotationSpeed;
	public float decelerationSpeed;

	private Ray ray;
	private RaycastHit raycastHit;
	private bool mouseDown = false;

	private float touchStarX = 0;
	private float touchStarY = 0;
	/// <summary>
	/// Constant spin added every frame; its sign follows the last nonzero deltaX, so the pivot
	/// keeps turning the way it was last dragged.
	/// </summary>
	private float currentRotationSpeed;

	private Vector3 startPositionCamera;
	private float deltaX = 0;
	private float deltaY = 0;

	private void processTouch( Vector2 point )
	{
		ray = referenceCamera.ScreenPointToRay( point );

		// Only a hit whose transform is this object counts; a pointer that strays elsewhere leaves
		// the deltas alone, and they keep decaying.
		if( Physics.Raycast( ray.origin, ray.direction, out raycastHit ) && raycastHit.transform == gameObject.transform )
		{	
			if( !mouseDown )
			{
								
				// The first hit of a press records its origin; later hits measure from that point,
				// not from the previous frame.
				touchStarX = point.x;
				touchStarY = point.y;
			}
			else
			{
				deltaX = touchStarX - point.x;
				deltaY = touchStarY - point.y;

				// Example with maxRotationSpeed 10: a drag from x 100 to x 130 gives deltaX -30,
				// which is clamped to -10.
				if( deltaX > maxRotationSpeed )
				{
					deltaX = maxRotationSpeed;
				}
				else if( deltaX < -maxRotationSpeed )
				{
					deltaX = -maxRotationSpeed;
				}
				
				if( deltaY > maxRotationSpeed )
				{
					deltaY = maxRotationSpeed;
				}
				else if( deltaY < -maxRotationSpeed )
				{
					deltaY = -maxRotationSpeed;
				}
			}

			mouseDown = true;
		}
	}

	private void touchMonitorMobile()
	{
		foreach( Touch _touch in Input.touches )
		{
			// Only moved touches feed processTouch, so a finger's first movement sets its start
			// point; a touch that ends clears the press.
			if( _touch.phase == TouchPhase.Moved )
			{
				processTouch( _touch.position );
			}
			else if( _touch.phase == TouchPhase.Ended)	
			{
				mouseDown = false;
			}
		}
	}

	void touchMonitorDefault()
	{
		// On the press frame processTouch runs twice: once here to record the start, then again
		// below with mouseDown set, giving a zero delta.
		if( Input.GetMouseButtonDown( 0 ) )
		{
			processTouch( Input.mousePosition );
		}
		else if( Input.GetMouseButtonUp( 0 ) )
		{
			mouseDown = false;
		}
		
		if( mouseDown )
		{
			processTouch( Input.mousePosition );
		}
	}

	public void reset( RotationCamera rotationCamera )
	{
		currentRotationSpeed = rotationSpeed;
		deltaX = 0;
		deltaY = 0;
		this.rotationCamera = rotationCamera;
		startPositionCamera = rotationCamera.transform.localPosition;
	}
	
	void Update ()
	{
		if( rotationCamera != null )
		{
			if( Application.platform == RuntimePlatform.Android ||
			    Application.platform == RuntimePlatform.IPhonePlayer||
			    Application.platform == RuntimePlatform.WP8Player||
				Application.platform == RuntimePlatform.BB10Player )
			{
				touchMonitorMobile();
			}
			else
			{
				touchMonitorDefault();
			}

			// With decelerationSpeed 2, deltaX -10 becomes -8, -6, -4, -2 and then 0 over five
			// frames, while the spin stays at -rotationSpeed.
			if( deltaX > 0 )
			{
				currentRotationSpeed = rotationSpeed;

				if( deltaX > decelerationSpeed )
				{
					deltaX -= decelerationSpeed;
				}
				else
				{
					deltaX = 0;
				}
			}
			else if( deltaX < 0 )
			{
				currentRotationSpeed = -rotationSpeed;

				if( deltaX < -decelerationSpeed )
				{
					deltaX += decelerationSpeed;
				}
				else
				{
					deltaX = 0;
				}
			}

			if( deltaY > 0 )
			{
				if( deltaY > decelerationSpeed )
				{
					deltaY -= decelerationSpeed;
				}
				else
				{
					deltaY = 0;
				}
			}
			else if( deltaY < 0 )
			{
				if( deltaY < -decelerationSpeed )
				{
					deltaY += decelerationSpeed;
				}
				else
				{
					deltaY = 0;
				}
			}

			rotationCamera.pivot.Rotate( new Vector3(0, activeAxis.x * ( deltaX + currentRotationSpeed ) * Time.deltaTime, 0) );
			rotationCamera.transform.Translate( new Vector3(0, deltaY * Time.deltaTime * .05f, 0) );
			// Translate moves along the camera's own axes, so x and z are forced back to the
			// stored start and only height can change.
			rotationCamera.transform.localPosition = new Vector3( startPositionCamera.x, rotationCamera.transform.localPosition.y, startPositionCamera.z );

			// Height is clamped only while deltaY pushes past a bound, so a camera already beyond
			// a bound is not snapped back while moving inward.
			if( rotationCamera.transform.localPosition.y <= rotationCamera.minY && deltaY < 0 )
			{
				Vector3 _position = rotationCamera.transform.localPosition;
				_position.y = rotationCamera.minY;
				rotationCamera.transform.localPosition = _position;
			}
			else if( rotationCamera.transform.localPosition.y >= rotationCamera.maxY && deltaY > 0)
			{
				Vector3 _position = rotationCamera.transform.localPosition;
				_position.y = rotationCamera.maxY;
				rotationCamera.transform.localPosition = _position;
			}
		}
	}
}

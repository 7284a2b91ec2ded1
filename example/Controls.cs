// The flight scene's controls: stick, throttle, rudder, gear, view, pause and calibration.
using UnityEngine;

namespace Example
{
	public static partial class Flight
	{
		static partial void BuildControls(GameObject world)
		{
		}
	}
}

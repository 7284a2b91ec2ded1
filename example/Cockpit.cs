// The flight scene's cockpit instruments, GPS and minimap.
using UnityEngine;

namespace Example
{
	public static partial class Flight
	{
		static partial void BuildCockpit(GameObject world)
		{
		}
	}
}

// The flight scene's weather, storm, engine effects, airport lights, sound and cameras, and the
// prefabs they instantiate.
using UnityEngine;

namespace Example
{
	public static partial class Prefabs
	{
		static void RegisterEffects()
		{
			EngineLoop.Prefab("AIRPORTS_LIGHTS", () => Scenes.Make("AIRPORTS_LIGHTS", null, Vector3.zero));
		}
	}

	public static partial class Flight
	{
		static partial void BuildEffects(GameObject world)
		{
		}
	}
}

// Stand-in for Unity's standard assets the scripts use: CombineChildren (merges child meshes into
// one at Start; drawing nothing, it only keeps its setting) and the ScreenPlacement extension,
// which places a transform at a point of the screen seen by the main camera.
using UnityEngine;

public class CombineChildren : MonoBehaviour
{
	public bool destroyAfterOptimized;
}

public enum ScreenPosition { UpperLeft, UpperMiddle, UpperRight, MiddleLeft, Middle, MiddleRight, LowerLeft, LowerMiddle, LowerRight }

public static class ScreenPlacementExtension
{
	/// <summary>Moves the transform to the screen point on the main camera's view, keeping its depth.</summary>
	public static void ScreenPlacement(this Transform transform, ScreenPosition position)
	{
		Camera cam = Camera.main;
		if (cam == null) return;
		int column = (int)position % 3, row = 2 - (int)position / 3;
		Vector3 screen = new Vector3(Screen.width * column / 2f, Screen.height * row / 2f, 0);
		Ray ray = cam.ScreenPointToRay(screen);
		float depth = Vector3.Dot(transform.position - cam.transform.position, cam.transform.forward);
		float along = cam.orthographic ? depth : depth / Mathf.Max(Vector3.Dot(ray.direction, cam.transform.forward), 1e-4f);
		transform.position = ray.origin + ray.direction * along;
	}
}

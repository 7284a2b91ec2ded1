using UnityEngine;

/// <summary>
/// Flies the menu's preview airplane in from startPoint to endPoint.
/// </summary>
public class PlaneTween : MonoBehaviour {

	public GameObject airplane;
	public Transform startPoint;
	public Transform endPoint;
	public float time = 2f;

	public void Animate () {
		airplane.transform.position = startPoint.position;
		airplane.transform.rotation = endPoint.rotation;
		iTween.MoveTo(airplane, iTween.Hash("x", endPoint.position.x, "y", endPoint.position.y, "z", endPoint.position.z, "time", time, "easetype", iTween.EaseType.easeOutExpo));
	}

	public void StopAllAnimations () {
		iTween.Stop(airplane);
	}
}

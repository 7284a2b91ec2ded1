using UnityEngine;

public class ChangingCameraShader : MonoBehaviour {

	public Shader heatVisionShader;
	void Start () {
		// The replacement shader stays on this camera for every later frame.
		camera.SetReplacementShader(heatVisionShader, "RenderType");
	}
}

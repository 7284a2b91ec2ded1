using UnityEngine;

public class ChangingCameraShader : MonoBehaviour {

	public Shader heatVisionShader;
	void Start () {
		// RenderWithShader renders this camera once with the replacement shader; later frames use
		// the normal shaders.
		camera.RenderWithShader(heatVisionShader, "RenderType");
	}
}

/*
 * Sets x and y scale to 1 / parent scale / size, so the world scale in those axes stays at 1/size
 * whatever the parent's scale is.
 */
using UnityEngine;

public class KeepScale : MonoBehaviour {

	//compensa a escala dos pais
	public float size = 10;

	public void updateScale() {
		transform.localScale = new Vector3(1  / transform.parent.localScale.x/ size, 1 / transform.parent.localScale.y/ size, transform.localScale.z);
	}
}

using UnityEngine;

/// <summary>
/// Dents the meshes under this object at a collision's contact points: vertices within
/// demolutionRange are pushed in along the contact's normal, the nearest ones up to maxMoveDelta.
/// </summary>
public class CarDamage : MonoBehaviour {

	public float maxMoveDelta = 1.0f;
	public float demolutionRange = 2.0f;

	public void colidir (Collision collision) {
		foreach(MeshFilter filter in GetComponentsInChildren<MeshFilter>()){
			Mesh mesh = filter.mesh;
			Vector3[] vertices = mesh.vertices;
			foreach(ContactPoint contact in collision.contacts){
				Vector3 point = filter.transform.InverseTransformPoint(contact.point);
				Vector3 push = filter.transform.InverseTransformDirection(contact.normal);
				for(int i = 0; i < vertices.Length; i++){
					float distance = Vector3.Distance(vertices[i], point);
					if(distance < demolutionRange){
						vertices[i] += push * (maxMoveDelta * (1 - distance / demolutionRange));
					}
				}
			}
			mesh.vertices = vertices;
			mesh.RecalculateNormals();
			mesh.RecalculateBounds();
		}
	}
}

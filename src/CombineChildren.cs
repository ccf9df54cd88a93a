using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Merges the meshes of this object's MeshFilter and its children's into one mesh on its own
/// MeshFilter at start, then sets done.
/// </summary>
public class CombineChildren : MonoBehaviour {
	public bool done;

	void Start () {
		List<Vector3> vertices = new List<Vector3>();
		List<int> triangles = new List<int>();
		foreach(MeshFilter filter in gameObject.GetComponentsInChildren<MeshFilter>()){
			// Vertices move into this object's space; triangles shift past the vertices already taken.
			int first = vertices.Count;
			foreach(Vector3 vertex in filter.mesh.vertices){
				vertices.Add(vertex+filter.transform.position-transform.position);
			}
			foreach(int index in filter.mesh.triangles){
				triangles.Add(first+index);
			}
		}
		Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		mesh.triangles = triangles.ToArray();
		GetComponent<MeshFilter>().mesh = mesh;
		done = true;
	}
}

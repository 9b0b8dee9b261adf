/*
 * Builds a 0.1 by 0.1 quad centred on the object in its local XY plane and assigns it to the
 * MeshFilter at start.
 */
using UnityEngine;

public class Vertex : MonoBehaviour {
	
	const float size=0.05f;
	
	Vector3[] newVertices =  new Vector3[]{
		new Vector3(size,-size, 0), 
		new Vector3(size, size, 0),
		new Vector3(-size, size, 0),
		
		new Vector3(-size,-size, 0)
		
	};
	Vector2[] newUV =  
		new Vector2[]{
		new Vector2 (0, 0),
		new Vector2 (0, 1),
		new Vector2 (1, 1),
		new Vector2 (1, 0)
	};
	/// <summary>
	/// The two triangles, 0-3-2 and 0-2-1, share the diagonal from vertex 0 to vertex 2. Vertex 0,
	/// at (0.05, -0.05), gets UV (0, 0).
	/// </summary>
	int[] newTriangles = new int[] { 0, 3, 2,0,2,1 };
	Vector3[] newNormals = new Vector3[] {
		Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward
	};
	Vector4[] newTangents = new Vector4[] {
			new Vector4(-1f, 0f, 0f, -1f),
			new Vector4(-1f, 0f, 0f, -1f),
			new Vector4(-1f, 0f, 0f, -1f),
			new Vector4(-1f, 0f, 0f, -1f)
	};
	
	
	
	void Start () {
		
		Mesh mesh = new Mesh();
		
		
		GetComponent<MeshFilter>().mesh = mesh;
		mesh.vertices=newVertices;
		mesh.uv=newUV;
		mesh.triangles=newTriangles;
		mesh.normals=newNormals;
		mesh.tangents=newTangents;
		
	}
}

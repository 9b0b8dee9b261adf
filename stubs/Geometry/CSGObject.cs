// Stand-in for the CSG plug-in (CSGObject / CsgOperation): plain .NET replacement of the members
// CombineAdd and ConfirmReduce call. Not a full BSP: additive joins the meshes; subtractive drops
// the target's triangles whose centre lies inside another mesh and closes the cut with that mesh's
// triangles lying inside the target, turned round. Inside = odd number of ray hits.
using System.Collections.Generic;
using UnityEngine;

public static class CsgOperation {
	public enum ECsgOperation { CsgOper_Additive, CsgOper_Subtractive }
}

public class CSGObject : MonoBehaviour {
	/// <summary>Writes the result into this object's mesh (its own space); the other objects of the
	/// array are the operands.</summary>
	public void PerformCSG(CsgOperation.ECsgOperation op, GameObject[] objects) {
		List<Vector3> own = WorldTriangles(gameObject), result = new List<Vector3>();
		List<List<Vector3>> others = new List<List<Vector3>>();
		foreach (GameObject g in objects) if (g != null && g != gameObject) others.Add(WorldTriangles(g));
		if (op == CsgOperation.ECsgOperation.CsgOper_Additive) {
			result.AddRange(own);
			foreach (List<Vector3> o in others) result.AddRange(o);
		} else {
			for (int i = 0; i < own.Count; i += 3) {
				Vector3 c = (own[i] + own[i + 1] + own[i + 2]) / 3f;
				if (!others.Exists(o => Inside(o, c))) result.AddRange(own.GetRange(i, 3));
			}
			foreach (List<Vector3> o in others)
				for (int i = 0; i < o.Count; i += 3)
					if (Inside(own, (o[i] + o[i + 1] + o[i + 2]) / 3f)) { result.Add(o[i]); result.Add(o[i + 2]); result.Add(o[i + 1]); }
		}
		Matrix4x4 toLocal = transform.worldToLocalMatrix;
		Vector3[] v = new Vector3[result.Count];
		int[] t = new int[result.Count];
		for (int i = 0; i < v.Length; i++) { v[i] = toLocal.MultiplyPoint3x4(result[i]); t[i] = i; }
		MeshFilter mf = GetComponent<MeshFilter>();
		Mesh mesh = mf.mesh;
		if (mesh == null) mf.mesh = mesh = new Mesh();
		mesh.Clear();
		mesh.vertices = v;
		mesh.triangles = t;
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
	}

	static List<Vector3> WorldTriangles(GameObject g) {
		List<Vector3> r = new List<Vector3>();
		MeshFilter mf = g.GetComponent<MeshFilter>();
		Mesh m = mf == null ? null : mf.sharedMesh;
		if (m == null) return r;
		Matrix4x4 toWorld = g.transform.localToWorldMatrix;
		Vector3[] v = m.vertices;
		foreach (int i in m.triangles) r.Add(toWorld.MultiplyPoint3x4(v[i]));
		return r;
	}

	// Counts crossings of a ray from p (slightly skewed so it misses edges) with the triangles.
	static bool Inside(List<Vector3> tris, Vector3 p) {
		Vector3 d = new Vector3(1f, 0.0131f, 0.0217f);
		int hits = 0;
		for (int i = 0; i < tris.Count; i += 3) {
			Vector3 e1 = tris[i + 1] - tris[i], e2 = tris[i + 2] - tris[i];
			Vector3 h = Vector3.Cross(d, e2);
			float det = Vector3.Dot(e1, h);
			if (System.Math.Abs(det) < 1e-9f) continue;
			Vector3 s = p - tris[i];
			float u = Vector3.Dot(s, h) / det;
			if (u < 0 || u > 1) continue;
			Vector3 q = Vector3.Cross(s, e1);
			float w = Vector3.Dot(d, q) / det;
			if (w < 0 || u + w > 1) continue;
			if (Vector3.Dot(e2, q) / det > 1e-6f) hits++;
		}
		return hits % 2 == 1;
	}
}

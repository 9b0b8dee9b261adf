/*
 * Builds a binary STL file in memory from a Unity mesh plus a built-in closed cylinder, then hands
 * the bytes to LanralorPublic. MeshToSTL first writes each input triangle with Unity's y and z
 * swapped. It then scales the cylinder (radius 0.2, height 0.1) to the width of one chosen mesh
 * vertex and appends its 120 triangles, lifted to that vertex's height. The buffer is sized for
 * exactly both parts. InitApp.FingerModelFlag must be set before the call, since it picks the
 * reference vertex.
 */
using UnityEngine;
using System.IO;
using System;
[System.Serializable]
public class GetModelData: MonoBehaviour {
	
	/// <summary>
	/// Expects mesh[0] to be a Vector3[] of vertices and mesh[1] an int[] of triangle indices in
	/// groups of three; other element types make the casts throw. Integer division drops trailing
	/// indices that do not form a full triangle, so 7 indices give 2 triangles. Nothing is
	/// returned: the result is what the method stores in stlData and printFlag at the end.
	/// </summary>
	public static void MeshToSTL (UnityScript.Lang.Array mesh) {
		
		Vector3[] vertices = (Vector3[])mesh [0];
		int[]  triangles= (int[])mesh[1];
		int i=0;
		int trianglesCount = triangles.Length / 3;
		// Binary STL layout is an 80-byte header and a 4-byte count, then 50 bytes per triangle:
		// 12 floats for the normal and three corners, plus a 2-byte attribute. The extra 120 are
		// the cylinder's triangles, so 10 mesh triangles need 84 + 130 × 50 = 6584 bytes. The
		// MemoryStream wraps this array without growing it, so writing past its end would throw,
		// and the array itself becomes the finished file.
		byte[] bytes = new byte[84 + (trianglesCount + 120) * 50];
		MemoryStream ms = new MemoryStream (bytes);
		BinaryWriter bw = new BinaryWriter(ms);
		//创建空数组  
		byte[] newStr = new byte[80]; 
		// Written as the two-byte attribute of every triangle in both loops, always zero.
		short attribute = 0;
		print("============" + vertices);
		print("============" + trianglesCount);
		// Only the first six header bytes are set; the other 74 stay zero.
		newStr [0] = 73;
		newStr [1] = 99;
		newStr [2] = 101;
		newStr [3] = 109;
		newStr [4] = 97;
		newStr [5] = 110;
		bw.Write (newStr);//80
		// BinaryWriter writes this as a 4-byte little-endian int covering the mesh triangles and
		// the 120 cylinder triangles together.
		bw.Write (trianglesCount+120);
		i = 0;
		// Each pass emits one triangle from indices i, i+1, i+2. Corners are written as (x, z, y),
		// moving Unity's up axis y into the file's z, and in the order i, i+2, i+1. Swapping two
		// axes mirrors handedness, and the reversed corner order flips it back, so faces keep the
		// facing they had in Unity.
		while (i < trianglesCount * 3) {
			//a = v1-v3, b = v3-v2.
			Vector3 a = new Vector3 (vertices [triangles [i]].x - vertices [triangles [i + 2]].x,
				vertices [triangles [i]].z - vertices [triangles [i + 2]].z,
				vertices [triangles [i]].y - vertices [triangles [i + 2]].y);
			Vector3 b = new Vector3 (vertices [triangles [i + 2]].x - vertices [triangles [i + 1]].x,
				vertices [triangles [i + 2]].z - vertices [triangles [i + 1]].z,
				vertices [triangles [i + 2]].y - vertices [triangles [i + 1]].y);
			//AxB, as usual normal vector.
			bw.Write (a.y * b.z - a.z * b.y);
			// Negating the x-z term gives a.z*b.x - a.x*b.z, the usual second component of a × b.
			// The normal is not normalized: its length is twice the triangle's area.
			bw.Write (-(a.x * b.z - a.z * b.x));
			bw.Write (a.x * b.y - a.y * b.x);
			bw.Write (vertices [triangles [i]].x);
			bw.Write (vertices [triangles [i]].z);//这里的坐标有修改
			bw.Write (vertices [triangles [i]].y);
        	bw.Write (vertices [triangles [i+2]].x);
   			bw.Write (vertices [triangles [i+2]].z);//这里的坐标有修改
			bw.Write (vertices [triangles [i+2]].y);
			bw.Write (vertices [triangles [i+1]].x);
			bw.Write (vertices [triangles [i+1]].z);//这里的坐标有修改
			bw.Write (vertices [triangles [i+1]].y);
			bw.Write (attribute);
			i += 3;
		}
		// Vertex 0 is the bottom centre and 1–30 lie on the bottom circle at z = 0. Entries 31–90
		// repeat circle points at z = 0 and z = 0.1 for the side wall. Vertex 91 is the top
		// centre, and 92–121 lie on the top circle.
		Vector3[] vertices1 = new Vector3[]
		{
			new Vector3 (0.0f, 0.0f, 0.0f),new Vector3 (-0.2f, 0.000000f, 0.000000f), new Vector3 (-0.1956295f, 0.04158235f, 0.000000f), new Vector3 (-0.1827091f, 0.08134734f, 0.000000f), new Vector3 (-0.1618034f, 0.1175571f, 0.000000f)
			,new Vector3 (-0.1338261f, 0.148629f, 0.000000f), new Vector3 (-0.09999999f, 0.1732051f, 0.000000f), new Vector3 (-0.06180339f, 0.1902113f, 0.000000f), new Vector3 (-0.02090568f, 0.1989044f, 0.000000f), new Vector3 (0.0209057f, 0.1989044f, 0.000000f)
			,new Vector3 (0.06180341f, 0.1902113f, 0.000000f), new Vector3 (0.1f, 0.1732051f, 0.000000f), new Vector3 (0.1338261f, 0.148629f, 0.000000f), new Vector3 (0.1618034f, 0.117557f, 0.000000f), new Vector3 (0.1827091f, 0.08134731f, 0.000000f)
			,new Vector3 (0.1956295f, 0.04158233f, 0.000000f), new Vector3 (0.2f, 0.000000f, 0.000000f), new Vector3 (0.1956295f, -0.04158235f, 0.000000f), new Vector3 (0.1827091f, -0.08134735f, 0.000000f), new Vector3 (0.1618034f, -0.1175571f, 0.000000f)
			,new Vector3 (0.1338261f, -0.148629f, 0.000000f), new Vector3 (0.09999998f, -0.1732051f, 0.000000f), new Vector3 (0.06180342f, -0.1902113f, 0.000000f), new Vector3 (0.02090576f, -0.1989044f, 0.000000f), new Vector3 (-0.02090558f, -0.1989044f, 0.000000f)
			,new Vector3 (-0.06180324f, -0.1902114f, 0.000000f), new Vector3 (-0.09999982f, -0.1732052f, 0.000000f), new Vector3 (-0.1338259f, -0.1486291f, 0.000000f), new Vector3 (-0.1618032f, -0.1175573f, 0.000000f), new Vector3 (-0.1827089f, -0.08134764f, 0.000000f)
			,new Vector3 (-0.1956294f, -0.04158272f, 0.000000f), new Vector3 (-0.2f, 0.000000f, 0.000000f), new Vector3 (-0.2f, 0.000000f, 0.100000f), new Vector3 (-0.1956295f, 0.04158235f, 0.100000f), new Vector3 (-0.1956295f, 0.04158235f, 0.000000f)
			,new Vector3 (-0.1827091f, 0.08134734f, 0.100000f), new Vector3 (-0.1827091f, 0.08134734f, 0.000000f), new Vector3 (-0.1618034f, 0.1175571f, 0.100000f), new Vector3 (-0.1618034f, 0.1175571f, 0.000000f), new Vector3 (-0.1338261f, 0.148629f, 0.100000f)
			,new Vector3 (-0.1338261f, 0.148629f, 0.000000f), new Vector3 (-0.09999999f, 0.1732051f, 0.100000f), new Vector3 (-0.09999999f, 0.1732051f, 0.000000f), new Vector3 (-0.06180339f, 0.1902113f, 0.100000f), new Vector3 (-0.06180339f, 0.1902113f, 0.000000f)
			,new Vector3 (-0.02090568f, 0.1989044f, 0.100000f), new Vector3 (-0.02090568f, 0.1989044f, 0.000000f), new Vector3 (0.0209057f, 0.1989044f, 0.100000f), new Vector3 (0.0209057f, 0.1989044f, 0.000000f), new Vector3 (0.06180341f, 0.1902113f, 0.100000f)
			,new Vector3 (0.06180341f, 0.1902113f, 0.000000f), new Vector3 (0.1f, 0.1732051f, 0.100000f), new Vector3 (0.1f, 0.1732051f, 0.000000f), new Vector3 (0.1338261f, 0.148629f, 0.100000f), new Vector3 (0.1338261f, 0.148629f, 0.000000f)
			,new Vector3 (0.1618034f, 0.117557f, 0.100000f), new Vector3 (0.1618034f, 0.117557f, 0.000000f), new Vector3 (0.1827091f, 0.08134731f, 0.100000f), new Vector3 (0.1827091f, 0.08134731f, 0.000000f), new Vector3 (0.1956295f, 0.04158233f, 0.100000f)
			,new Vector3 (0.1956295f, 0.04158233f, 0.000000f), new Vector3 (0.2f, 0.000000f, 0.100000f), new Vector3 (0.2f, 0.000000f, 0.000000f), new Vector3 (0.1956295f, -0.04158235f, 0.100000f), new Vector3 (0.1956295f, -0.04158235f, 0.000000f)
			,new Vector3 (0.1827091f, -0.08134735f, 0.100000f), new Vector3 (0.1827091f, -0.08134735f, 0.000000f), new Vector3 (0.1618034f, -0.1175571f, 0.100000f), new Vector3 (0.1618034f, -0.1175571f, 0.000000f), new Vector3 (0.1338261f, -0.148629f, 0.100000f)
			,new Vector3 (0.1338261f, -0.148629f, 0.000000f), new Vector3 (0.09999998f, -0.1732051f, 0.100000f), new Vector3 (0.09999998f, -0.1732051f, 0.000000f), new Vector3 (0.06180342f, -0.1902113f, 0.100000f), new Vector3 (0.06180342f, -0.1902113f, 0.000000f)
			,new Vector3 (0.02090576f, -0.1989044f, 0.100000f), new Vector3 (0.02090576f, -0.1989044f, 0.000000f), new Vector3 (-0.02090558f, -0.1989044f, 0.100000f), new Vector3 (-0.02090558f, -0.1989044f, 0.000000f), new Vector3 (-0.06180324f, -0.1902114f, 0.100000f)
			,new Vector3 (-0.06180324f, -0.1902114f, 0.000000f), new Vector3 (-0.09999982f, -0.1732052f, 0.100000f), new Vector3 (-0.09999982f, -0.1732052f, 0.000000f), new Vector3 (-0.1338259f, -0.1486291f, 0.100000f), new Vector3 (-0.1338259f, -0.1486291f, 0.000000f)
			,new Vector3 (-0.1618032f, -0.1175573f, 0.100000f), new Vector3 (-0.1618032f, -0.1175573f, 0.000000f), new Vector3 (-0.1827089f, -0.08134764f, 0.100000f), new Vector3 (-0.1827089f, -0.08134764f, 0.000000f), new Vector3 (-0.1956294f, -0.04158272f, 0.100000f)
			,new Vector3 (-0.1956294f, -0.04158272f, 0.000000f), new Vector3 (0.000000f, 0.000000f, 0.100000f), new Vector3 (-0.1956295f, 0.04158235f, 0.100000f), new Vector3 (-0.2f, 0.000000f, 0.100000f), new Vector3 (-0.1827091f, 0.08134734f, 0.100000f)
			,new Vector3 (-0.1618034f, 0.1175571f, 0.100000f), new Vector3 (-0.1338261f, 0.148629f, 0.100000f), new Vector3 (-0.09999999f, 0.1732051f, 0.100000f), new Vector3 (-0.06180339f, 0.1902113f, 0.100000f), new Vector3 (-0.02090568f, 0.1989044f, 0.100000f)
			,new Vector3 (0.0209057f, 0.1989044f, 0.100000f), new Vector3 (0.06180341f, 0.1902113f, 0.100000f), new Vector3 (0.1f, 0.1732051f, 0.100000f), new Vector3 (0.1338261f, 0.148629f, 0.100000f), new Vector3 (0.1618034f, 0.117557f, 0.100000f)
			,new Vector3 (0.1827091f, 0.08134731f, 0.100000f), new Vector3 (0.1956295f, 0.04158233f, 0.100000f), new Vector3 (0.2f, 0.000000f, 0.100000f), new Vector3 (0.1956295f, -0.04158235f, 0.100000f), new Vector3 (0.1827091f, -0.08134735f, 0.100000f)
			,new Vector3 (0.1618034f, -0.1175571f, 0.100000f), new Vector3 (0.1338261f, -0.148629f, 0.100000f), new Vector3 (0.09999998f, -0.1732051f, 0.100000f), new Vector3 (0.06180342f, -0.1902113f, 0.100000f), new Vector3 (0.02090576f, -0.1989044f, 0.100000f)
			,new Vector3 (-0.02090558f, -0.1989044f, 0.100000f), new Vector3 (-0.06180324f, -0.1902114f, 0.100000f), new Vector3 (-0.09999982f, -0.1732052f, 0.100000f), new Vector3 (-0.1338259f, -0.1486291f, 0.100000f), new Vector3 (-0.1618032f, -0.1175573f, 0.100000f)
			,new Vector3 (-0.1827089f, -0.08134764f, 0.100000f), new Vector3 (-0.1956294f, -0.04158272f, 0.100000f)
		};
		// The bottom is fans from vertex 0, the wall is a strip over 31–90, and the top is fans
		// from 91. The loop below reads the first 360 entries, which is 120 triangles and matches
		// the 120 reserved in the buffer and header.
		int[] trianglesIndex = new int[]
		{
			0,1,2,0,2,3,0,3,4,0,4,5,0,5,6,0,6,7,0,7,8,0,8,9,0,9,10,0,10,11,0,11,12,0,12,13,0,13,14,0,14,15,0,15,16,0,16,17,0,17,18,0,18,19
			,0,19,20,0,20,21,0,21,22,0,22,23,0,23,24,0,24,25,0,25,26,0,26,27,0,27,28,0,28,29,0,29,30,0,30,1,31,32,33,31,33,34,34,33,35,34,35,36,36,35,37,36,37,38
			,38,37,39,38,39,40,40,39,41,40,41,42,42,41,43,42,43,44,44,43,45,44,45,46,46,45,47,46,47,48,48,47,49,48,49,50,50,49,51,50,51,52,52,51,53,52,53,54
			,54,53,55,54,55,56,56,55,57,56,57,58,58,57,59,58,59,60,60,59,61,60,61,62,62,61,63,62,63,64,64,63,65,64,65,66,66,65,67,66,67,68,68,67,69,68,69,70
			,70,69,71,70,71,72,72,71,73,72,73,74,74,73,75,74,75,76,76,75,77,76,77,78,78,77,79,78,79,80,80,79,81,80,81,82,82,81,83,82,83,84,84,83,85,84,85,86
			,86,85,87,86,87,88,88,87,89,88,89,90,90,89,32,90,32,31,91,92,93,91,94,92,91,95,94,91,96,95,91,97,96,91,98,97,91,99,98,91,100,99,91,101,100,91,102,101
			,91,103,102,91,104,103,91,105,104,91,106,105,91,107,106,91,108,107,91,109,108,91,110,109,91,111,110,91,112,111,91,113,112,91,114,113,91,115,114,91,116,115,91,117,116,91,118,117
			,91,119,118,91,120,119,91,121,120,91,93,121
			
		}; 
		//测试，确定那个手指
		int index = 0;
		// Each flag value from 0 to 8 maps to a fixed vertex index that sets the cylinder's radius
		// and height; any other value leaves index 0. That index must exist in vertices, or the
		// reads below throw.
		if (InitApp.FingerModelFlag == 0) {
			index = 1901;
		} else if (InitApp.FingerModelFlag == 1) {
			index = 2127;
		} else if (InitApp.FingerModelFlag == 2) {
			index = 24;
		} else if (InitApp.FingerModelFlag == 3) {
			index = 2026;
		} else if (InitApp.FingerModelFlag == 4) {
			index = 991;
		} else if (InitApp.FingerModelFlag == 5) {
			index = 2120;
		} else if (InitApp.FingerModelFlag == 6) {
			index = 1241;
		} else if (InitApp.FingerModelFlag == 7) {
			index = 1249;
		} else if (InitApp.FingerModelFlag == 8) {
			index = 2604;
		}
		
		//调整指环首位大小一致
		print ("=========ceshi 111111111=======");
		float width;
		// The scale factor is the chosen vertex's distance from Unity's y axis (from x and z)
		// divided by the cylinder radius, read from vertex 46, which lies on the circle at about
		// 0.2. A vertex at x = 0.3, z = 0.4 is 0.5 from the axis, giving width 2.5 and a cylinder
		// radius of 0.5.
		width = Mathf.Sqrt (vertices [index].x * vertices [index].x + vertices [index].z * vertices [index].z) / Mathf.Sqrt (vertices1 [46].x * vertices1 [46].x + vertices1 [46].y * vertices1 [46].y);
		// Only x and y are scaled, so the cylinder's height stays 0.1; the local array is changed
		// in place.
		for (int j = 0; j < vertices1.Length; j++) {
			vertices1 [j].x = vertices1 [j].x * width;
			vertices1 [j].y = vertices1 [j].y * width;
		}

		i = 0;
		// These coordinates are already in file axes, so x, y, z are written unswapped in index
		// order. The chosen vertex's Unity y is added to z, so the cylinder's base sits at that
		// vertex's height and its top 0.1 above it.
		while (i < 360) {
			//a = v1-v2, b = v2-v3.
			Vector3 a = new Vector3 (vertices1 [trianglesIndex [i]].x - vertices1 [trianglesIndex [i + 1]].x,
				vertices1 [trianglesIndex [i]].y - vertices1 [trianglesIndex [i + 1]].y,
				vertices1 [trianglesIndex [i]].z + vertices [index].y - vertices1 [trianglesIndex [i + 1]].z - vertices [index].y);
			// The vertices[index].y terms cancel in each difference, so the normal matches the
			// unlifted triangle.
			Vector3 b = new Vector3 (vertices1 [trianglesIndex [i + 1]].x - vertices1 [trianglesIndex [i + 2]].x,
				vertices1 [trianglesIndex [i + 1]].y - vertices1 [trianglesIndex [i + 2]].y,
				vertices1 [trianglesIndex [i + 1]].z + vertices [index].y - vertices1 [trianglesIndex [i + 2]].z - vertices [index].y);
			//AxB, as usual normal vector.
			bw.Write (a.y * b.z - a.z * b.y);
			bw.Write (-(a.x * b.z - a.z * b.x));
			bw.Write (a.x * b.y - a.y * b.x);
			bw.Write (vertices1 [trianglesIndex [i]].x);
			bw.Write (vertices1 [trianglesIndex [i]].y);
			bw.Write (vertices1 [trianglesIndex [i]].z + vertices [index].y);//这里的坐标有修改
			bw.Write (vertices1 [trianglesIndex [i+1]].x);
			bw.Write (vertices1 [trianglesIndex [i+1]].y);
			bw.Write (vertices1 [trianglesIndex [i+1]].z + vertices [index].y);//这里的坐标有修改
			bw.Write (vertices1 [trianglesIndex [i+2]].x);
			bw.Write (vertices1 [trianglesIndex [i+2]].y);
			bw.Write (vertices1 [trianglesIndex [i+2]].z + vertices [index].y);//这里的坐标有修改					
			bw.Write (attribute);
			i += 3;
		}

		// Closing the writer also closes the stream. The bytes array stays readable because it is
		// the array handed to the MemoryStream.
		bw.Close ();
		ms.Close ();
		ms.Dispose ();
		// printFlag is set only after stlData holds the complete buffer.
		LanralorPublic.stlData = bytes;
		LanralorPublic.printFlag=1;
		
	}
	
	

}

/*
 * Checks that LanralorPublic.createStlData writes a mesh with its object's transform applied, in
 * binary STL layout, and what YZ.RePath returns for a small drawn texture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// Rules the jobs rest on that the three parts add: a mesh in world space -> STL, the tracer.
public class PartsTests : AppTest
{
    [Fact]
    public void CreateStlDataWritesTheMeshInWorldSpace()
    {
        GameObject cube = Scene.Make("cube");
        Mesh mesh = new Mesh();
        mesh.vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0), new Vector3(0, 1, 0),
                                new Vector3(0, 0, 1), new Vector3(1, 0, 1), new Vector3(1, 1, 1), new Vector3(0, 1, 1) };
        mesh.triangles = new[] { 0,2,1, 0,3,2, 4,5,6, 4,6,7, 0,1,5, 0,5,4, 2,3,7, 2,7,6, 1,2,6, 1,6,5, 0,4,7, 0,7,3 };
        cube.AddComponent<MeshFilter>().mesh = mesh;
        cube.transform.position = new Vector3(10, 0, 0);
        cube.transform.localScale = new Vector3(2, 2, 2);
        // Binary STL is an 80-byte header, a 4-byte triangle count, then 50 bytes per facet (12
        // normal, 36 for three vertices, 2 attribute), so 12 triangles give 84 + 600 = 684 bytes.
        byte[] stl = LanralorPublic.createStlData(cube, "cube", 1);
        Assert.Equal(12, BitConverter.ToInt32(stl, 80));
        Assert.Equal(84 + 12 * 50, stl.Length);
        float minX = float.MaxValue, maxX = float.MinValue;
        for (int f = 0; f < 12; f++)
            for (int v = 0; v < 3; v++)
            {
                // Vertex v of facet f starts 12 bytes past the facet's normal, and its first float
                // is x. Local x runs 0..1, scale 2 makes it 0..2, and position 10 moves it to
                // 10..12.
                float x = BitConverter.ToSingle(stl, 84 + f * 50 + 12 + v * 12);
                minX = Math.Min(minX, x); maxX = Math.Max(maxX, x);
            }
        Assert.Equal(10f, minX);
        Assert.Equal(12f, maxX);
    }

    [Fact]
    public void TracerFindsOneOutlineAndDropsASpeck()
    {
        Texture2D tex = new Texture2D(20, 20);
        Color[] pixels = new Color[400];
        for (int i = 0; i < 400; i++) pixels[i] = Color.white;
        for (int y = 5; y < 15; y++)
            for (int x = 5; x < 15; x++) pixels[y * 20 + x] = Color.black;
        // A lone black pixel at (1, 18), away from the 10x10 square; the test expects only the
        // square's outline back, with four points.
        pixels[18 * 20 + 1] = Color.black;
        tex.SetPixels(pixels);
        tex.Apply();
        List<object> outlines = YZ.RePath(tex, 0.85f, 4, 0.2f);
        Assert.Single(outlines);
        Assert.Equal(4, ((Vector2[])outlines[0]).Length);
    }
}

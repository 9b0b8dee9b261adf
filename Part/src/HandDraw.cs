/*
 * Draws four fixed line segments with the immediate-mode GL API after this camera renders. It uses
 * a vertex-coloured, alpha-blended material that is built once on first use and shared statically
 * by every instance.
 */
using UnityEngine;
using System.Net.Sockets;

public class HandDraw : MonoBehaviour {
	static Material lineMaterial;
	void Start () {	
	}
	
	
	void OnPostRender () {
		CreateLineMaterial(); 
		
		GL.PushMatrix();
		lineMaterial.SetPass(0);
		GL.Begin(GL.LINES);
		
		// The red pair are horizontal segments at y 0 and 0.8, each from x 0 to 0.8. The yellow
		// pair are vertical segments at x 0 and 0.6, from y 0 to 0.6.
		GL.Color(Color.red);
		GL.Vertex3(0, 0, 0);
		GL.Vertex3(0.8f ,0,0);
		
		GL.Vertex3(0, 0.8f,0);
		GL.Vertex3(0.8f ,0.8f,0);
		
		GL.Color(Color.yellow);
		GL.Vertex3(0, 0, 0);
		GL.Vertex3(0,0.6f,0);
		
		GL.Vertex3(0.6f, 0,0);
		GL.Vertex3(0.6f ,0.6f,0);
		
		GL.End();
		GL.PopMatrix();
		
	}
	
    void CreateLineMaterial() {
        if (!lineMaterial) {
            // Unity has a built-in shader that is useful for drawing
            // simple colored things.
            lineMaterial = new Material("Shader \"Lines/Colored Blended\" " +
                "{SubShader { Pass {  Blend SrcAlpha OneMinusSrcAlpha " +
                " ZWrite Off Cull Off Fog { Mode Off } " +
                " BindChannels { Bind \"vertex\", vertex Bind \"color\", color }} } }");
            lineMaterial.hideFlags = HideFlags.HideAndDontSave;
            lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
        }
    }
	
	
	void Update () {		
	}
}

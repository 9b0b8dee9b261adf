/*
 * Converts a photo into a black-and-white bit matrix, then into either an extruded 3D model or an
 * SVG file. On enable it loads the image at LanralorPublic.TakP_url, thresholds it at gray_Value
 * into the static Matrix and shows the result on Get_b_w; moving the Bar slider re-thresholds it.
 * Generate3Vive and SaveSvg run Potrace over the current Matrix, so they need the image loaded
 * first. The static te2D is exposed through GetTD, and OnDisable clears it along with the matrix
 * and the model.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class T3D : MonoBehaviour {

	private static Texture2D te2D=null;
	public GameObject Get_b_w;
    public GameObject Model, Bar, View3D,bg,ShowM; //bar = slider
    private static bool[,] Matrix;
    private static float gray_Value = 0.51f;
    private System.Collections.ArrayList ListOfCurveArray;
	// Use this for initialization
	
    void Start() {
	}
	
    void OnEnable()
    {
		StartCoroutine(GetImg(LanralorPublic.TakP_url));
    }
	public void Setgray_Value()
	{
	
		// The slider value, from 0 to 1, becomes the brightness threshold. With no image loaded
		// yet, it is only stored for the next load.
		gray_Value = Bar.GetComponent<UIScrollBar>().value;
		
		
		if(te2D!=null)
		{
			RefreshTe2D();
		}
	}
	public static Texture2D GetTD()
	{
		return te2D;
	}
	public void Generate3Vive()
    {
        // Uses turdsize 4 here versus 2 in SaveSvg, and extrudes only the first curve list Potrace
        // returns.
        SetDeful_Value(4, 0.2, true, 1);

        System.Collections.ArrayList CurveArray = new System.Collections.ArrayList();
        Potrace.potrace_trace(Matrix, CurveArray);
        List<object> CurveList = (List<object>)CurveArray[0];
        CreateModel(CurveList);

    }
    public void SaveSvg()
    {
        if (te2D != null)
        {
            SetDeful_Value(2, 0.2, true, 1);
            ListOfCurveArray = new System.Collections.ArrayList();
            Potrace.potrace_trace2(Matrix, ListOfCurveArray);
            string str = Potrace.Export2SVG(ListOfCurveArray, te2D.width, te2D.height);
            byte[] bytes = Encoding.ASCII.GetBytes(str);
            // Writes to the same aaa.svg under persistentDataPath every time, replacing the
            // previous export.
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/aaa.svg", bytes);
        }

    }
	
	void Update () {
	}

    private void RefreshTe2D()
    {
		Matrix=Te2DToBinary(te2D,gray_Value);
        // The previous preview texture is destroyed before being replaced, because each
        // BinaryToTe2D call allocates a new Texture2D that would otherwise stay in memory.
        Destroy(Get_b_w.GetComponent<UITexture>().mainTexture);
        Get_b_w.GetComponent<UITexture>().mainTexture = BinaryToTe2D(Matrix, true);
    }

	IEnumerator GetImg(string imgName)
	{
		
		string ImgPath="file://"+ imgName;
		WWW www=new WWW(ImgPath);
		while(!www.isDone)
		{
			yield return null;
		}
		yield return www;
		te2D=www.texture;
		int Td_w=te2D.width;
		int Td_h=te2D.height;
		print("te2D.width="+te2D.width+"\nte2D.height="+te2D.height);
		// Keeps the aspect ratio with the longer side at 512. For example, a 1024x768 image gives
		// 512 by 768*512/1024 = 384.
		if(Td_w>Td_h)
		{
			Get_b_w.GetComponent<UITexture>().SetDimensions(512,Td_h*512/Td_w);
		}
		else
		{
			Get_b_w.GetComponent<UITexture>().SetDimensions(Td_w*512/Td_h,512);
		}
        Matrix = Te2DToBinary(te2D, gray_Value);
        Get_b_w.GetComponent<UITexture>().mainTexture = BinaryToTe2D(Matrix, true);

    }
    private void SetDeful_Value(int turdsize, double opttolerance, bool curveoptimizing, double alphamax)
    {
        Potrace.turdsize = turdsize;
        Potrace.opttolerance = opttolerance;
        Potrace.curveoptimizing = curveoptimizing;
        Potrace.alphamax = alphamax;
    }

	
	private bool[,] Te2DToBinary(Texture2D texture, float _treshold)
	{
		// Indexed [x, y] with a one-cell margin, so a 4x3 image gives a 6x5 matrix. A pixel is
		// true (white) when its brightest channel reaches the threshold; for example, (0.6, 0.2,
		// 0.1) against 0.51 is true.
		bool[,] Matrix = new bool[texture.width + 2, texture.height + 2];
		
		int row = texture.height; int column = texture.width;
		for (int i = 0; i < row; i++)
		{
			for (int j = 0; j < column; j++)
			{
				if (System.Math.Max(System.Math.Max(texture.GetPixel(j, i).r, texture.GetPixel(j, i).g), texture.GetPixel(j, i).b) < _treshold)
				{
					// Rows are flipped: source row i lands at y = height - i, so row 0 goes to y =
					// height and the top row to y = 1.
					Matrix[j + 1, row - i] = false;
				}
				else
				{
					Matrix[j + 1, row - i] = true;
				}
			}
		}
		//添加首尾两行
		for (int i = 0; i < Matrix.GetLength(0); i++)
		{
			Matrix[i, 0] = true;
			Matrix[i, Matrix.GetLength(1) - 1] = true;
		}

		//添加首尾两列
		for (int i = 1; i < Matrix.GetLength(1) - 1; i++)
		{
			Matrix[0, i] = true;
			Matrix[Matrix.GetLength(0) - 1, i] = true;
		}

		return Matrix;
	}
	private Texture2D BinaryToTe2D(bool[,] Matrix,bool IgnoreBorder)
	{
		int row=Matrix.GetLength(0);
		int column=Matrix.GetLength(1);
		if (IgnoreBorder)
		{
			// Here row holds the matrix width and column its height. With IgnoreBorder the margin
			// is dropped and each cell is read one step in, so the output matches the source size.
			row -= 2;
			column -= 2;
		}

		Texture2D NewTd=new Texture2D(row,column);
		int bety=0;
		if (IgnoreBorder) { bety = 1; }

		for (int i = 0; i < row ; i++)
		{
			for (int j = 0; j < column; j++)
			{
				
				if(Matrix[i+bety,j+bety]==true)
				{
					NewTd.SetPixel(i,j,new Color(1,1,1,1));
					
				}
				else
				{
					NewTd.SetPixel(i,j,new Color(0,0,0,1));
					
				}

			}
		}
		NewTd.Apply();
		return NewTd;	
		
	}
	
	

	private void CreateModel(List<object> Date)
    {
        
        // Front and back caps come from triangulating the first and second simplified outlines
        // with one shared mask; ExtrudeOutlines then joins them into Model's mesh.
        TTFTextOutline tex = Outline.GetGlyphOutline(Date, 5, 4);

        Mesh mesh = Model.GetComponent<MeshFilter>().mesh;

        Mesh front = new Mesh();
        Mesh back = new Mesh();
        TTFTextOutline[] allOutlines = new TTFTextOutline[] { };

        {
            Text3D.P2TTriangulate2(tex, front);
            Text3D.ReverseTriangles(front);

            allOutlines = Text3D.MakeSimpleOutlines(tex, 3);

            {
                bool[] mask = allOutlines[0].SimplifyMask(0, 2);
                TTFTextOutline b2 = allOutlines[0].ApplyMask(mask);
                front = Text3D.P2TTriangulate2(b2, front);
                Text3D.ReverseTriangles(front);

                b2 = allOutlines[1].ApplyMask(mask);
                back = Text3D.P2TTriangulate2(b2, back);
                Text3D.ExtrudeOutlines(ref mesh, front, back, allOutlines, mask);
            }
        }
        Text3D.MergeSubmeshes(mesh);
        Model.GetComponent<MeshCollider>().sharedMesh = mesh;
        mesh.RecalculateBounds();
        // Once the mesh is final, its STL data is stored in LanralorPublic with printFlag 4 before
        // moving to ShowM.
        LanralorPublic.stlData = LanralorPublic.createStlData(Model, "Draw_stl", 2);
        LanralorPublic.printFlag = 4;
        AndroidBack.nextScene(ShowM);
	}

    void OnDisable()
    {
        print("out-------");
        // Clearing the statics makes the next OnEnable start from a freshly loaded image, and
        // GetTD returns null until then.
        te2D = null;

        Matrix = null;
        ListOfCurveArray = null;
        Model.GetComponent<MeshFilter>().mesh = null;
        Model.transform.localPosition = new Vector3(0, 0, 0);
        Model.transform.rotation=Quaternion.Euler(new Vector3(0,0,0));
    }
}

/*
 * Static helper that thresholds a texture into a border-padded bit matrix, traces it with Potrace
 * and returns the first curve list. The caller supplies every Potrace setting except
 * curveoptimizing, which is always true.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using System.Net.Sockets;
public class YZ : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Overwritten by every RePath call, so only the latest matrix is kept.
    /// </summary>
    private static bool[,] Matrix;
    public static List<object> RePath(Texture2D te2D, float gray_Value, int turdsize, double opttolerance, double alphamax = 1.0)
    {
        // Potrace's settings are static fields, so the values set here stay in place after the
        // call.
        Matrix = Te2DToBinary(te2D, gray_Value);

        Potrace.turdsize = turdsize;
        Potrace.opttolerance = opttolerance;
        Potrace.curveoptimizing = true;
        Potrace.alphamax = alphamax;

        System.Collections.ArrayList CurveArray = new System.Collections.ArrayList();
        Potrace.potrace_trace(Matrix, CurveArray);
        List<object> CurveList = (List<object>)CurveArray[0];
        return CurveList;

    }
    private static bool[,] Te2DToBinary(Texture2D texture, float _treshold)
    {
        // Pixels whose strongest channel reaches the threshold become true. Rows are flipped
        // vertically, and a one-cell true margin surrounds the image.
        bool[,] Matrix = new bool[texture.width + 2, texture.height + 2];

        int row = texture.height; int column = texture.width;
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < column; j++)
            {
                if (Math.Max(Math.Max(texture.GetPixel(j, i).r, texture.GetPixel(j, i).g), texture.GetPixel(j, i).b) < _treshold)
                {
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
}

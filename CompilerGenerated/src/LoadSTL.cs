/*
 * Shows a 3D model read from binary STL data. When the object named 3Dmodel is enabled, it resets
 * the camera and UI objects and calls initData. initData takes its bytes from
 * LanralorPublic.stlData or downloads them in wwwSTL with a progress slider. loadBinary then
 * builds the mesh, moves it to the origin and scales it to the machine's build size. Last, it
 * writes the model's position, scale and size into InitApp statics for other screens to read.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;

[System.Serializable]
public class LoadSTL : MonoBehaviour
{
    public GameObject[] GO;
    public WWW www = null;
    /// <summary>
    /// Caps the number of triangles read, not vertices: 21666 triangles make 64998 vertices, which
    /// stays under the 65535 that 16-bit mesh indices allow.
    /// </summary>
    protected uint MaxVertexCount = 21666u;			// 系统顶点数最大21666
    /// <summary>
    /// 调整模型参数信息
    /// </summary>
    private Vector3 oldScale;//旧比例参数
    private Vector3 newScale;//新比例参数
    private Vector3 oldPos;//旧的位置
    private Vector3 newPos;//新的位置
    /// <summary>
    /// 机器型号参数
    /// </summary>
    private int _maxMachine;
    public void OnEnable()
    {
        string name = this.name;
        if (name == "3Dmodel")
        {
            NGUITools.SetActiveSelf(GO[2], false);
            NGUITools.SetActiveSelf(GO[10], true);
            GO[9].GetComponent<AdjustModel>().distance = 5.0f;
            GO[8].transform.localPosition = new Vector3(0, 0, 380);
            GO[8].transform.localRotation = Quaternion.Euler(0, -180, 0);
            NGUITools.SetActiveSelf(GO[7], false);
            initData();
        }
    }
    /// <summary>
    /// 初始化3Dmodel打印页面资料
    /// </summary>
    public void initData()
    {
        // As in the print list, a false StlDesFlag (cleared before a screen opens over this one)
        // skips one load and turns the flag back on: coming back keeps the model.
        if (InitApp.StlDesFlag)
        {
            // Clears the old mesh and transform so the scale steps in loadBinary start from 1.
            GetComponent<MeshFilter>().mesh = new Mesh();
            transform.localScale = new Vector3(1, 1, 1);
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.Euler(0, 0, 0);
            NGUITools.SetActiveSelf(GO[3], true);
            NGUITools.SetActiveSelf(GO[4], false);
            GO[5].GetComponent<AdjustModel>().enabled = false;
            // A nonzero printFlag uses bytes already held in stlData and clears stlId; zero
            // downloads from modelStlUrl.
            if (LanralorPublic.printFlag != 0)
            {
                LanralorPublic.stlId = "";
                loadSTL(LanralorPublic.stlData);
            }
            else
            {
                GO[11].GetComponent<ModelPrint>().InitToggle();

                StartCoroutine(wwwSTL(InitApp.modelStlUrl));
            }
        }
        else
            InitApp.StlDesFlag = true;
    }
    public IEnumerator wwwSTL(string stlURL)
    {
        www = new WWW(stlURL);
        NGUITools.SetActiveSelf(GO[1], true);
        // Updates the slider once a frame until the download ends.
        while (!www.isDone)
        {
            GO[0].GetComponent<UISlider>().sliderValue = www.progress;
            yield return 0;
        }
        GO[0].GetComponent<UISlider>().sliderValue = 1;
        NGUITools.SetActiveSelf(GO[1], false);
        yield return www;
        if (www.error != null)
        {
            LanralorPublic.loadbackFlag = true;
            LanralorPublic.loadDataFlag = false;
            LanralorPublic.loadData_String = "Request_an_error_return";
        }
        else
            loadSTL(www.bytes);
    }
    /// <summary>
    /// Handles every input as binary STL and wraps it in a MemoryStream, which is closed once
    /// parsing ends.
    /// </summary>
    public void loadSTL(byte[] bytes)
    {
        char[] str;
        str = new char[5];
        str[0] = (char)bytes[0];
        str[1] = (char)bytes[1];
        str[2] = (char)bytes[2];
        str[3] = (char)bytes[3];
        str[4] = (char)bytes[4];
        Stream fs = new MemoryStream(bytes);
        loadBinary(fs);
        fs.Close();
        fs.Dispose();
    }
    //--load stl in binary -- 
    public void loadBinary(Stream s)
    {
        List<Vector3> vList = null;
        List<int> iList = null;
        int counter = 0;
        Vector3 minVertice = new Vector3(0, 0, 0);
        Vector3 maxVertice = new Vector3(0, 0, 0);
        try
        {
            BinaryReader br = new BinaryReader(s);

            // Skips the 80-byte header that comes before the 32-bit triangle count.
            br.ReadBytes(80);
            
            int TriAngleNumOrg = (int)br.ReadUInt32(); // Number of triangles.
            Debug.Log("====模型三角面数==最大值21666==" + TriAngleNumOrg);


            // Each triangles has 
            // 4 * 3 = 12 byte   -> float normal, float3 direction
            // 4 * 3 = 12 byte   -> float x, float y, float z position
            // 4 * 3 = 12 byte  x3 = Triangles : float x,y,z  position
            // 2 byte   -> spacer
            // --
            // 50 byte for 1 triangle
            // re calculate normals: for gimic soft.

            vList = new List<Vector3>();
            iList = new List<int>();

            counter = 0;
            minVertice = new Vector3(0, 0, 0);
            maxVertice = new Vector3(0, 0, 0);
            // A file with 30000 triangles is read only up to 21666, and the rest is ignored.
            for (uint i = 0; i < ((TriAngleNumOrg > MaxVertexCount) ? MaxVertexCount : TriAngleNumOrg); i++)
            {

                // Skips the facet normal; AddMesh recalculates normals instead.
                br.ReadSingle(); br.ReadSingle(); br.ReadSingle();

                float symbol1;

                // Each corner is stored as (file y, file x, file z). Swapping two axes mirrors the
                // mesh, and adding the corners in 1, 0, 2 order flips the winding as well.
                symbol1 = br.ReadSingle(); float vert0 = br.ReadSingle();
                Vector3 ctp0 = new Vector3(vert0, symbol1, br.ReadSingle());
                symbol1 = br.ReadSingle(); float vert1 = br.ReadSingle();
                Vector3 ctp1 = new Vector3(vert1, symbol1, br.ReadSingle());
                symbol1 = br.ReadSingle(); float vert2 = br.ReadSingle();
                Vector3 ctp2 = new Vector3(vert2, symbol1, br.ReadSingle());

                vList.Add(ctp1);
                vList.Add(ctp0);
                vList.Add(ctp2);
                // Corners are not shared, so the indices simply run 0, 1, 2 and so on.
                iList.Add(counter++);
                iList.Add(counter++);
                iList.Add(counter++);

                // Skips the 2-byte attribute field that ends each 50-byte record.
                br.ReadUInt16();

            }

            br.Close();

        }
        catch (Exception)
        {
            print("loadBinary load Error");
        }

        int ModelMinSwitch = 0;
        int numTringles = counter;
        if (numTringles > 0)
        {
            GetComponent<MeshFilter>().mesh = AddMesh(vList, iList);

            Mesh m = GetComponent<MeshFilter>().mesh;
            Vector3[] v = m.vertices;
            // Finds the bounding box; op is its centre, and subtracting op centres the model on
            // the origin.
            minVertice = v[0];
            maxVertice = v[0];
            for (int i = 1; i < v.Length; i++)
            {
                minVertice = Vector3.Min(minVertice, v[i]);
                maxVertice = Vector3.Max(v[i], maxVertice);
            }
            Vector3 op = minVertice + (maxVertice - minVertice) * 0.5f;
            for (int i = 0; i < v.Length; i++)
                v[i] -= op;
            m.vertices = v;
            m.RecalculateBounds();
            // Takes the largest machine dimension, cut to an int: L 200, W 200 and H 180 give 200.
            ModelMinSwitch = (int)Mathf.Max(float.Parse(InitApp.Machines_Actual_L), float.Parse(InitApp.Machines_Actual_W));
            ModelMinSwitch = (int)Mathf.Max(ModelMinSwitch, float.Parse(InitApp.Machines_Actual_H));
            
            print("=====(max-min)=====" + (maxVertice - minVertice));
            // Gives each axis's size as a fraction of the machine dimension it is compared with; y
            // is measured against W.
            float x = (maxVertice - minVertice).x / float.Parse(InitApp.Machines_Actual_L);
            float y = (maxVertice - minVertice).y / float.Parse(InitApp.Machines_Actual_W);
            float z = (maxVertice - minVertice).z / float.Parse(InitApp.Machines_Actual_H);
            float _MaxScale = Mathf.Max(x, y);
            _MaxScale = Mathf.Max(z, _MaxScale);
            print("=======_MaxScale======" + _MaxScale);
            // Above 1 the largest ratio is scaled down to 1, so a 400 extent on a 200 machine is
            // halved. Below 0.4 it becomes 0.5, so 0.25 doubles. Values from 0.4 to 1 are left as
            // they are.
            if (_MaxScale > 1)
                transform.localScale = transform.localScale / _MaxScale;
            else if (_MaxScale < 0.4f)
                transform.localScale = transform.localScale / (2 * _MaxScale);

            Debug.Log("====模型顶点数==最大值21666==" + m.vertices.Length);
        }
        else
            return; // no triangles (a short or unreadable file): the emptied model stays as reset
        // Scales to a 200-unit reference: a largest dimension of 200 leaves the scale as is, and
        // 250 multiplies it by 0.8.
        transform.localScale = transform.localScale * (200f / ModelMinSwitch);
        // Records the position before InitApp.resetPosition changes it.
        InitApp.resetZPar = transform.localPosition;
        LanralorPublic.originalPos = transform.localPosition;
        InitApp.resetPosition(gameObject);
        // Print mode 5 sets its own position and a 90-degree turn about Y.
        if (LanralorPublic.printFlag == 5)
        {
            transform.localPosition = new Vector3(0, 0, 100);
            transform.localRotation = Quaternion.Euler(0, 90, 0);
        }
        InitApp.localPosition = transform.localPosition;
        InitApp.ModelScale = transform.localScale;
        // minVertice and maxVertice were taken before centring, so they stay in the loaded
        // (axis-swapped) coordinates.
        InitApp.ModelSize = maxVertice - minVertice;
        InitApp.ModelScaleLWH = 200f / ModelMinSwitch;
        InitApp.minVertice = minVertice;
        InitApp.maxVertice = maxVertice;
    }
    /// <summary>
    /// Normals are recalculated here because the normals in the file were skipped.
    /// </summary>
    public Mesh AddMesh(List<Vector3> vertices, List<int> triangles)
    {
        Mesh m = new Mesh();
        m.vertices = vertices.ToArray();
        m.triangles = triangles.ToArray();
        m.RecalculateNormals();
        m.Optimize();
        return m;
    }
    public void OnDisable()
    {
        string name = this.name;
        if (name == "3Dmodel")
        {
            NGUITools.SetActiveSelf(GO[2], true);
            NGUITools.SetActiveSelf(GO[6], false);
        }
    }
}

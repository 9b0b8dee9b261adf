using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MiniJSON;

/// <summary>
/// 公共数据与方法：会话信息（InitApp.Update 每帧同步）、语言、提示框、打印数据、截图与 STL 导出
/// </summary>
public class LanralorPublic
{
    public static string Model_account = "http://www.printhub.example";
    public static string App_account = "http://www.appsite.example";
    //会话信息
    public static string userSession;
    public static string uid;
    public static string sn;
    public static string app_version;
    public static string country;
    public static string from_type;
    //语言
    public static string SysLanguage = string.Empty;
    public static string languageFlag = "cn";
    //提示框
    public static bool prompt_flag;
    public static string prompt_string = string.Empty;
    public static bool loadDataFlag;
    public static string loadData_String = string.Empty;
    public static bool loadbackFlag;
    //打印数据
    public static string modelId = string.Empty;
    public static string stlId = string.Empty;
    public static string last_print_Stl_Id = string.Empty;
    public static byte[] stlData;
    public static int printFlag; //0:模型库 1:淘淘乐 2:简单物体 3:立体文字 4:手绘 5:印章
    public static bool isModelTest;
    public static bool ModelTestDestroy;
    public static string ModelTestState = string.Empty;
    public static string machineSizeL = InitApp.Machines_Actual_L;
    public static string machineSizeW = InitApp.Machines_Actual_W;
    public static string machineSizeH = InitApp.Machines_Actual_H;
    public static Vector3 modeSizeNow;
    public static Vector3 originalPos;
    public static Vector3 originalSlider;
    //照片打印
    public static string printImagePath;
    public static string TakP_url;
    public static int imageInvert;
    public static Vector2 imagePrintSize;
    public static byte[] imagePrintData;
    public static GameObject printImage;
    public static int rightLabelFlag;

    public static string ScreenImagePath
    {
        get { return Application.persistentDataPath + "/screenImage.png"; }
    }

    public static void PlayerPrefsInit()
    {
        languageFlag = PlayerPrefs.GetString("languageFlag", languageFlag);
    }

    public static int getTimeStamp()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    //距上次刷新超过一小时返回 true
    public static bool compareTime(string key)
    {
        return getTimeStamp() - PlayerPrefs.GetInt(key, 0) > 3600;
    }

    //截全屏，保存为 screenImage.png（引擎在帧末写出，调用的界面随即隐藏也不影响）
    public static IEnumerator ScreenImage()
    {
        Application.CaptureScreenshot(ScreenImagePath);
        yield break;
    }

    //截取屏幕的一块区域，返回 PNG 数据
    public static byte[] ScreenImageFree(Rect rect)
    {
        Texture2D tex = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        tex.ReadPixels(rect, 0, 0);
        tex.Apply();
        return tex.EncodeToPNG();
    }

    public static void resetPosition(GameObject model, Vector3 position)
    {
        InitApp.resetZPar = position;
        InitApp.resetPosition(model);
    }

    //生成 STL 数据并转到打印界面，flag 为 0 时物体是临时合并出来的，用完销毁
    public static void createStl(GameObject model, string name, int flag)
    {
        stlData = createStlData(model, name, flag);
        printFlag = 2;
        if (flag == 0)
        {
            UnityEngine.Object.Destroy(model);
        }
        AndroidBack.nextScene(InitApp.static_GameOb[9]);
    }

    //物体网格在世界坐标下的二进制 STL
    public static byte[] createStlData(GameObject model, string name, int flag)
    {
        Mesh mesh = model.GetComponent<MeshFilter>().mesh;
        Matrix4x4 matrix = model.transform.localToWorldMatrix;
        Vector3[] vertices = mesh.vertices;
        int[] triangles = mesh.triangles;
        MemoryStream stream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(stream);
        byte[] header = new byte[80];
        System.Text.Encoding.ASCII.GetBytes(name, 0, Math.Min(name.Length, 80), header, 0);
        writer.Write(header);
        writer.Write((uint)(triangles.Length / 3));
        for (int i = 0; i + 2 < triangles.Length; i += 3)
        {
            Vector3 a = matrix.MultiplyPoint3x4(vertices[triangles[i]]);
            Vector3 b = matrix.MultiplyPoint3x4(vertices[triangles[i + 1]]);
            Vector3 c = matrix.MultiplyPoint3x4(vertices[triangles[i + 2]]);
            Vector3 normal = Vector3.Cross(b - a, c - a).normalized;
            foreach (Vector3 v in new Vector3[] { normal, a, b, c })
            {
                writer.Write(v.x);
                writer.Write(v.y);
                writer.Write(v.z);
            }
            writer.Write((ushort)0);
        }
        writer.Flush();
        return stream.ToArray();
    }

    //打印的自制模型上传到服务器备份
    public static IEnumerator uploadModelData(string type, string name, string imageName, string stlName)
    {
        WWWForm form = new WWWForm();
        form.AddField("type", type);
        form.AddField("name", name);
        form.AddField("uid", uid);
        form.AddField("country", languageFlag);
        if (File.Exists(ScreenImagePath))
        {
            form.AddBinaryData("image", File.ReadAllBytes(ScreenImagePath), imageName, "image/png");
        }
        form.AddBinaryData("stl", stlData, stlName, "application/octet-stream");
        WWW www = ConnectNetWork.ConnectWork.doNetWorkWithSession(Model_account + "/app/uploadModel", form, true);
        yield return www;
        Dictionary<string, object> data = ConnectNetWork.ConnectWork.dealWWW(www);
        if (data != null && ConnectNetWork.ConnectWork.checkError(data) && data.ContainsKey("data"))
        {
            Dictionary<string, object> model = data["data"] as Dictionary<string, object>;
            modelId = Convert.ToString(model["product_id"]);
            stlId = Convert.ToString(model["stlid"]);
        }
    }
}

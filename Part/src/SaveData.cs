/*
 * Static file helpers under Application.persistentDataPath. One createFile overload builds a UID
 * folder and a category subfolder, and the other appends a line of text to a file. loadFile reads
 * a file back.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class SaveData : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	/**
	 * 创建文件夹//\n
	 * uid: 用户ID 游客为：00000000000000000000000000000000//\n
	 * classify: 分类标示//\n
	 * */
	public static void createFile(string UID,string classifyName){
		/**
		 * 创建用户文件目录
		 * */
		if (!Directory.Exists (Application.persistentDataPath + "/" + UID + "/")) {
			Directory.CreateDirectory(Application.persistentDataPath + "/" + UID + "/");
		}
		/**
		 * 创建分类文件目录
		 * */
		if (!Directory.Exists (Application.persistentDataPath + "/" + UID + "/" + classifyName + "/")) {
			Directory.CreateDirectory(Application.persistentDataPath + "/" + UID + "/" + classifyName + "/");
		}
	}
	/**
	 * 创建文件//\n
	 * path :文件所在的目录路径 如：＊＊＊＊＊＊＊/文件名/uid/时间年月分/字体编号/字体包/assetbundle
	 * fileName:文件名字//\n
	 * info:文件内容//\n
	 * */
	public static void createFile(string path,string fileName,string info){
		StreamWriter sw;
		// The folder and name are joined with "//". The file is created if it is missing;
		// otherwise the line is appended after the existing content.
		FileInfo fileInfo = new FileInfo(path+"//"+fileName);
		
		if(!fileInfo.Exists)
		{
			//开始写入
			sw = fileInfo.CreateText();
		}
		else
		{
			//如果此文件存在则打开
			sw = fileInfo.AppendText();
		}
		sw.WriteLine(info);
		//关闭流
		sw.Close();
		//销毁流
		sw.Dispose();
	}

    /// <summary>
    /// Returns null when the file can't be opened; otherwise it returns all lines joined with
    /// commas. Lines "a" and "b" come back as "a,b", and an empty file gives an empty string.
    /// </summary>
    public static string loadFile(string path, string name) {
        StreamReader sr = null;
        try
        {
            sr = File.OpenText(path + "//" + name);
        }
        catch (Exception e)
        {
            return null;
        }
        string line;
        System.Collections.ArrayList arrlist = new System.Collections.ArrayList();
        while ((line = sr.ReadLine()) != null)
        {
            arrlist.Add(line);
        }
        sr.Close();
        sr.Dispose();
        return string.Join(",", (string[])arrlist.ToArray(typeof(string)));
    }
}

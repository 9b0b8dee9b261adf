/*
 * Shows the total size of the files in the downloaded image folder (AsyncImageDownload.path). When
 * clicked as the cache button, it deletes those files and shows the new size.
 */
using UnityEngine;
using System.IO;

public class Clear_Image_Cache : MonoBehaviour {
	public GameObject[] GO;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable(){
		CalCacheSize();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		Debug.Log(name);
		switch(name){
		case "Set_ImageCache_Button":
			ClearCache();
			CalCacheSize();
			break;
		}
	}
	
	/// <summary>
	/// Sums the lengths of the top-level files only, then divides by 1024 until the value is below
	/// 1024 or the unit reaches GB. For example, 1,572,864 bytes becomes "1.5 MB" in GO[0]'s label.
	/// </summary>
	void CalCacheSize(){
		double folderSize = 0;
		DirectoryInfo directory = new DirectoryInfo(AsyncImageDownload.path);
		FileInfo[] files = directory.GetFiles();
		foreach (FileInfo file in files)
		{
			folderSize += file.Length;
		}
		 
		string[] sizesName = { "B", "KB", "MB", "GB" }; 
		int order = 0; 
		while (folderSize >= 1024 && order + 1 < sizesName.Length) 
		{ 
			order++; 
			folderSize = folderSize / 1024; 
		} 
		GO[0].GetComponent<UILabel>().text = string.Format("{0:0.##} {1}", folderSize, sizesName[order]);
	}
	
	void ClearCache(){
		DirectoryInfo directory = new DirectoryInfo(AsyncImageDownload.path);
		FileInfo[] files = directory.GetFiles();
		foreach (FileInfo file in files)
		{
			file.Delete();
		}
	}
}

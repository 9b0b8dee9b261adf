/*
 * Writes the first length bytes of info to a new file named name under path, creating the
 * directory first; if the file already exists nothing is written.
 */
using UnityEngine;
using System.IO;

public class FileTool
{
	///创建Stl文件
	public void CreateModelFile(string path,string name,byte[] info,int length)
	{
		//如果目录不存在，创建目录
		if (!(Directory.Exists(path)))
		{
			Directory.CreateDirectory(path);
		}
		//创建文件
		Stream stream;
		FileInfo fileInfo = new FileInfo (path + "//" + name);
		if (!fileInfo.Exists)
		{
			stream = fileInfo.Create();
		} 
		else
		{
			return;
		}
		//将iu转化为字节再写入
		stream.Write (info, 0, length);
		//释放资源
		stream.Close ();
		stream.Dispose ();
		
	}
}

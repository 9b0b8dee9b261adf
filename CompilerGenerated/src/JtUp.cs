/*
 * Draws an on-screen button that renders the camera on GO[0] into the RenderTexture t and writes a
 * 256 by 256 region of it as Screenshot.png under Application.dataPath.
 */
using System;
using System.IO;
using UnityEngine;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using MiniJSON;

[Serializable]
public class JtUp : MonoBehaviour
{
	public GameObject[] GO;				
	public RenderTexture t;
	private Texture2D te;
	public Camera camera;
	public virtual void  Start (){}
	public virtual void  Update (){}
	public virtual void  OnEnable (){}
	public virtual void  OnGUI (){
		if(GUI.Button(new Rect(400,0,450,50),"截图"))
		{
			print("截图");
			
			TakePhoto((Camera)GO[0].GetComponent(typeof(Camera)),new Rect(400,50,256,256));
		}
	}
	public virtual void  TakePhoto (Camera camera,Rect rect){
		var render = this.t;
		camera.targetTexture = render;

		camera.Render();

		RenderTexture.active = render;

		var screenShot = new Texture2D(256, 256, TextureFormat.RGB24,false);
		// ReadPixels copies from RenderTexture.active, so the render target is made active first,
		// and the rect is read in that texture's pixel space.
		screenShot.ReadPixels(rect, 0, 0);
		screenShot.Apply();
		byte[] bytes = screenShot.EncodeToPNG();

		var filename = Application.dataPath+"/Screenshot.png";

		System.IO.File.WriteAllBytes(filename, bytes);

		Debug.Log(string.Format("截屏了一张照片: {0}", filename));
	}
}

/*
 * Runs only on the object named Tip_Image_bg_Sprite: it loads a local image file into a texture,
 * encodes it as PNG and posts it to the account server, reporting progress in a label. MakeTex
 * drives this by awaiting wwwUITexture and then handing the PNG bytes to upd. Go slots are used by
 * index: Go[0] receives loada's image, Go[1] is the status label and Go[2] holds the loaded local
 * file.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using MiniJSON;
[Serializable]
public class Imageupload : MonoBehaviour
{
	public GameObject[] Go;
	public virtual void  Start (){}
	public virtual void  Update (){}
	public virtual void  OnEnable (){
		switch (this.name) {
		case "Tip_Image_bg_Sprite":
			StartCoroutine(MakeTex());
			break;
		}

	}
	public virtual void  OnClick (){}
	public IEnumerator loada(String _imgURL){
		var form = new WWWForm();
		var www = new WWW(_imgURL);
		yield return www;
		if (www.error==null) {

		Go[0].GetComponent<UITexture>().mainTexture = www.texture;
		}
		else {
		}
		www.Dispose();
	}

	public IEnumerator upd(Byte[] uploadedfile) {
	
		yield return new WaitForSeconds (0.7f);
		var formm = new WWWForm();
		formm.AddBinaryData("uploadedfile",uploadedfile, "head.png", "image/png");
		// The headers are taken from the form so its multipart content type goes with the request,
		// and the PHPSESSID cookie from InitApp carries the session.
		var headers = formm.headers;
		var rawData = formm.data;
		headers["Cookie"]="PHPSESSID=" + InitApp.User_PHPSESSID + ";";
		var urll=InitApp.User_account+"app/setHead";
		var www = new WWW(urll,rawData, headers);
		yield return www;
		if (www.error!=null) {
			Go [1].GetComponent<UILabel>().text = Localization.Get("EorUpload");
		}
		else {
			Go [1].GetComponent<UILabel>().text = Localization.Get("Upload_successful");
			// The scene is left only after a successful upload; on error the panel stays open with
			// the error text.
			AndroidBack.BackScene();
		}
	}

	public IEnumerator wwwUITexture(String _imgURL,GameObject gg){
		var form = new WWWForm();
		var www = new WWW(_imgURL);
		yield return www;
		if (www.error==null) {

			gg.GetComponent<UITexture>().mainTexture = www.texture;
		}
		else {
			// A failed load clears the texture, and MakeTex checks for that null.
			gg.GetComponent<UITexture>().mainTexture = null;
		}
		www.Dispose();
	}
	public IEnumerator MakeTex() {


		Go [1].GetComponent<UILabel>().text = Localization.Get("Uploading");
		var imagePath ="file://"+ InitApp.printPicPath;
			yield return StartCoroutine (wwwUITexture (imagePath,Go[2]));

		// The texture load runs as its own coroutine and is awaited; a fixed 1.3 second wait follows
		// it before the texture is read.
		yield return new WaitForSeconds (1.3f);

		Byte[] aa = null;
		Texture2D dd = (Texture2D)Go [2].GetComponent<UITexture> ().mainTexture;
		// A null texture means the local file could not be loaded, so no upload is started.
		if (dd == null) {
			Go [1].GetComponent<UILabel>().text = Localization.Get("EorUpload");
			yield break;
		}
		aa = dd.EncodeToPNG ();
		StartCoroutine (upd (aa));
	
	}
}

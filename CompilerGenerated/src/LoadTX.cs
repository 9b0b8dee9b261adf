/*
 * On the Head_protrait_Texture object, copies the saved user image URL from PlayerPrefs into
 * InitApp.useImageUrl and has AsyncImageDownload load it into this UITexture.
 */
using System;
using UnityEngine;
[Serializable]
public class LoadTX : MonoBehaviour
{
	public virtual void  Start (){}
	public virtual void  Update (){}
	public virtual void  OnEnable (){
		var  name = this.name;
		switch (name) {
		case "Head_protrait_Texture":
			InitApp.useImageUrl = PlayerPrefs.GetString ("UserImageUrl");
			AsyncImageDownload.Instance.SetAsyncImage (InitApp.useImageUrl, (UITexture)this.gameObject.GetComponent (typeof(UITexture)));
			break;
		}
	}
}

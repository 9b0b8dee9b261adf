/*
 * Fills one printer entry: name, serial, date and color labels on GO[1] to GO[4], an image fetched
 * from ImgUrl into GO[0], and the connected sprite on GO[5]. The public Is_Connect, goods_ver and
 * has_Camera keep the entry's state, with only "1" counting as true.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SetprintInformation : MonoBehaviour {
	public GameObject[] GO;
	public bool Is_Connect=false;
	public string goods_ver;
	public bool has_Camera;

	public virtual void Start () {
	
	}
	
	public virtual void Update () {
	
	}

	public virtual void SetImformation (string Name, string Serial, string date, string Color, string ImgUrl,string is_connect,object good_ver,string haC)
	{
		((UILabel)GO[1].GetComponent(typeof(UILabel))).text=Name;

		((UILabel)GO[2].GetComponent(typeof(UILabel))).text=Serial;

		((UILabel)GO[3].GetComponent(typeof(UILabel))).text=date;
		((UILabel)GO[4].GetComponent(typeof(UILabel))).text=Color;
		// The cast needs good_ver to be a string or null; any other type throws.
		goods_ver = (string)good_ver;
		StartCoroutine(Getimg(ImgUrl));

		if (is_connect.Equals("1")) {
			((UISprite)GO[5].GetComponent(typeof(UISprite))).enabled=true;
			Is_Connect = true;
		}else{
			((UISprite)GO[5].GetComponent(typeof(UISprite))).enabled=false;
			Is_Connect = false;
		}

		if (haC.Equals("1")) {
			has_Camera = true;
		}else{
			has_Camera = false;
		}


	}
	public virtual IEnumerator Getimg(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		// A failed download leaves GO[0]'s previous texture in place.
		if (www.error != null)
		{
		}else{
			((UITexture)GO[0].GetComponent(typeof(UITexture))).mainTexture=www.texture;
		}
		www.Dispose();
	}

}

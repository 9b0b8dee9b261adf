/*
 * Acts by object name. Tx_Texture shows the sliced file's name from InitApp.Slice_Dic, downloads
 * its image and caches it in print_b_img, and opens GO[1] on a click. Tip_PrintImg_bg_Sprite shows
 * that cached image and grows GO[0] to full scale over 0.5 s, then shrinks it and backs out on a
 * click. GetPrintName posts a model id to Model_account + "app/stlUrl" and labels GO[0]
 * "name-stl_name".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class TXImg : MonoBehaviour {
	public GameObject[] GO;
	public virtual void Start () {
	
	}

	public virtual void OnEnable()
	{
		string name = gameObject.name;
		switch (name) {
		case "Tx_Texture":

			((UILabel)GO[0].GetComponent(typeof(UILabel))).text=(string)InitApp.Slice_Dic["filename"];
			print("InitApp.Slice_Dic['filename']====="+InitApp.Slice_Dic["filename"]);
			StartCoroutine(wwwIMG(this.gameObject,(string)InitApp.Slice_Dic["imageUrl"]));
			print("InitApp.Slice_Dic[id]=="+InitApp.Slice_Dic["id"]);
			break;
		case "Tip_PrintImg_bg_Sprite":

			UITexture DUT = (UITexture)GO[0].GetComponentInChildren(typeof(UITexture));
			DUT.mainTexture = InitApp.print_b_img;
			TweenScale.Begin(GO[0],0.5f,new Vector3(1f,1f,1f));
		
			break;
		default:
			break;
		
		}
	}
	
	public virtual void Update () {
	
	}
	
	public virtual System.Collections.IEnumerator OnClick()
	{
		string name = gameObject.name;
		switch (name) {
			case "Tx_Texture":
			AndroidBack.nextScene(GO[1]);

			break;
			case "Tip_PrintImg_bg_Sprite":
			// Shrinks GO[0] nearly to nothing over the same 0.5 s that the wait below covers, so
			// the scene changes after the shrink ends.
			TweenScale.Begin(GO[0],0.5f,new Vector3(0.0022f,0.0022f,0.0022f));
			yield return new WaitForSeconds(0.5f);
			AndroidBack.BackScene();
			break;
			default:
			break;
		}

	}




		public System.Collections.IEnumerator wwwIMG(GameObject go, string _imgURL)
		{

				WWW www = new WWW(_imgURL);
				yield return www;
				if (www.error != null)
				{
				
				}else{
					UITexture ut = (UITexture)go.GetComponentInChildren(typeof(UITexture));
					ut.mainTexture	= www.texture;
					// Cached so the Tip_PrintImg_bg_Sprite view can show the image without
					// downloading it again.
					InitApp.print_b_img = www.texture;
				}
				www.Dispose();
		}

	public System.Collections.IEnumerator GetPrintName(string Modeid)
	{
		WWWForm form = new WWWForm();
		form.AddField("id",Modeid);
		string url = InitApp.Model_account + "app/stlUrl";
		Hashtable headers = form.headers;
		byte[] rawData = form.data;
		
		
		headers["Cookie"] = ("PHPSESSID=" + InitApp.User_PHPSESSID + ";"); 
		WWW www = new WWW(url, rawData, headers);
		
		yield return www;
		// On a request error the label keeps its text.
		if (www.error != null)
		{
			
		}else{
			
			 
			var Backlogs = MiniJSON.Json.Deserialize(www.text) as Dictionary<string,object>;
			((UILabel)GO[0].GetComponent(typeof(UILabel))).text=Backlogs["name"] + "-" + Backlogs["stl_name"];
		}
	}

}

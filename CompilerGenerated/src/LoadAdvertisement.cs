/*
 * On the welcome panel, fetches an ad list while InitApp.ad_loding is set and clones the template
 * GO[1] under the grid GO[0], once per entry. Each clone carries this same component, and Setimg
 * on the clone stores the entry's name and link and starts its image download.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using MiniJSON;
[Serializable]
public class LoadAdvertisement : MonoBehaviour
{
	private String ADname;
	private String ImgUrl;
	private String OnClickUrl;
	public GameObject[] GO;
	public virtual void  Start (){}
	public virtual void  Update (){}
	public virtual void  OnEnable (){
		var  name = this.name;
		switch (name) {
		case "sjs_Welcome_Panel":
			print("Advertising_Panel");
			this.GO [0].GetComponent<UIGrid> ().repositionNow = true;
			if(InitApp.ad_loding){
			StartCoroutine (GetAd ("http://www.ads.example/app/ad3"));
			// Clearing the flag makes later enables skip the fetch, so the ads are not added a
			// second time.
			InitApp.ad_loding=false;
			}
			break;
		
		}
	}
	public virtual void OnClick (){}

	public IEnumerator GetAd(String Url){

		    var form = new WWWForm();
			var www = new WWW(Url);
			yield return www;
			if (www.error==null) {

			Dictionary<string,object> logs = Json.Deserialize( www.text) as Dictionary<string,object>;
			// The response must be a JSON object whose data array holds objects with string name,
			// url and image fields.
			List<object> BackAd = logs["data"] as List<object> ;
			for (int i=0; i<BackAd.Count; i++) {

					Dictionary<string, object> edlogs = BackAd [i] as Dictionary<string,object>;
					GameObject GOB = NGUITools.AddChild (GO [0], GO [1]);
					LoadAdvertisement ad = (LoadAdvertisement)GOB.GetComponent (typeof(LoadAdvertisement));
					String name = (String)edlogs ["name"];
					String url = (String)edlogs ["url"];

					ad.Setimg (name, url, (String)edlogs ["image"]);
				
				
			

		}
		// The grid is repositioned after every clone has been added, so all of them are laid out
		// together.
		this.GO [0].GetComponent<UIGrid> ().repositionNow = true;
			}
			else {
			}
			www.Dispose();

	}
	public void Setimg(String name,String url,String imge){
		var  name1 = this.name;
		switch (name1) {
		// Only a clone, which Unity names with the (Clone) suffix, accepts the data; on any other
		// object the call does nothing.
		case "AD_Sprite(Clone)":
			this.OnClickUrl = url;

			StartCoroutine (InitApp.wwwIMG (this.gameObject, imge));
			this.ADname = name;
			break;
		

		}



	}
}

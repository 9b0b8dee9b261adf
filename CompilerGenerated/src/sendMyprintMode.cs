/*
 * Each time the object is enabled, it posts the current model and file ids, the default print
 * settings and the total print time to the server's app/print endpoint. OnEnable starts the
 * SaveMyPlay coroutine, which sends the form with the session cookie and waits for the reply. A
 * failed request sets the shared error flag and tip text on InitApp. A successful reply is parsed
 * as JSON.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class sendMyprintMode : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public virtual void  OnEnable (){
		
		print("====LanralorPublic.modelId==="+LanralorPublic.modelId);
		print("====LanralorPublic.stlId==="+LanralorPublic.stlId);
		// Settings are read from Default_Basi_Dic with "as string", so any entry that is not a
		// string is passed on as null.
		StartCoroutine(SaveMyPlay(LanralorPublic.modelId,LanralorPublic.stlId,PublicMethods.Default_Basi_Dic["layer_height"] as string,PublicMethods.Default_Basi_Dic["fill_density"] as string,
			                          PublicMethods.Default_Basi_Dic["print_speed"] as string,PublicMethods.Default_Basi_Dic["support"] as string,PublicMethods.Default_Basi_Dic["platform_adhesion"] as string,InitApp.allTime));
	}
	public virtual IEnumerator SaveMyPlay(string id,string attachment_id,string layer,string fill,string speed,string support,string substrate,string print_time){
		WWWForm form=new WWWForm();
		form.AddField("id",id);
		form.AddField("attachment_id",attachment_id);
		form.AddField("layer",layer);
		form.AddField("fill",fill);
		form.AddField("speed",speed);
		form.AddField("support",support);
		form.AddField("substrate",substrate);
		form.AddField("print_time",print_time);
		form.AddField("country",LanralorPublic.languageFlag);
		var headers=form.headers;
		var rawData=form.data;
		// The session goes out as a PHPSESSID cookie added to the form's own headers, which keeps
		// the content type the form sets.
		headers["Cookie"]="PHPSESSID="+InitApp.User_PHPSESSID+";";
		var url=InitApp.Model_account+"app/print";
		var www=new WWW(url,rawData,headers);
		yield return www;
		if(www.error!=null){
			Debug.Log(www.error);
			InitApp.Errorbool=true;
			InitApp.TipLabel=Localization.Get("Request_an_error_return");
		}
		else
		{
			var List=MiniJSON.Json.Deserialize(www.text) as Dictionary<string,object>;
			// errorCode is converted with Convert.ToString, so a numeric 0 and the string "0" both
			// compare equal here.
			if(System.Convert.ToString(List["errorCode"])=="0")
			{
				
			}
		}
	}
}

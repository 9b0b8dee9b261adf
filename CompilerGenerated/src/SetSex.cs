/*
 * Shows and changes the user's sex. When sjs_SetSex_Panel is enabled, the toggle matching
 * InitApp.User_sex is checked ("0" is GO[0], "1" is GO[1], any other value changes neither).
 * Clicking Toggle_male or Toggle_female stores "0" or "1", sets Perinfobool, opens
 * static_GameOb[0] and posts the value to User_account + "app/setSex" with the session cookie.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class SetSex : MonoBehaviour {
	
	public GameObject[] GO;
	
	public virtual void Start () {
	
	}
	
	public virtual void Update () {
	
	}

	public virtual void OnEnable()
	{
		string name = this.name;
		switch (name) {
		case "sjs_SetSex_Panel":
			if (InitApp.User_sex.Equals("0")) {
				print("qqqqq==="+InitApp.User_sex);
				((UIToggle)GO[0].GetComponent(typeof(UIToggle))).value = true;
				
			}else if( InitApp.User_sex.Equals("1") ){
				print("qqqqq==="+InitApp.User_sex);
				((UIToggle)GO[1].GetComponent(typeof(UIToggle))).value = true;
				
			}
			break;
		default:
			break;
		}
	}

	public virtual void OnClick()
	{


		string name = this.name;
		switch (name) {
			
			
			
		case "Toggle_male":
			InitApp.Perinfobool = true;
			AndroidBack.nextScene(InitApp.static_GameOb[0]);
			// Assigned before StartCoroutine, so the request carries the new value.
			InitApp.User_sex = "0";
			StartCoroutine(sendSex(InitApp.User_sex));
			break;
		case "Toggle_female":
			InitApp.Perinfobool = true;
			AndroidBack.nextScene(InitApp.static_GameOb[0]);
			InitApp.User_sex = "1";
			StartCoroutine(sendSex(InitApp.User_sex));

			break;
		default:
			break;
			
		}

	}

	public System.Collections.IEnumerator sendSex(string sex)
	{
		WWWForm  form = new WWWForm();
		form.AddField("sex",sex);
		form.AddField("country",LanralorPublic.languageFlag);
		
		Hashtable headers = form.headers;
		byte[] rawData = form.data;
		
		
		headers["Cookie"] = ("PHPSESSID=" + InitApp.User_PHPSESSID + ";"); 
		
		string url = InitApp.User_account + "app/setSex";
		WWW www = new WWW(url, rawData, headers);
		
		
		yield return www;
		if (www.error != null)
		{
			Debug.Log(www.error);

			InitApp.Errorbool = true;
			InitApp.TipLabel = Localization.Get ("Request_an_error_return");
			
		}else{
			
			print("sendSex===="+www.text);
			// Every reply steps back once here; errorCode 0 steps back a second time and sets
			// changeSex, while any other code opens static_GameOb[1] with the msg.
			AndroidBack.BackScene();
			var List = MiniJSON.Json.Deserialize(www.text) as Dictionary<string,object>;	
			if (object.Equals(List["errorCode"], 0L)) {
				
				InitApp.changeSex = true;
				AndroidBack.BackScene();
			}else {
				InitApp.LogReTipLabel = (string)List["msg"];
				AndroidBack.nextScene (InitApp.static_GameOb [1]);
			}
		}
		

		
	}


}

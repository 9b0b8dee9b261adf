/*
 * Saves the personal-information form on a click: it reads name, sex, address and the avatar
 * texture from GO[0] to GO[4] into InitApp, opens static_GameOb[0], then posts them to
 * User_account + "app/setUser" with the session cookie. A network error sets Errorbool and a
 * localized tip; a reply with errorCode 0 updates the session, uid and realname and opens GO[5];
 * any other reply shows its msg through static_GameOb[1].
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class SetInformation : MonoBehaviour {
	
	public GameObject[] GO;
	
	
	public virtual void Start () {
	
	}
	
	public virtual void Update () {
	
	}

	public virtual void OnClick()
	{
		string name = this.name;
		switch (name) {
		case "Set_personal_information_Button":
			print("按了按钮1");
			InitApp.User_realname = ((UIInput)GO[0].GetComponent(typeof(UIInput))).value;

			// Sex becomes "1" for GO[1], "2" for GO[2], and stays as before when neither toggle is
			// on.
			if(((UIToggle)GO[1].GetComponent(typeof(UIToggle))).value){
			InitApp.User_sex = "1";
			}else if(((UIToggle)GO[2].GetComponent(typeof(UIToggle))).value){
			InitApp.User_sex = "2";
			}

			InitApp.User_Address = ((UILabel)GO[3].GetComponent(typeof(UILabel))).text;
			Texture2D texture = (Texture2D)((UITexture)GO[4].GetComponent(typeof(UITexture))).mainTexture;

			byte[] buffer =null;

			buffer = texture.EncodeToPNG();

			print("aaaaa==="+buffer);

			print ("User_Address==="+InitApp.User_Address);
			print ("InitApp.User_sex==="+InitApp.User_sex);
			print ("InitApp.User_realname==="+InitApp.User_realname);
			AndroidBack.nextScene(InitApp.static_GameOb[0]);
			print("按了按钮2");
			StartCoroutine(setInformation(InitApp.User_realname,buffer,InitApp.User_sex,InitApp.User_Address,InitApp.province));
			break;
		default:
			break;
			
		}
		
	}
	
	
	public System.Collections.IEnumerator setInformation(string realname, byte[] uploadedfile, string sex,string city,string province)
	{
		print("进入方法");
		WWWForm  form = new WWWForm();
		form.AddField("realname",realname);
		
		// The avatar goes up as a PNG file part named uploadedfile.
		form.AddBinaryData ("uploadedfile",uploadedfile, "image/png");
		form.AddField("sex",sex);
		form.AddField("city",city);
		form.AddField("province",province);
		form.AddField("country",LanralorPublic.languageFlag);
		
		Hashtable headers = form.headers;
		byte[] rawData = form.data;
		
		
		// The session travels as a PHPSESSID cookie added to the form's own headers.
		headers["Cookie"] = ("PHPSESSID=" + InitApp.User_PHPSESSID + ";"); 
		
		string url = InitApp.User_account + "app/setUser";
		WWW www = new WWW(url, rawData, headers);


		yield return www;
		if (www.error != null)
		{
			Debug.Log(www.error);
			
			InitApp.Errorbool = true;
			InitApp.TipLabel = Localization.Get ("Request_an_error_return");
			
		}else{
			print("NoError");
			// Steps back a scene before reading the reply, on both the success and failure paths
			// but not on a network error.
			AndroidBack.BackScene();
			
			var Backlogs = MiniJSON.Json.Deserialize(www.text) as Dictionary<string,object>;	
			// MiniJSON returns JSON integers as long, so the test is against 0L.
			if (object.Equals(Backlogs["errorCode"], 0L)) {
				InitApp.User_PHPSESSID = (string)Backlogs["PHPSESSID"];
				
				InitApp.User_ID = (string)Backlogs["uid"];
				
				InitApp.User_realname = (string)Backlogs["realname"];
				
				AndroidBack.nextScene(GO[5]);
				
			}else{
				
				InitApp.LogReTipLabel = (string)Backlogs["msg"];
				AndroidBack.nextScene (InitApp.static_GameOb [1]);
			}
			
		}
		
		
	}
	

}

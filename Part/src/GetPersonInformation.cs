/*
 * Loads the signed-in user's profile from the app/userInfo endpoint and writes it into the shared
 * InitApp statics and into the labels held in GO. The summary panel fetches on every enable and
 * shows or hides GO[7] by is_admin. The detail panel fetches only when InitApp.Perinfobool is
 * false; otherwise it redraws the name and info from the statics. Both fetches start setImg to
 * load the avatar. The detail panel also polls InitApp.changeSex in Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Fills profile UI. "Main_Mine_Panel" shows the summary and "velvanor_PerInfo_Panel" the details,
/// and the same GO slots hold different labels in each.
/// </summary>
public class GetPersonInformation : MonoBehaviour {
	
	public GameObject[] GO;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void Update(){
		switch(name){
			case "velvanor_PerInfo_Panel":
			if(InitApp.changeSex){
				// Sex code "0" maps to the Male key and "1" to the Female key; any other value
				// keeps the previous key.
				if(InitApp.User_sex.Equals("0")){
					GO[3].GetComponent<UILocalize>().key = "Male";
				}else if(InitApp.User_sex.Equals("1")){
					GO[3].GetComponent<UILocalize>().key = "Female";
				}
				// Enabling UILocalize applies the new key (turned off first, as it is already on while
				// the panel stays open); OnDisable turns it off again.
				GO[3].GetComponent<UILocalize>().enabled = false;
				GO[3].GetComponent<UILocalize>().enabled = true;
				InitApp.changeSex = false;
			}
			break;
		}
	}
	
	void OnEnable () {
		switch(name){
			case "Main_Mine_Panel":
			print("=======InitApp.User_ID====="+InitApp.User_ID);
			
			StartCoroutine(Getinformation(InitApp.User_ID));
			print("=======InitApp.is_admin====="+InitApp.is_admin);////1-管理员  0-非管理员
			break;
			case "velvanor_PerInfo_Panel":
			// When Perinfobool is true, the request is skipped and the flag is cleared. Only this
			// one enable reuses the values already held in InitApp.
			if(!InitApp.Perinfobool){
				print("====1111111111111===");
				StartCoroutine(Getinformation_Detailed(InitApp.User_ID));
			}else{
				InitApp.Perinfobool = false;
				print("====2222222222222===");
				// Text longer than 11 characters is cut to its first 6 plus "...". A 12-character
				// string shows 6 characters and the ellipsis, while 11 or fewer show in full.
				if(InitApp.infostr.Length > 11)
				{
					GO[5].GetComponent<UILabel>().text = InitApp.infostr.Substring(0,6)+"...";
				}else{
					GO[5].GetComponent<UILabel>().text = InitApp.infostr;
				}
				GO[1].GetComponent<UILabel>().text = InitApp.User_realname;
			}
			break;
		}
	}
	
	/// <summary>
	/// Posts uid and the language flag as form fields. On a transport error it only raises
	/// InitApp.Errorbool with a localized tip and leaves the labels unchanged.
	/// </summary>
	IEnumerator Getinformation(string uid){
		
		WWWForm form = new WWWForm();
		form.AddField("uid", uid);
		form.AddField("country", LanralorPublic.languageFlag);
		string url = InitApp.User_account + "app/userInfo";
		WWW www = new WWW(url,form);
		yield return www;
		if(www.error != null){
			Debug.Log(www.error);
			InitApp.Errorbool = true;
			InitApp.TipLabel = Localization.Get("Request_an_error_return");
		}else{
			print("www===="+www.text);
			Dictionary<string,object> List = new Dictionary<string, object>();
			List = MiniJSON.Json.Deserialize(www.text) as Dictionary<string,object>;
			Dictionary<string,object> Backlogs = new Dictionary<string, object>();
			
			Backlogs = List["data"] as Dictionary<string,object> ;
			print("List[errorCode]==="+List["errorCode"]);
			
			// errorCode is turned into a string by concatenation, so a numeric 0 and a string "0"
			// from the JSON both compare equal to "0".
			string pd = List["errorCode"] + "";
			if(pd.Equals("0")){
				InitApp.User_ID = (string)Backlogs["uid"];
				InitApp.User_realname = (string)Backlogs["realname"];
				InitApp.Level = (string)Backlogs["level"];
				InitApp.Gold = (string)Backlogs["money"];
				InitApp.Integral = (string)Backlogs["integral"];
				InitApp.Consume = (string)Backlogs["consume"];
				InitApp.LevelName = (string)Backlogs["levelname"];
				InitApp.is_admin = (string)Backlogs["is_admin"];
				
				StartCoroutine(setImg((string)Backlogs["image"]));
				GO[1].GetComponent<UILabel>().text = InitApp.User_realname;
				GO[2].GetComponent<UILabel>().text = InitApp.Level;
				GO[3].GetComponent<UILabel>().text = InitApp.LevelName;
				GO[4].GetComponent<UILabel>().text = InitApp.Integral;
				GO[5].GetComponent<UILabel>().text = InitApp.Gold;
				GO[6].GetComponent<UILabel>().text = (string)Backlogs["print_count"];
				// An is_admin value of "1" shows GO[7]; any other value hides it.
				if(InitApp.is_admin == "1"){
					NGUITools.SetActiveSelf(GO[7],true);
				}else{
					NGUITools.SetActiveSelf(GO[7],false);
				}
			}else{
				// On a nonzero errorCode, the server message is stored for a tip and
				// InitApp.static_GameOb[1] is handed to AndroidBack.nextScene.
				InitApp.LogReTipLabel = (string)Backlogs["msg"];
				AndroidBack.nextScene(InitApp.static_GameOb[1]);
			}
		}
	}
	/// <summary>
	/// Downloads the image at url and sets it as GO[0]'s texture. On error the texture is left as
	/// it was, and the request is disposed in both cases.
	/// </summary>
	IEnumerator setImg(string url){
		WWW www = new WWW(url);
		print("url==="+url);
		yield return www;
		if(www.error != null){
			print("www.error"+www.error);
		}else{
			GO[0].GetComponent<UITexture>().mainTexture = www.texture;
		}
		www.Dispose();
	}
	
	/// <summary>
	/// Turning the sex label's UILocalize off here lets the next fetch or sex change re-enable it,
	/// which applies the new key.
	/// </summary>
	void OnDisable(){
		switch(name){
			case "velvanor_PerInfo_Panel":
			GO[3].GetComponent<UILocalize>().enabled = false;
			break;
		}
	}
	/// <summary>
	/// Sends the same request as Getinformation but also stores area and sex. It fills the detail
	/// slots: name, mobile, sex key, area, shortened info and email. It does not read is_admin.
	/// </summary>
	IEnumerator Getinformation_Detailed(string uid){
		
		WWWForm form = new WWWForm();
		form.AddField("uid", uid);
		form.AddField("country", LanralorPublic.languageFlag);
		string url = InitApp.User_account + "app/userInfo";
		WWW www = new WWW(url,form);
		yield return www;
		if(www.error != null){
			Debug.Log(www.error);
			InitApp.Errorbool = true;
			InitApp.TipLabel = Localization.Get("Request_an_error_return");
		}else{
			print("www===="+www.text);
			Dictionary<string,object> List = new Dictionary<string, object>();
			List = MiniJSON.Json.Deserialize(www.text) as Dictionary<string,object>;
			Dictionary<string,object> Backlogs = new Dictionary<string, object>();
			Backlogs = List["data"] as Dictionary<string,object> ;
			
			string pd = List["errorCode"] + "";
			if(pd.Equals("0")){
				InitApp.User_ID = (string)Backlogs["uid"];
				InitApp.User_realname = (string)Backlogs["realname"];
				InitApp.Level = (string)Backlogs["level"];
				InitApp.Gold = (string)Backlogs["money"];
				InitApp.Integral = (string)Backlogs["integral"];
				InitApp.Consume = (string)Backlogs["consume"];
				InitApp.LevelName = (string)Backlogs["levelname"];
				
				InitApp.city = (string)Backlogs["area"];
				InitApp.User_sex = (string)Backlogs["sex"];
				
				StartCoroutine(setImg((string)Backlogs["image"]));

				GO[1].GetComponent<UILabel>().text = InitApp.User_realname;
				GO[2].GetComponent<UILabel>().text = (string)Backlogs["mobile"];
				GO[6].GetComponent<UILabel>().text = (string)Backlogs["email"];
				
				if(InitApp.User_sex.Equals("0")){
					GO[3].GetComponent< UILocalize >().key = "Male";
				}else if(InitApp.User_sex.Equals("1")){
					GO[3].GetComponent<UILocalize>().key = "Female";
				}
				GO[3].GetComponent<UILocalize>().enabled = true;
				GO[4].GetComponent<UILabel>().text = InitApp.city;
				InitApp.infostr = (string)Backlogs["info"];
				if(InitApp.infostr.Length > 11)
				{
					GO[5].GetComponent<UILabel>().text = InitApp.infostr.Substring(0,6)+"...";
				}else{
					GO[5].GetComponent<UILabel>().text = InitApp.infostr;
				}
			}else{
				InitApp.LogReTipLabel = (string)Backlogs["msg"];
				AndroidBack.nextScene(InitApp.static_GameOb[1]);
			}
		}
	}
}

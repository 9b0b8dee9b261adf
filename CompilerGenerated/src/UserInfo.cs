/*
 * Loads another user's profile when the panel named cjh_UserInfo_Panel is enabled. A coroutine
 * posts InitApp.Other_UId and the language flag, parses the JSON reply and passes its data object
 * to setUserData. setUserData starts loading the avatar into GO[0] and writes eight fields into
 * the labels GO[1] to GO[8].
 */
using System;
using Boo.Lang;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

[Serializable]
public class UserInfo : MonoBehaviour
{
	public GameObject[] GO;
	//0-Userpic 1-Username 2-Realname 3-Level 4-Levelname 5-Area 6-Info 7-Integral 8-Print_name
	
	public void OnEnable()
	{
		var name = gameObject.name;
		if (name == "cjh_UserInfo_Panel") {//预览
			StartCoroutine_Auto(getUserInfo(InitApp.User_account + "app/userInfo"));
		} 
	}

	//获取用户信息
	public IEnumerator getUserInfo(string _Url)
	{
		var Form = new WWWForm();
		print("======InitApp.Other_UId===="+InitApp.Other_UId);
		Form.AddField("uid", InitApp.Other_UId);
		Form.AddField("country", LanralorPublic.languageFlag);
		var www = new WWW(_Url, Form);
		
		yield return www;
		if (www.error != null)
			Debug.Log(www.error);
		print("==========" + www.text);
	
		var ru = Json.Deserialize(www.text) as Dictionary<string, object>;
		// The reply text has already been parsed into ru, so the request can be released before
		// the labels are filled.
		www.Dispose();
		
		setUserData(ru["data"] as Dictionary<string, object>);
	}

	public void setUserData(Dictionary<string, object> otherUser)
	{
		// Every key read below must be present in data with a non-null value, because ToString is
		// called on each one.
		StartCoroutine_Auto(InitApp.wwwUITexture((UITexture)GO[0].GetComponent(typeof(UITexture)), otherUser["image"] as string));//头像
															
		//获取用户信息
		((UILabel)GO[1].GetComponent(typeof(UILabel))).text = otherUser["username"].ToString();//账户名
		((UILabel)GO[2].GetComponent(typeof(UILabel))).text = otherUser["realname"].ToString();//真实姓名
		((UILabel)GO[3].GetComponent(typeof(UILabel))).text = otherUser["level"].ToString();//等级
		((UILabel)GO[4].GetComponent(typeof(UILabel))).text = otherUser["levelname"].ToString();//等级名称
		((UILabel)GO[5].GetComponent(typeof(UILabel))).text = otherUser["area"].ToString();//所在地区
		((UILabel)GO[6].GetComponent(typeof(UILabel))).text = otherUser["info"].ToString();//个性签名
		((UILabel)GO[7].GetComponent(typeof(UILabel))).text = otherUser["integral"].ToString();//积分
		((UILabel)GO[8].GetComponent(typeof(UILabel))).text = otherUser["print_name"].ToString();//打印机名称
	}
}

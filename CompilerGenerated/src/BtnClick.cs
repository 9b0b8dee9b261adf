/*
 * Handles clicks on user account buttons by object name. For Modify_Button it shows
 * InitApp.static_GameOb[0], then posts the three password fields read from GO[0..2] to the account
 * server in a coroutine. When the reply arrives, the coroutine calls BackScene, and
 * static_GameOb[1] shows the server message when errorCode is not zero.
 */
using UnityEngine;
using System.Collections; 
using System.Collections.Generic;

public class BtnClick : MonoBehaviour
{
	public GameObject[] GO;

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{	
	}

	void OnClick ()
	{
		switch (name) {
		case "UserInfo_Button":
			print ("aaaaaaa");
			break;
		case "Mine_User_Button":
			InitApp.Perinfobool = false;
			AndroidBack.nextScene (GO [0]);
			break;
		case "Modify_Button":
			AndroidBack.nextScene (InitApp.static_GameOb [0]);
			StartCoroutine (Modify_Password (GO [0].GetComponent<UIInput> ().value, GO [1].GetComponent<UIInput> ().value, GO [2].GetComponent<UIInput> ().value));
			break;
		}
	}

	public IEnumerator Modify_Password (string Old, string new_p, string re_new_p)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("password_old", Old);
		form.AddField ("password_new", new_p);
		form.AddField ("password_confirm", re_new_p);
		form.AddField ("country", LanralorPublic.languageFlag);

		Hashtable headers = form.headers;
		byte[] rawData = form.data;
		// The request carries the stored PHPSESSID session cookie in its headers.
		headers ["Cookie"] = "PHPSESSID=" + InitApp.User_PHPSESSID + ";";
		string url = InitApp.User_account + "app/password";
		
		WWW www = new WWW (url, rawData, headers);
		yield return www;
		print ("www====" + www.text);
		if (www.error != null) {
			InitApp.Errorbool = true;
			InitApp.TipLabel = Localization.Get ("Request_an_error_return");

		} else {
			// This BackScene runs for every reply without a transport error. An errorCode of 0
			// then calls BackScene a second time, and any other code shows msg instead.
			AndroidBack.BackScene ();
			var Backlogs = MiniJSON.Json.Deserialize (www.text) as Dictionary<string, object>;
			if (System.Convert.ToInt64 (Backlogs ["errorCode"]) == 0) {
				AndroidBack.BackScene ();
			} else {
				InitApp.LogReTipLabel = System.Convert.ToString (Backlogs ["msg"]);
				AndroidBack.nextScene (InitApp.static_GameOb [1]);

				
			}
		}
	}
}

/*
 * Sends user feedback. Clicking Submit_Bug_Button copies both inputs and the version label into
 * static fields, and a coroutine then posts them with the platform and language. GO[3] shows the
 * outcome in every case, and only a zero errorCode clears the inputs and goes back.
 */
using System;
using Boo.Lang;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

[Serializable]
public class SubmitBug : MonoBehaviour
{
	public GameObject[] GO;
	//0-Submit_Bug_Input/ 1-Submit_User_Input
	
	[NonSerialized]
	public static string Detailed_str;
	[NonSerialized]
	public static string Contact_str;
	[NonSerialized]
	public static string ver;
	
	public void OnClick()
	{
		var name = gameObject.name;
		if (name == "Submit_Bug_Button") {//Submit
			Detailed_str = ((UIInput)GO[0].GetComponent(typeof(UIInput))).value;
			Contact_str = ((UIInput)GO[1].GetComponent(typeof(UIInput))).value;
			ver = ((UILabel)GO[2].GetComponent(typeof(UILabel))).text;
			// ver must be set before the coroutine starts, because Submit_Content reads that
			// static field rather than taking it as a parameter.
			StartCoroutine_Auto(Submit_Content(InitApp.User_account + "/app/bug", Detailed_str, Contact_str));
			print("======>Submit_Button"+Detailed_str+"\n"+Contact_str+"\n"+InitApp.platform+"\n"+ver);
		}
	}

	public IEnumerator Submit_Content(string url, string Detailed, string Contact)
	{
		var form = new WWWForm();
		form.AddField("content", Detailed);
		form.AddField("contact", Contact);
		form.AddField("from_type", InitApp.platform);
		form.AddField("app_version", ver);
		form.AddField("country", LanralorPublic.languageFlag);

		var headers = form.headers;
		var rawData = form.data;
		var www = new WWW(url, rawData, headers);
		
		yield return www;
		print("========"+www.text);
		// On a transport error the body is not parsed. A generic error key is shown with
		// prompt_flag true, whereas both server-message branches set it false.
		if (www.error != null) {
			LanralorPublic.prompt_flag = true;
			LanralorPublic.prompt_string = "Request_an_error_return";
			NGUITools.SetActiveSelf(GO[3], true);
			yield break;
		}
		
		var ruturn = Json.Deserialize(www.text) as Dictionary<string, object>;
		// Boo's runtime equality compares the boxed JSON number with 0, so the match does not
		// depend on the exact numeric type the parser returns.
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(ruturn["errorCode"], 0)) {//提交成功
			LanralorPublic.prompt_flag = false;
			LanralorPublic.prompt_string = ruturn["msg"] as string;
			
			NGUITools.SetActiveSelf(GO[3], true);
			((UIInput)GO[0].GetComponent(typeof(UIInput))).value = string.Empty;
			((UIInput)GO[1].GetComponent(typeof(UIInput))).value = string.Empty;
			// Both input fields are cleared before going back, so the form is empty the next time
			// it opens.
			AndroidBack.BackScene();
		} else {
			LanralorPublic.prompt_flag = false;
			LanralorPublic.prompt_string = ruturn["msg"] as string;
			NGUITools.SetActiveSelf(GO[3], true);
		}
	}
}

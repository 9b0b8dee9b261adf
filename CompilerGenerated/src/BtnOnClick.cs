/*
 * Handles clicks on the verification code resend buttons and on machine list items, choosing the
 * action by object name. The resend cases show InitApp.static_GameOb[0], start a form POST
 * coroutine and start a countdown. While the countdown runs, GO[0] is disabled, GO[1..3] are shown
 * and GO[4] is hidden; phone codes wait 120 seconds and email codes 30. The request runs alongside
 * the countdown and reports through InitApp: a transport error sets Errorbool and TipLabel, and a
 * reply closes the shown panel and puts a success or server message into LogReTipLabel before
 * static_GameOb[1] is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BtnOnClick : MonoBehaviour
{
	public GameObject[] GO;
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	void OnClick ()
	{
		switch (name) {
		case "Sure_Code_Tip_Button":
			AndroidBack.nextScene (InitApp.static_GameOb [0]);
			StartCoroutine (ReSendCode (InitApp.Phone, InitApp.Country_Id));
			StartCountdownView ();
			StartCoroutine (Countdown (120));
			break;
		case "Sure_Sure_Email_Tip_Button":
			AndroidBack.nextScene (InitApp.static_GameOb [0]);
			StartCoroutine (ReSendCode_Email (InitApp.User_name));
			StartCountdownView ();
			StartCoroutine (Countdown (30));
			break;
		// For a machine list item, GO[0] is the label holding the serial number and GO[1] holds
		// SetprintInformation. Their values are copied into InitApp before static_GameOb[2] and
		// then static_GameOb[0] are shown.
		case "Machine_Article_Button(Clone)":
			SetprintInformation info = GO [1].GetComponent<SetprintInformation> ();
			InitApp.Look_Serial_number = GO [0].GetComponent<UILabel> ().text;
			InitApp.IsConnect = info.Is_Connect;
			InitApp.Goods_version = info.goods_ver;
			AndroidBack.nextScene (InitApp.static_GameOb [2]);
			AndroidBack.nextScene (InitApp.static_GameOb [0]);
			break;
		}
	}

	void StartCountdownView ()
	{
		NGUITools.SetActiveSelf (GO [4], false);
		NGUITools.SetActiveSelf (GO [1], true);
		NGUITools.SetActiveSelf (GO [2], true);
		NGUITools.SetActiveSelf (GO [3], true);
		GO [0].GetComponent<UIButton> ().isEnabled = false;
		// Empties the countdown label before the first tick writes the start value.
		GO [2].GetComponent<UILabel> ().text = "";
	}

	public IEnumerator ReSendCode (string mobile, string Country_id)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("mobile", mobile);
		form.AddField ("mobile_prefix_id", Country_id);
		form.AddField ("country", LanralorPublic.languageFlag);
		string url = InitApp.User_account + "app/code";
		WWW www = new WWW (url, form);
		yield return www;
		if (www.error != null) {
			Debug.Log (www.error);
			InitApp.Errorbool = true;
			InitApp.TipLabel = Localization.Get ("Request_an_error_return");
			
		} else {
			print ("NoError");
			
			AndroidBack.BackScene ();
			var Backlogs = MiniJSON.Json.Deserialize (www.text) as Dictionary<string, object>;
			// An errorCode of 0 shows the localised success text, and any other code shows the
			// server's msg, both through the same panel.
			if (System.Convert.ToInt64 (Backlogs ["errorCode"]) == 0) {
				InitApp.LogReTipLabel = Localization.Get ("Send_a_success");
				AndroidBack.nextScene (InitApp.static_GameOb [1]);

				
			} else {
				InitApp.LogReTipLabel = System.Convert.ToString (Backlogs ["msg"]);
				AndroidBack.nextScene (InitApp.static_GameOb [1]);

			}
		}
		
	}
	
	public IEnumerator ReSendCode_Email (string email)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("email", email);
		form.AddField ("country", LanralorPublic.languageFlag);
		string url = InitApp.User_account + "app/emailCode";
		WWW www = new WWW (url, form);
		yield return www;
		if (www.error != null) {
			Debug.Log (www.error);
			InitApp.Errorbool = true;
			InitApp.TipLabel = Localization.Get ("Request_an_error_return");
			
		} else {
			print ("NoError");
			
			AndroidBack.BackScene ();
			var Backlogs = MiniJSON.Json.Deserialize (www.text) as Dictionary<string, object>;
			if (System.Convert.ToInt64 (Backlogs ["errorCode"]) == 0) {
				InitApp.LogReTipLabel = Localization.Get ("Send_a_success");
				AndroidBack.nextScene (InitApp.static_GameOb [1]);
				
				
			} else {
				InitApp.LogReTipLabel = System.Convert.ToString (Backlogs ["msg"]);
				AndroidBack.nextScene (InitApp.static_GameOb [1]);
				
			}
		}
		
	}

	/// <summary>
	/// Counts down to zero inclusive, so t = 30 shows 30 through 0 and takes 31 seconds before the
	/// button is enabled again.
	/// </summary>
	public IEnumerator Countdown (int t)
	{
		for (int i = t; i >= 0; i--) {
			GO [2].GetComponent<UILabel> ().text = i + "";
			yield return new WaitForSeconds (1f);
		}
		GO [0].GetComponent<UIButton> ().isEnabled = true;
		NGUITools.SetActiveSelf (GO [1], false);
		NGUITools.SetActiveSelf (GO [2], false);
		NGUITools.SetActiveSelf (GO [3], false);
		NGUITools.SetActiveSelf (GO [4], true);
		
	}
}

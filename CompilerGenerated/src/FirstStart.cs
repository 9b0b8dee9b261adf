/*
 * Decides at launch which screen to show from saved credentials, and when a name and password are
 * stored it logs in on its own and then binds a printer. Start copies PlayerPrefs values into
 * InitApp and sets starUp to "0" (no saved name), "1" (name but no password) or "2" (both). Star
 * then shows GO[0], GO[1] or GO[3] and starts the update check. A successful Phone_Log sets _user;
 * Update waits until InitApp._Server is also true, runs autoconnect, which sends a bind request
 * and sets autoBtnDown, then handles the reply once it appears in InitApp.Con_str.
 */
using UnityEngine;

[System.Serializable]
public class FirstStart : MonoBehaviour
{
	/// <summary>
	/// Serial of the printer picked by autoconnect, passed to PrintChoose.Change_Button when the
	/// bind succeeds.
	/// </summary>
	private string Connent_p_ID = null;
	/// <summary>
	/// Set only by a successful Phone_Log; Update clears it when it starts autoconnect, so each
	/// login triggers one bind attempt.
	/// </summary>
	private bool _user = false;
	private bool _OFF = false;
	/// <summary>
	/// Logo address taken from the chosen printer entry and loaded into the UITexture on
	/// static_GameOb[35] after a successful bind.
	/// </summary>
	private string comp_logo_url = null;
	public GameObject[] GO = null;
	/// <summary>
	/// Star acts only on "0", "1" or "2"; any other value makes it show nothing.
	/// </summary>
	public string starUp = "1";
	/// <summary>
	/// True while a bind request sent by autoconnect waits for its reply in InitApp.Con_str.
	/// </summary>
	private bool autoBtnDown = false;
	public FirstStart()
	{
		starUp = "1";
	}
	public virtual void Start()
	{
		print("aaa");
		// PlayerPrefs.GetString returns an empty string for a missing key, so an empty name means
		// nothing was saved and starUp becomes "0".
		if (!PlayerPrefs.GetString("User_name").Equals(string.Empty))
		{
			InitApp.User_name = PlayerPrefs.GetString("User_name");
			print("PlayerPrefs.GetString(User_name)====" + PlayerPrefs.GetString("User_name"));
			if (!PlayerPrefs.GetString("User_password").Equals(string.Empty))
			{
				// Country_Id is copied here only when a password is saved; the check after this
				// block copies it whenever it is non-empty.
				InitApp.Country_Id = PlayerPrefs.GetString("Country_Id");
				InitApp.User_password = PlayerPrefs.GetString("User_password");
				starUp = "2";
			}
			else
			{
				starUp = "1";
			}
		}
		else
		{
			starUp = "0";
		}
		if (!PlayerPrefs.GetString("Country_Id").Equals(string.Empty))
		{
			InitApp.Country_Id = PlayerPrefs.GetString("Country_Id");
		}
		// Star reads starUp, so it must run after the branches above have set it.
		Star();
	}
	public virtual void Update()
	{
		// Both conditions must hold: the login has finished and InitApp._Server is true. Clearing
		// _user first keeps autoconnect from starting again on the next frame.
		if (_user && InitApp._Server)
		{
			print("进入自动连接");
			_user = false;
			StartCoroutine_Auto(autoconnect(InitApp.User_ID));
		}
		// Replies are matched by substring: "APPConnect3D:0" is success, and codes 1 to 3 set a
		// failure tip and Auto_back_M_b. A reply matching none of them still clears the state and
		// runs next, without changing the tip.
		if (autoBtnDown && !InitApp.Con_str.Equals(string.Empty))
		{
			if (InitApp.Con_str.Contains("APPConnect3D:0"))
			{
				InitApp.LogReTipLabel = Localization.Get("Printer_binding_success");
				InitApp.ListChange = true;
				AsyncImageDownload.Instance.SetAsyncImage(comp_logo_url, (UITexture)InitApp.static_GameOb[35].GetComponent(typeof(UITexture)));
				InitApp.IsConnect = true;
				InitApp.IsConnected = true;
				InitApp.Auto_back_M_b = false;
				// PrintChoose is refreshed only when its panel GO[5] is active.
				if (GO[5].active)
				{
					((PrintChoose)GO[5].GetComponent(typeof(PrintChoose))).Change_Button(Connent_p_ID, InitApp.IsConnect);
				}
			}
			else if (InitApp.Con_str.Contains("APPConnect3D:1"))
			{
				InitApp.LogReTipLabel = Localization.Get("The_printer_has_binding");
				InitApp.IsConnect = false;
				InitApp.Auto_back_M_b = true;
			}
			else if (InitApp.Con_str.Contains("APPConnect3D:2"))
			{
				InitApp.LogReTipLabel = Localization.Get("An_unknown_error");
				InitApp.IsConnect = false;
				InitApp.Auto_back_M_b = true;
			}
			else if (InitApp.Con_str.Contains("APPConnect3D:3"))
			{
				InitApp.LogReTipLabel = Localization.Get("The_target_printer_is_not_online");
				InitApp.IsConnect = false;
				InitApp.Auto_back_M_b = true;
			}
			// Clearing both the flag and Con_str makes each reply handled exactly once.
			autoBtnDown = false;
			InitApp.Con_str = string.Empty;
			StartCoroutine_Auto(next());
		}
	}
	/// <summary>
	/// Shows GO[2], waits two seconds, then shows static_GameOb[1], the object this file shows
	/// after setting LogReTipLabel.
	/// </summary>
	public virtual System.Collections.IEnumerator next()
	{
		AndroidBack.nextScene(GO[2]);
		yield return new WaitForSeconds(2.0f);
		AndroidBack.nextScene(InitApp.static_GameOb[1]);
		yield break;
	}
	public virtual void Star()
	{
		// Case "2" does not start Ver_Up here because AutoLog_Up starts it itself.
		if (starUp == "0")
		{
			print("case0");
			Once_Up();
			StartCoroutine_Auto(Ver_Up(InitApp.VerId));
		}
		else if (starUp == "1")
		{
			print("case1");
			Quit_Up();
			StartCoroutine_Auto(Ver_Up(InitApp.VerId));
		}
		else if (starUp == "2")
		{
			print("case2");
			AutoLog_Up();
		}
	}
	public virtual void Once_Up()
	{
		AndroidBack.nextScene(GO[0]);
	}
	public virtual void Quit_Up()
	{
		AndroidBack.nextScene(GO[1]);
	}
	public virtual void AutoLog_Up()
	{
		print("=====1111111111111=====");
		AndroidBack.nextScene(GO[3]);
		print("User_name===" + InitApp.User_name);
		print("password===******");
		StartCoroutine_Auto(Phone_Log(InitApp.User_name, InitApp.User_password, InitApp.Country_Id));
		StartCoroutine_Auto(Ver_Up(InitApp.VerId));
	}
	/// <summary>
	/// Logs in again with the stored InitApp credentials, without changing the screen or checking
	/// for updates.
	/// </summary>
	public virtual void AutoLog_Up_duankai()
	{
		StartCoroutine_Auto(Phone_Log(InitApp.User_name, InitApp.User_password, InitApp.Country_Id));
	}
	/// <summary>
	/// Posts the credentials with mobile_prefix_id and country to InitApp.User_account +
	/// "app/login". On a network error it sets the error tip, waits one second and shows GO[1]. On
	/// errorCode 0 it fills the InitApp session and user fields, saves the credentials and starts
	/// the server connection. On any other code it shows the server message.
	/// </summary>
	public virtual System.Collections.IEnumerator Phone_Log(string user_Phone, string password, string Country_id)
	{
		WWWForm form = new WWWForm();
		form.AddField("username", user_Phone);
		form.AddField("password", password);
		form.AddField("mobile_prefix_id", Country_id);
		print("======LanralorPublic.languageFlag=====" + LanralorPublic.languageFlag);
		form.AddField("country", LanralorPublic.languageFlag);
		string backLog_URL = InitApp.User_account + "app/login";
		WWW www = new WWW(backLog_URL, form);
		yield return www;
		if (www.error != null)
		{
			Debug.Log(www.error);
			InitApp.Errorbool = true;
			InitApp.TipLabel = Localization.Get("Request_an_error_return");
			yield return new WaitForSeconds(1.0f);
			AndroidBack.nextScene(GO[1]);
		}
		else
		{
			System.Collections.Generic.Dictionary<string, object> Backlogs = MiniJSON.Json.Deserialize(www.text) as System.Collections.Generic.Dictionary<string, object>;
			// errorCode 0 marks success; any other value takes the failure branch.
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Backlogs["errorCode"], 0))
			{
				object sessionId = Backlogs["PHPSESSID"];
				// Each field is coerced to a string when JSON gave another type, so a numeric uid
				// 42 becomes "42". A missing key makes the dictionary indexer throw
				// KeyNotFoundException.
				if (!((sessionId is System.String)))
				{
					sessionId = Boo.Lang.Runtime.RuntimeServices.Coerce(sessionId, typeof(string));
				}
				InitApp.User_PHPSESSID = (string)sessionId;
				InitApp.User_name = user_Phone;
				object userId = Backlogs["uid"];
				if (!((userId is System.String)))
				{
					userId = Boo.Lang.Runtime.RuntimeServices.Coerce(userId, typeof(string));
				}
				InitApp.User_ID = (string)userId;
				object printCount = Backlogs["print_count"];
				if (!((printCount is System.String)))
				{
					printCount = Boo.Lang.Runtime.RuntimeServices.Coerce(printCount, typeof(string));
				}
				InitApp.Mac_Quan = (string)printCount;
				object imageUrl = Backlogs["image"];
				if (!((imageUrl is System.String)))
				{
					imageUrl = Boo.Lang.Runtime.RuntimeServices.Coerce(imageUrl, typeof(string));
				}
				InitApp.useImageUrl = (string)imageUrl;
				object isAdmin = Backlogs["is_admin"];
				if (!((isAdmin is System.String)))
				{
					isAdmin = Boo.Lang.Runtime.RuntimeServices.Coerce(isAdmin, typeof(string));
				}
				InitApp.is_admin = (string)isAdmin;
				print("InitApp.User_ID======" + InitApp.User_ID);
				object realName = Backlogs["realname"];
				if (!((realName is System.String)))
				{
					realName = Boo.Lang.Runtime.RuntimeServices.Coerce(realName, typeof(string));
				}
				InitApp.User_realname = (string)realName;
				// With name and password saved, the next Start sets starUp to "2" and logs in
				// automatically.
				PlayerPrefs.SetString("User_name", user_Phone);
				PlayerPrefs.SetString("Country_Id", Country_id);
				PlayerPrefs.SetString("User_password", password);
				PlayerPrefs.SetString("UserImageUrl", InitApp.useImageUrl);
				InitApp.Sc_log_uid = user_Phone;
				AsyncImageDownload.Instance.SetAsyncImage_NoTex(InitApp.useImageUrl);
				// Update picks up this flag and runs autoconnect once InitApp._Server is true.
				_user = true;
				InitApp.ztConnect = true;
				InitApp.User_isLogin = true;
				((ServerConnection)GO[4].GetComponent(typeof(ServerConnection))).beginConnect();
				AndroidBack.nextScene(GO[2]);
			}
			else
			{
				// Shows GO[1], stores the server's msg in LogReTipLabel, then shows
				// static_GameOb[1].
				AndroidBack.nextScene(GO[1]);
				object message = Backlogs["msg"];
				if (!((message is System.String)))
				{
					message = Boo.Lang.Runtime.RuntimeServices.Coerce(message, typeof(string));
				}
				InitApp.LogReTipLabel = (string)message;
				AndroidBack.nextScene(InitApp.static_GameOb[1]);
			}
		}
		yield break;
	}
	public virtual System.Collections.IEnumerator Ver_Up(string VerId)
	{
		WWW www = null;
		Debug.Log("UNITY_ANDROID");
		www = new WWW("http://www.update.example/app/androidUpdate?app_version=" + VerId);
		yield return www;
		if (www.error != null)
		{
			Debug.Log(www.error);
		}
		Debug.Log("获取到的数据为：" + www.text);
		System.Collections.Generic.Dictionary<string, object> Verru = MiniJSON.Json.Deserialize(www.text) as System.Collections.Generic.Dictionary<string, object>;
		Debug.Log("====测试==1111111111====");
		// A downloadUrl that is not a string never equals string.Empty, so it is treated as an
		// update.
		if (!Verru["downloadUrl"].Equals(string.Empty))
		{
			object downloadUrl = Verru["downloadUrl"];
			if (!((downloadUrl is System.String)))
			{
				downloadUrl = Boo.Lang.Runtime.RuntimeServices.Coerce(downloadUrl, typeof(string));
			}
			InitApp.ApkAppUP_Url = (string)downloadUrl;
			print("iiiiiiooooooooooooo");
			yield return new WaitForSeconds(1.0f);
			AndroidBack.nextScene(InitApp.static_GameOb[15]);
		}
		yield break;
	}
	/// <summary>
	/// Posts uid, phone_sn and country with the session cookie to fetch the user's printers. It
	/// picks the first entry marked connected, stores its details, sends a bind message through
	/// ServerConnection and sets autoBtnDown so Update handles the reply.
	/// </summary>
	public virtual System.Collections.IEnumerator autoconnect(string uid)
	{
		WWWForm form = new WWWForm();
		form.AddField("uid", uid);
		form.AddField("phone_sn", InitApp.IdentificationCode);
		form.AddField("country", LanralorPublic.languageFlag);
		// The form is sent as raw bytes with its own headers so that a Cookie header carrying
		// PHPSESSID can be added.
		System.Collections.Hashtable headers = form.headers;
		byte[] rawData = form.data;
		headers["Cookie"] = "PHPSESSID=" + InitApp.User_PHPSESSID + ";";
		string backLog_URL = InitApp.App_account + "cn/app/bindSnByUser";
		WWW www = new WWW(backLog_URL, rawData, headers);
		yield return www;
		if (www.error != null)
		{
			Debug.Log(www.error);
			yield break;
		}
		else
		{
			print("NoError");
			System.Collections.Generic.Dictionary<string, object> Backlogs = MiniJSON.Json.Deserialize(www.text) as System.Collections.Generic.Dictionary<string, object>;
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Backlogs["errorCode"], 0))
			{
				System.Collections.Generic.List<object> list = Backlogs["list"] as System.Collections.Generic.List<object>;
				if (list != null)
				{
					int leng = list.Count;
					for (int i = 0; i < leng; i++)
					{
						System.Collections.Generic.Dictionary<string, object> priL = list[i] as System.Collections.Generic.Dictionary<string, object>;
						// The first entry's serial always goes to Help_SN_One, whether or not it
						// is connected.
						if (i == 0)
						{
							object firstSn = priL["sn"];
							if (!((firstSn is System.String)))
							{
								firstSn = Boo.Lang.Runtime.RuntimeServices.Coerce(firstSn, typeof(string));
							}
							InitApp.Help_SN_One = (string)firstSn;
						}
						// Only a string "1" matches; the loop breaks at the first connected entry,
						// so later entries are ignored.
						if (priL["is_connect"].Equals("1"))
						{
							object goodsVersion = priL["goods_version"];
							if (!((goodsVersion is System.String)))
							{
								goodsVersion = Boo.Lang.Runtime.RuntimeServices.Coerce(goodsVersion, typeof(string));
							}
							InitApp.Goods_version = (string)goodsVersion;
							object logoUrl = priL["logo_image"];
							if (!((logoUrl is System.String)))
							{
								logoUrl = Boo.Lang.Runtime.RuntimeServices.Coerce(logoUrl, typeof(string));
							}
							comp_logo_url = (string)logoUrl;
							_OFF = false;
							print("star_Connect");
							object sn = priL["sn"];
							if (!((sn is System.String)))
							{
								sn = Boo.Lang.Runtime.RuntimeServices.Coerce(sn, typeof(string));
							}
							Connent_p_ID = (string)sn;
							if (priL["has_camera"].Equals("1"))
							{
								InitApp.Has_Camera = true;
							}
							else
							{
								InitApp.Has_Camera = false;
							}
							// Builds the bind message from the uid and serial: uid "42" and sn
							// "A1" give "APPConnect3D:42|A1".
							string strJson = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("APPConnect3D:", uid), "|"), priL["sn"]);
							ServerConnection.Send(strJson);
							// Set after Send so that Update treats the next InitApp.Con_str as
							// this request's reply.
							autoBtnDown = true;
							print("自动连接");
							break;
						}
						else
						{
							_OFF = true;
						}
					}
				}
			}
			else
			{
				// On a non-zero errorCode the server message is shown, and autoBtnDown stays
				// false.
				object message = Backlogs["msg"];
				if (!((message is System.String)))
				{
					message = Boo.Lang.Runtime.RuntimeServices.Coerce(message, typeof(string));
				}
				InitApp.LogReTipLabel = (string)message;
				AndroidBack.nextScene(InitApp.static_GameOb[1]);
			}
		}
		yield break;
	}
	public virtual void Main()
	{
	}
}

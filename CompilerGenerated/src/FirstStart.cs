using UnityEngine;

[System.Serializable]
public class FirstStart : MonoBehaviour
{
	private string Connent_p_ID = null;
	private bool _user = false;
	private bool _OFF = false;
	private string comp_logo_url = null;
	public GameObject[] GO = null;
	public string starUp = "1";
	private bool autoBtnDown = false;
	public FirstStart()
	{
		starUp = "1";
	}
	public virtual void Start()
	{
		print("aaa");
		if (!PlayerPrefs.GetString("User_name").Equals(string.Empty))
		{
			InitApp.User_name = PlayerPrefs.GetString("User_name");
			print(Boo.Lang.Runtime.RuntimeServices.op_Addition("PlayerPrefs.GetString(User_name)====", PlayerPrefs.GetString("User_name")));
			if (!PlayerPrefs.GetString("User_password").Equals(string.Empty))
			{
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
		Star();
	}
	public virtual void Update()
	{
		if (_user && InitApp._Server)
		{
			print("进入自动连接");
			_user = false;
			StartCoroutine_Auto(autoconnect(InitApp.User_ID));
		}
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
			autoBtnDown = false;
			InitApp.Con_str = string.Empty;
			StartCoroutine_Auto(next());
		}
	}
	public virtual System.Collections.IEnumerator next()
	{
		AndroidBack.nextScene(GO[2]);
		yield return new WaitForSeconds(2.0f);
		AndroidBack.nextScene(InitApp.static_GameOb[1]);
		yield break;
	}
	public virtual void Star()
	{
		string c_switch367 = starUp;
		if (c_switch367 == "0")
		{
			print("case0");
			Once_Up();
			StartCoroutine_Auto(Ver_Up(InitApp.VerId));
		}
		else if (c_switch367 == "1")
		{
			print("case1");
			Quit_Up();
			StartCoroutine_Auto(Ver_Up(InitApp.VerId));
		}
		else if (c_switch367 == "2")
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
		print(Boo.Lang.Runtime.RuntimeServices.op_Addition("User_name===", InitApp.User_name));
		print("password===******");
		StartCoroutine_Auto(Phone_Log(InitApp.User_name, InitApp.User_password, InitApp.Country_Id));
		StartCoroutine_Auto(Ver_Up(InitApp.VerId));
	}
	public virtual void AutoLog_Up_duankai()
	{
		StartCoroutine_Auto(Phone_Log(InitApp.User_name, InitApp.User_password, InitApp.Country_Id));
	}
	public virtual System.Collections.IEnumerator Phone_Log(string user_Phone, string password, string Country_id)
	{
		WWWForm form = new WWWForm();
		form.AddField("username", user_Phone);
		form.AddField("password", password);
		form.AddField("mobile_prefix_id", Country_id);
		print(Boo.Lang.Runtime.RuntimeServices.op_Addition("======LanralorPublic.languageFlag=====", LanralorPublic.languageFlag));
		form.AddField("country", LanralorPublic.languageFlag);
		string backLog_URL = Boo.Lang.Runtime.RuntimeServices.op_Addition(InitApp.User_account, "app/login");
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
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Backlogs["errorCode"], 0))
			{
				object temp_Object367 = Backlogs["PHPSESSID"];
				if (!((temp_Object367 is System.String)))
				{
					temp_Object367 = Boo.Lang.Runtime.RuntimeServices.Coerce(temp_Object367, typeof(string));
				}
				InitApp.User_PHPSESSID = (string)temp_Object367;
				InitApp.User_name = user_Phone;
				object temp_Object368 = Backlogs["uid"];
				if (!((temp_Object368 is System.String)))
				{
					temp_Object368 = Boo.Lang.Runtime.RuntimeServices.Coerce(temp_Object368, typeof(string));
				}
				InitApp.User_ID = (string)temp_Object368;
				object temp_Object369 = Backlogs["print_count"];
				if (!((temp_Object369 is System.String)))
				{
					temp_Object369 = Boo.Lang.Runtime.RuntimeServices.Coerce(temp_Object369, typeof(string));
				}
				InitApp.Mac_Quan = (string)temp_Object369;
				object temp_Object370 = Backlogs["image"];
				if (!((temp_Object370 is System.String)))
				{
					temp_Object370 = Boo.Lang.Runtime.RuntimeServices.Coerce(temp_Object370, typeof(string));
				}
				InitApp.useImageUrl = (string)temp_Object370;
				object temp_Object371 = Backlogs["is_admin"];
				if (!((temp_Object371 is System.String)))
				{
					temp_Object371 = Boo.Lang.Runtime.RuntimeServices.Coerce(temp_Object371, typeof(string));
				}
				InitApp.is_admin = (string)temp_Object371;
				print(Boo.Lang.Runtime.RuntimeServices.op_Addition("InitApp.User_ID======", InitApp.User_ID));
				object temp_Object372 = Backlogs["realname"];
				if (!((temp_Object372 is System.String)))
				{
					temp_Object372 = Boo.Lang.Runtime.RuntimeServices.Coerce(temp_Object372, typeof(string));
				}
				InitApp.User_realname = (string)temp_Object372;
				PlayerPrefs.SetString("User_name", user_Phone);
				PlayerPrefs.SetString("Country_Id", Country_id);
				PlayerPrefs.SetString("User_password", password);
				PlayerPrefs.SetString("UserImageUrl", InitApp.useImageUrl);
				InitApp.Sc_log_uid = user_Phone;
				AsyncImageDownload.Instance.SetAsyncImage_NoTex(InitApp.useImageUrl);
				_user = true;
				InitApp.ztConnect = true;
				InitApp.User_isLogin = true;
				((ServerConnection)GO[4].GetComponent(typeof(ServerConnection))).beginConnect();
				AndroidBack.nextScene(GO[2]);
			}
			else
			{
				AndroidBack.nextScene(GO[1]);
				object temp_Object373 = Backlogs["msg"];
				if (!((temp_Object373 is System.String)))
				{
					temp_Object373 = Boo.Lang.Runtime.RuntimeServices.Coerce(temp_Object373, typeof(string));
				}
				InitApp.LogReTipLabel = (string)temp_Object373;
				AndroidBack.nextScene(InitApp.static_GameOb[1]);
			}
		}
		yield break;
	}
	public virtual System.Collections.IEnumerator Ver_Up(string VerId)
	{
		WWW www = null;
		Debug.Log("UNITY_ANDROID");
		www = new WWW(Boo.Lang.Runtime.RuntimeServices.op_Addition("http://www.update.example/app/androidUpdate?app_version=", VerId));
		yield return www;
		if (www.error != null)
		{
			Debug.Log(www.error);
		}
		Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("获取到的数据为：", www.text));
		System.Collections.Generic.Dictionary<string, object> Verru = MiniJSON.Json.Deserialize(www.text) as System.Collections.Generic.Dictionary<string, object>;
		Debug.Log("====测试==1111111111====");
		if (!Verru["downloadUrl"].Equals(string.Empty))
		{
			object temp_Object374 = Verru["downloadUrl"];
			if (!((temp_Object374 is System.String)))
			{
				temp_Object374 = Boo.Lang.Runtime.RuntimeServices.Coerce(temp_Object374, typeof(string));
			}
			InitApp.ApkAppUP_Url = (string)temp_Object374;
			print("iiiiiiooooooooooooo");
			yield return new WaitForSeconds(1.0f);
			AndroidBack.nextScene(InitApp.static_GameOb[15]);
		}
		yield break;
	}
	public virtual System.Collections.IEnumerator autoconnect(string uid)
	{
		WWWForm form = new WWWForm();
		form.AddField("uid", uid);
		form.AddField("phone_sn", InitApp.IdentificationCode);
		form.AddField("country", LanralorPublic.languageFlag);
		System.Collections.Hashtable headers = form.headers;
		byte[] rawData = form.data;
		headers["Cookie"] = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("PHPSESSID=", InitApp.User_PHPSESSID), ";");
		string backLog_URL = Boo.Lang.Runtime.RuntimeServices.op_Addition(InitApp.App_account, "cn/app/bindSnByUser");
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
				if (!(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(list, null)))
				{
					int leng = list.Count;
					for (int i = 0; i < leng; i++)
					{
						System.Collections.Generic.Dictionary<string, object> priL = list[i] as System.Collections.Generic.Dictionary<string, object>;
						if (i == 0)
						{
							object temp_Object375 = priL["sn"];
							if (!((temp_Object375 is System.String)))
							{
								temp_Object375 = Boo.Lang.Runtime.RuntimeServices.Coerce(temp_Object375, typeof(string));
							}
							InitApp.Help_SN_One = (string)temp_Object375;
						}
						if (priL["is_connect"].Equals("1"))
						{
							object temp_Object376 = priL["goods_version"];
							if (!((temp_Object376 is System.String)))
							{
								temp_Object376 = Boo.Lang.Runtime.RuntimeServices.Coerce(temp_Object376, typeof(string));
							}
							InitApp.Goods_version = (string)temp_Object376;
							object temp_Object377 = priL["logo_image"];
							if (!((temp_Object377 is System.String)))
							{
								temp_Object377 = Boo.Lang.Runtime.RuntimeServices.Coerce(temp_Object377, typeof(string));
							}
							comp_logo_url = (string)temp_Object377;
							_OFF = false;
							print("star_Connect");
							object temp_Object378 = priL["sn"];
							if (!((temp_Object378 is System.String)))
							{
								temp_Object378 = Boo.Lang.Runtime.RuntimeServices.Coerce(temp_Object378, typeof(string));
							}
							Connent_p_ID = (string)temp_Object378;
							if (priL["has_camera"].Equals("1"))
							{
								InitApp.Has_Camera = true;
							}
							else
							{
								InitApp.Has_Camera = false;
							}
							string strJson = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("APPConnect3D:", uid), "|"), priL["sn"]);
							ServerConnection.Send(strJson);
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
				object temp_Object379 = Backlogs["msg"];
				if (!((temp_Object379 is System.String)))
				{
					temp_Object379 = Boo.Lang.Runtime.RuntimeServices.Coerce(temp_Object379, typeof(string));
				}
				InitApp.LogReTipLabel = (string)temp_Object379;
				AndroidBack.nextScene(InitApp.static_GameOb[1]);
			}
		}
		yield break;
	}
	public virtual void Main()
	{
	}
}

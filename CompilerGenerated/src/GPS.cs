using UnityEngine;

[System.Serializable]
public class GPS : MonoBehaviour
{
	public GameObject[] GO = null;
	private string gps_info = null;
	public GPS()
	{
	}
	public virtual void Start()
	{
	}
	public virtual void OnEnable()
	{
		string switch_389 = this.name;
		if (switch_389 == "Foreground")
		{
			if (((UIScrollBar)GO[2].GetComponent(typeof(UIScrollBar))).value == 1)
			{
				AndroidBack.nextScene(InitApp.static_GameOb[0]);
				print("-------开启定位");
				StartCoroutine(StartGPS());
			}
		}
	}
	public virtual void Update()
	{
	}
	public virtual void OnDragEnd()
	{
		string switch_390 = this.name;
		if (switch_390 == "Foreground")
		{
			if (((UIScrollBar)GO[2].GetComponent(typeof(UIScrollBar))).value == 0)
			{
				AndroidBack.nextScene(GO[1]);
			}
			else if (((UIScrollBar)GO[2].GetComponent(typeof(UIScrollBar))).value == 1)
			{
				AndroidBack.nextScene(InitApp.static_GameOb[0]);
				StartCoroutine(StartGPS());
			}
		}
	}
	public virtual System.Collections.IEnumerator StartGPS()
	{
		if (!Input.location.isEnabledByUser)
		{
			AndroidBack.BackScene();
			InitApp.LogReTipLabel = Localization.Get("Please_open_the_positioning");
			AndroidBack.nextScene(InitApp.static_GameOb[1]);
			gps_info = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("isEnabledByUser value is:", Input.location.isEnabledByUser.ToString()), " Please turn on the GPS");
		}
		Input.location.Start(10.0f, 10.0f);
		int maxWait = 20;
		while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0)
		{
			yield return new WaitForSeconds(1.0f);
			maxWait--;
		}
		if (maxWait < 1)
		{
			gps_info = "Init GPS service time out";
			AndroidBack.BackScene();
			yield break;
		}
		if (Input.location.status == LocationServiceStatus.Failed)
		{
			gps_info = "Unable to determine device location";
		}
		else
		{
			gps_info = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("N:", Input.location.lastData.latitude), " E:"), Input.location.lastData.longitude);
			gps_info = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(gps_info, " Time:"), Input.location.lastData.timestamp);
			InitApp.GPS_Lat = Boo.Lang.Runtime.RuntimeServices.op_Addition(Input.location.lastData.latitude, string.Empty);
			InitApp.GPS_Lon = Boo.Lang.Runtime.RuntimeServices.op_Addition(Input.location.lastData.longitude, string.Empty);
			((UILabel)GO[3].GetComponent(typeof(UILabel))).text = gps_info;
			StartCoroutine_Auto(GetAddress(Boo.Lang.Runtime.RuntimeServices.op_Addition(Input.location.lastData.latitude, string.Empty), Boo.Lang.Runtime.RuntimeServices.op_Addition(Input.location.lastData.longitude, string.Empty)));
			yield return new WaitForSeconds(100);
			Input.location.Stop();
		}
		yield break;
	}
	public virtual System.Collections.IEnumerator GetAddress(string Lat, string Lon)
	{
		WWWForm form = new WWWForm();
		form.AddField("long", Lon);
		form.AddField("lat", Lat);
		form.AddField("country", LanralorPublic.languageFlag);
		string backLog_URL = Boo.Lang.Runtime.RuntimeServices.op_Addition(InitApp.User_account, "app/locatCity");
		WWW www = new WWW(backLog_URL, form);
		yield return www;
		if (www.error != null)
		{
			Debug.Log(www.error);
			InitApp.Errorbool = true;
			InitApp.TipLabel = Localization.Get("Request_an_error_return");
			yield break;
		}
		else
		{
			print("NoError");
			AndroidBack.BackScene();
			System.Collections.Generic.Dictionary<string, object> Backlogs = MiniJSON.Json.Deserialize(www.text) as System.Collections.Generic.Dictionary<string, object>;
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Backlogs["errorCode"], 0))
			{
				object temp_Object399 = Backlogs["city"];
				if (!((temp_Object399 is System.String)))
				{
					temp_Object399 = Boo.Lang.Runtime.RuntimeServices.Coerce(temp_Object399, typeof(string));
				}
				InitApp.city = (string)temp_Object399;
				object temp_Object400 = Backlogs["province"];
				if (!((temp_Object400 is System.String)))
				{
					temp_Object400 = Boo.Lang.Runtime.RuntimeServices.Coerce(temp_Object400, typeof(string));
				}
				InitApp.province = (string)temp_Object400;
				((UILabel)GO[0].GetComponent(typeof(UILabel))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Backlogs["province"], " "), Backlogs["city"]);
				print(Boo.Lang.Runtime.RuntimeServices.op_Addition("city=", InitApp.city));
				print(Boo.Lang.Runtime.RuntimeServices.op_Addition("province=", InitApp.province));
				yield break;
			}
			else
			{
				object temp_Object401 = Backlogs["msg"];
				if (!((temp_Object401 is System.String)))
				{
					temp_Object401 = Boo.Lang.Runtime.RuntimeServices.Coerce(temp_Object401, typeof(string));
				}
				InitApp.LogReTipLabel = (string)temp_Object401;
				AndroidBack.nextScene(InitApp.static_GameOb[1]);
			}
		}
		yield break;
	}
	public virtual void Main()
	{
	}
}

/*
 * Reads the device location when the slider on the object named "Foreground" is at 1, either on
 * enable or after a drag; dragging it to 0 shows GO[1] instead. StartGPS shows static_GameOb[0] as
 * a waiting screen, starts the location service and waits up to twenty seconds for it. It then
 * writes the coordinates to InitApp and to label GO[3]. GetAddress posts the coordinates to the
 * server and puts the returned province and city into InitApp and label GO[0].
 */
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
		// The same script may sit on several objects; only the one named "Foreground" reacts.
		if (this.name == "Foreground")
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
		if (this.name == "Foreground")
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
		// Goes back from the waiting screen and shows a tip asking the user to enable positioning.
		if (!Input.location.isEnabledByUser)
		{
			AndroidBack.BackScene();
			InitApp.LogReTipLabel = Localization.Get("Please_open_the_positioning");
			AndroidBack.nextScene(InitApp.static_GameOb[1]);
			gps_info = "isEnabledByUser value is:" + Input.location.isEnabledByUser.ToString() + " Please turn on the GPS";
		}
		// Asks for ten-metre accuracy and updates after ten metres of movement.
		Input.location.Start(10.0f, 10.0f);
		// Allows up to twenty one-second waits; if the service is still initializing after that,
		// maxWait reaches 0 and the timeout branch runs.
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
			// Adding an empty string turns the float latitude or longitude into a string.
			InitApp.GPS_Lat = Boo.Lang.Runtime.RuntimeServices.op_Addition(Input.location.lastData.latitude, string.Empty);
			InitApp.GPS_Lon = Boo.Lang.Runtime.RuntimeServices.op_Addition(Input.location.lastData.longitude, string.Empty);
			((UILabel)GO[3].GetComponent(typeof(UILabel))).text = gps_info;
			StartCoroutine_Auto(GetAddress(Boo.Lang.Runtime.RuntimeServices.op_Addition(Input.location.lastData.latitude, string.Empty), Boo.Lang.Runtime.RuntimeServices.op_Addition(Input.location.lastData.longitude, string.Empty)));
			// Keeps the location service running for 100 seconds before stopping it.
			yield return new WaitForSeconds(100);
			Input.location.Stop();
		}
		yield break;
	}
	/// <summary>
	/// Posts long, lat and country to InitApp.User_account + "app/locatCity". On errorCode 0 it
	/// stores the city and province and shows "province city" in GO[0]; otherwise it shows the
	/// server message.
	/// </summary>
	public virtual System.Collections.IEnumerator GetAddress(string Lat, string Lon)
	{
		WWWForm form = new WWWForm();
		form.AddField("long", Lon);
		form.AddField("lat", Lat);
		form.AddField("country", LanralorPublic.languageFlag);
		string backLog_URL = InitApp.User_account + "app/locatCity";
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
			// The waiting screen is closed before the reply is parsed, whatever its errorCode.
			AndroidBack.BackScene();
			System.Collections.Generic.Dictionary<string, object> Backlogs = MiniJSON.Json.Deserialize(www.text) as System.Collections.Generic.Dictionary<string, object>;
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Backlogs["errorCode"], 0))
			{
				object city = Backlogs["city"];
				if (!((city is System.String)))
				{
					city = Boo.Lang.Runtime.RuntimeServices.Coerce(city, typeof(string));
				}
				InitApp.city = (string)city;
				object province = Backlogs["province"];
				if (!((province is System.String)))
				{
					province = Boo.Lang.Runtime.RuntimeServices.Coerce(province, typeof(string));
				}
				InitApp.province = (string)province;
				((UILabel)GO[0].GetComponent(typeof(UILabel))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Backlogs["province"], " "), Backlogs["city"]);
				print("city=" + InitApp.city);
				print("province=" + InitApp.province);
				yield break;
			}
			else
			{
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
